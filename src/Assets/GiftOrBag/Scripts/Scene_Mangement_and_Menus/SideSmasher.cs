/*
 * Once within 1.5 units of the player along z, moves 0.1 units along local negative z each physics
 * step while its x is at or below zero.
 */
using UnityEngine;

public class SideSmasher : MonoBehaviour
{
    public Transform player;

    void Start()
    {
        player = GameObject.Find("PlayerController").transform;
    }

    void FixedUpdate()
    {
        if (transform.position.z - player.position.z >= -1.5)
        {
            if (transform.position.x <= 0)
            {
                transform.Translate(new Vector3(0, 0, -0.1f));
            }

        }

    }
}
