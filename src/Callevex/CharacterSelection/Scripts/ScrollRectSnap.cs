using UnityEngine;

//the characters of the selection; unlocks the shown one once it is paid for
public class ScrollRectSnap : MonoBehaviour
{
    public GameObject[] prefab;

    public void buyCharacterWithPayment()
    {
        string characterName = prefab[PlayerPrefs.GetInt("CharacterSelected")].name;
        if (!GlobalControl.GCUnlockedCharacters.Contains(characterName))
        {
            GlobalControl.GCUnlockedCharacters.Add(characterName);
        }
        GlobalControl.GlobalSave();
    }
}
