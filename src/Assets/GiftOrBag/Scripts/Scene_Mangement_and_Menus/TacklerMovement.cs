/*
 * When within 1.5 units of the player along z, steps 0.1 units along local z each physics step
 * until its world z reaches the player's.
 */
using UnityEngine;

public class TacklerMovement : MonoBehaviour
{
    Transform player;

    Rigidbody rigidbody;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("PlayerController").transform;
    }

    void FixedUpdate()
    {

        if (transform.position.z - player.position.z >= -1.5)
        {
            if (transform.position.z < player.transform.position.z)
            {
                transform.Translate(new Vector3(0, 0, 0.1f));
            }
        }



    }
}
