using UnityEngine;

public class ButtonAnimation : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    private Vector2 fp;
    private Vector2 lp;
    public GameObject[] TestButons;
    public Animator[] buttonAnims;
    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount == 0)
        {
            return;
        }
        Touch touch = Input.GetTouch(0);
        fp = touch.position;
        if (fp.y > 700.0f)
        {
            buttonAction();
        }
    }

    public void buttonAction()
    {
        buttonAnims[0].SetTrigger("Pressed");
    }
}
