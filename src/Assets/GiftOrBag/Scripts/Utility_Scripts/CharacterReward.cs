/*
 * Copies the prefab array from ScrollRectSnap on GameController at Start and can pick one of them
 * at random.
 */
using UnityEngine;

public class CharacterReward : MonoBehaviour
{
    GameObject Character;
    public GameObject[] Characters;
    // Start is called before the first frame update
    void Start()
    {
        Characters =  GameObject.Find("GameController").GetComponent<ScrollRectSnap>().prefab;
    }

    void OpenChest()
    {
       
    }

    GameObject CharacterUnlocked()
    {
        // The integer Range excludes its max, so index 0 is never picked. With 4 prefabs, it
        // returns index 1, 2 or 3.
        Character = Characters[Random.Range(1,Characters.Length)];
        return Character;
    }

    bool CheckifUnlocked()
    {
        return true;
    }
    void Update()
    {
        
    }
}
