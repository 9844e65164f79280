using UnityEngine;

public class CameraShake : MonoBehaviour {
    public float shakeAmount;
    Vector3 startPosition;
    void Start() {
        startPosition = transform.localPosition;
    }
    void Update() {
        // The object moves at random within shakeAmount around where it began; at 0 it stays there.
        transform.localPosition = startPosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount));
    }
}
