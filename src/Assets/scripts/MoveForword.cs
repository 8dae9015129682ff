/*
 * Slides the attached object at a constant speed toward world point (0, 0, 6) and stops once it
 * reaches that point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveForword : MonoBehaviour
{
    //Lane
    public Transform leftLane;
    public Transform rightLane;
    public Transform centerLane;
    private Transform previous;
    private Transform curruntLane;

    public float movementSpeed = 5f;

    void Start()
    {

    }

    void Update()
    {
        //calculating movement speed
        float step = Time.deltaTime * movementSpeed;

        //moving patterns backword
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, 0, 6), step);

    }
}
