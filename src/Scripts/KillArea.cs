using UnityEngine;

public class KillArea : MonoBehaviour
{
    public GameObject prefabCharacter;
    // Start is called before the first frame update
    void Start()
    {
        prefabCharacter = GameObject.FindGameObjectsWithTag("GameManager")[0].GetComponent<GameMode>().activeCharacter;
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void turnoncollision()
    {
        if (prefabCharacter != null){
        prefabCharacter.GetComponent<BoxCollider>().enabled = true; //set active character
        }

    }

    public void turnoffcollision()
    {
        if (prefabCharacter != null) {
        prefabCharacter.GetComponent<BoxCollider>().enabled = false;
        }
    }


    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Target") && prefabCharacter.GetComponent<Animation>().IsPlaying("Hit") == true)
        {
            collision.gameObject.GetComponent<Target>().Kill();
        }//if
    }//OnCollisionEnter
}
