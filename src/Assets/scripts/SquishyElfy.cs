/*
 * While the active character is playing WalkV2, a collision with a Target-tagged object calls
 * steppedOn on that target.
 */
using UnityEngine;

public class SquishyElfy : MonoBehaviour
{
    public GameObject prefabCharacter;

    void Start()
    {
        // Reads the active character from the first GameManager-tagged object's GameMode
        // component, so that object must already exist when Start runs.
        prefabCharacter = GameObject.FindGameObjectsWithTag("GameManager")[0].GetComponent<GameMode>().activeCharacter;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Target") && prefabCharacter.GetComponent<Animation>().IsPlaying("WalkV2"))
        {
            collision.gameObject.GetComponent<Target>().steppedOn();
        }
        else
        {
        }
    }
}
