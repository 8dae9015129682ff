/*
 * Deactivates the GameObject it is attached to when setEnabled runs.
 */
using UnityEngine;

public class SetEnabled : MonoBehaviour {

    void setEnabled()
    {
        this.gameObject.SetActive(false);
    }
}
