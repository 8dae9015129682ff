using UnityEngine;

public class SantaControll : MonoBehaviour
{
    public Transform leftLane;
    public Transform rightLane;
    public Transform centerLane;
    private Transform curruntLane;
    public float movementSpeed = 5.0f;
	


    // Start is called before the first frame update.
    void Start()
    {
        curruntLane = centerLane;
    }

    // Update is called once per frame.
    void Update()
    {
        // To make santa move from lane to lane:
        float step = Time.deltaTime * movementSpeed;
        transform.position = Vector3.MoveTowards(transform.position, curruntLane.position, step);
   }

    public void MovePlayerUp()
    {
        // Nothing is above, do nothing.
    }

    //if player is center lane move right, or if player is left lane move center
    public void MovePlayerRight()
    {
        if (curruntLane == centerLane)
        {
            curruntLane = rightLane;
        }


        if (curruntLane == leftLane)
        {
            curruntLane = centerLane;
        }
    }

    public void MovePlayerDown()
    {
        // Nothing is below, do nothing.
    }

    // If player in center lane move left, or if in right lane move center.
    public void MovePlayerLeft()
    {
        if (curruntLane == centerLane)
        {
            curruntLane = leftLane;
        }

        if (curruntLane == rightLane)
        {
            curruntLane = centerLane;
        }
    }

    public void Attack()
    {
    }

}
