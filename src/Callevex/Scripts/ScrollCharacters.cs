/*
 * Holds a private character array and index; Start and Update are empty.
 */
using UnityEngine;

public class ScrollCharacters : MonoBehaviour {

	private GameObject[] CharacterList;
	private int index;

    void Start()
    {
    }

    void Update()
    {
        
    }
}
