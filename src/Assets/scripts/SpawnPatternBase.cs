/*
 * A component whose Start and Update methods are empty, so it adds no behaviour of its own.
 */
using UnityEngine;


public class SpawnPatternBase : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {

    }


}
