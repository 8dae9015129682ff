using UnityEngine;
using UnityEngine.UI;

public class UpdatePresents : MonoBehaviour
{

    public Text presents;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }
}
