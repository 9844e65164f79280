/*
 * Destroys its GameObject during its second Update call, so it survives one frame.
 */
using UnityEngine;

public class DestroyOnLoad : MonoBehaviour {
    int frames = 0;
    void Update() {
        frames++;
        if (frames > 1) {
            Destroy(gameObject);
        }
    }
}
