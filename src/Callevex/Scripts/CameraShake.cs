/*
 * A coroutine that jitters the object's local x and y by up to magnitude each frame for duration
 * seconds, leaving z alone, then restores the starting position; with a duration of zero or less
 * only the restore happens.
 */
using System.Collections;
using UnityEngine;

//shakes the main camera, then puts it back
public class CameraShake : MonoBehaviour
{
    public IEnumerator Shake(float duration, float magnitude)
    {
        Vector3 originalPos = transform.localPosition;
        float elapsed = 0.0f;

        while (elapsed < duration)
        {
            float x = Random.Range(-1f, 1f) * magnitude;
            float y = Random.Range(-1f, 1f) * magnitude;
            transform.localPosition = new Vector3(originalPos.x + x, originalPos.y + y, originalPos.z);
            elapsed += Time.deltaTime;
            yield return null;
        }

        transform.localPosition = originalPos;
    }
}
