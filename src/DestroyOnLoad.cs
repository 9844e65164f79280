using UnityEngine;

public class DestroyOnLoad : MonoBehaviour {
    int x = 0;
    void Update() {
        x++;
        // The object lasts through its first Update and is destroyed on the second.
        if (x > 1) {
            Destroy(gameObject);
        }
    }
}
