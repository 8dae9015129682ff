using UnityEngine;
using UnityEngine.SceneManagement;

public class StoreController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void OnBackButton()
    {
        SceneManager.LoadScene("CharacterSelection"); 
    }
}
