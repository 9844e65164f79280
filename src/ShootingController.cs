/*
 * Reads player input each frame to drive the hand animator (aiming, sprinting, walking,
 * reloading), widens the field of view while sprinting, and fires. A shot spawns a muzzle flare
 * and a bullet pushed with bulletFore along bulletTransform's forward direction. It also plays the
 * fire sound at a random pitch, starts the camera recoil through recoilTime and uses one of two
 * rounds, with ammoText showing the count.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShootingController : MonoBehaviour {
    public Animator handAnim;
    public Transform fireTransform;
    public Transform bulletTransform;
    public GameObject muzzleFlare;
    public CameraRotationUpDown camScript;
    public float n;
    public AudioSource fireAud;
    private float defaultFov;
    public Camera cam;
    public float sprintFov=70;
    float elapsedTime = 0;
    public AudioSource reloadAud;
    public GameObject bullet;
	public int ammo=2;
	public float recoilT=.1f;
	public float bulletFore=100;
    public Text ammoText;
    void Start() {
        defaultFov = cam.fieldOfView;
    }
    void Update() {
        if (Input.GetButton("Fire2")) {
            handAnim.SetBool("ADS", true);
        } else {
            handAnim.SetBool("ADS", false);
        }
        // Sprinting needs movement input, left shift and no aiming; elapsedTime moves at four
        // times real time and is clamped to 0..1, so the field of view eases between defaultFov
        // and sprintFov over a quarter second.
        if ((Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0) && Input.GetKey(KeyCode.LeftShift) && !Input.GetButton("Fire2")) {
            elapsedTime += Time.deltaTime * 4;
            handAnim.SetBool("Running", true);
            cam.fieldOfView = Mathf.SmoothStep(defaultFov, sprintFov, elapsedTime);
        } else {
            elapsedTime -= Time.deltaTime * 4;
            handAnim.SetBool("Running", false);
            cam.fieldOfView = Mathf.SmoothStep(defaultFov, sprintFov, elapsedTime);
        }
        elapsedTime = Mathf.Clamp(elapsedTime, 0, 1);
        if ((Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0) && !Input.GetKey(KeyCode.LeftShift)) {
            handAnim.SetBool("Walk", true);
        } else {
            handAnim.SetBool("Walk", false);
        }
        if (Input.GetButtonDown("Fire1") && ammo > 0) {
            // A click while the animator is in the Reload or Run state fires nothing and spends no
            // round.
            if (!handAnim.GetCurrentAnimatorStateInfo(0).IsName("Reload") && !handAnim.GetCurrentAnimatorStateInfo(0).IsName("Run")) {
                Vector3 offset = new Vector3(Random.Range(-n, n), Random.Range(-n, n), Random.Range(-n, n));
                GameObject muzzleFlareins = Instantiate(muzzleFlare, fireTransform.position + offset, transform.rotation);
                muzzleFlareins.GetComponent<Light>().intensity += Random.Range(-n, n);
                camScript.recoilTime = recoilT;
                fireAud.pitch = Random.Range(.85f, 1.01f);
                GameObject bulletIns=Instantiate(bullet, bulletTransform.position, bulletTransform.rotation);
                bulletIns.GetComponent<Rigidbody>().AddForce(bulletTransform.forward* bulletFore);
                fireAud.Play();
                ammo--;
            }
        }
        // Reload is only offered when not full; the magazine refills once the animator actually
        // reaches the Reload state, not when R is pressed.
        if (ammo < 2 && Input.GetKeyDown(KeyCode.R)) {
            handAnim.SetTrigger("Reload");
            reloadAud.Play();
        }
        if (handAnim.GetCurrentAnimatorStateInfo(0).IsName("Reload")) {
            ammo = 2;
        }
        ammoText.text=ammo+" I 2";
    }
}
