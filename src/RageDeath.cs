/*
 * Turns the shared rage Scrollbar into effects: vignette alpha follows the bar, audio volume rises
 * above half and camera shake starts above 0.8. When the bar is full it spawns a ragdoll pushed
 * along the camera's forward direction, detaches the camera, destroys its first child, shows the
 * restart panel and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;
public class RageDeath : MonoBehaviour {
    public Scrollbar rageScrollbar;
    public GameObject ragdoll;
    public float explostionForce;
    public Image vignette;
    public Transform cam;
    public Color col;
    public CameraShake cameraShakeScript;
    AudioSource aud;
    public float shakeAmount = .001f;
    public GameObject restartPanel;
    void Start () {
        aud = GetComponent<AudioSource>();
    }
    void Update () {
        // Alpha is 0.8 of the bar size, e.g. a bar at 0.5 gives 0.4.
        col.a = rageScrollbar.size*.8f;
        vignette.color = col;
        if (rageScrollbar.size > .5) {
            // Volume is a tenth of the bar size, so it moves between about 0.05 and 0.1.
            aud.volume = rageScrollbar.size*.1f;
        }
        if (rageScrollbar.size > .8) {
            cameraShakeScript.shakeAmount = shakeAmount;
        }
        if (rageScrollbar.size >= 1) {
            GameObject rag=Instantiate(ragdoll, this.transform.position, this.transform.rotation);
            print(rag.transform.GetChild(0).gameObject);
            rag.transform.GetChild(0).gameObject.GetComponent<Rigidbody>().AddForce(cam.forward*explostionForce);
            cam.SetParent(null);
            Destroy(cam.GetChild(0).gameObject);
            restartPanel.SetActive(true);
            Destroy(gameObject);
        }
    }
}
