using UnityEngine;

public class Projectile : MonoBehaviour
{
    public float speed = 20f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        gameObject.transform.Translate(new Vector3(0, 0, 1) * Time.deltaTime * speed);
    }
}
