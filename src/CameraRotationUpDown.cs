/*
 * Sets camera pitch from vertical mouse movement within fixed limits, keeps the current yaw, and
 * adds a recoil kick while recoilTime, which ShootingController sets on each shot, counts down.
 */
using UnityEngine;

public class CameraRotationUpDown : MonoBehaviour {
    float xRotation;
    float yRotation;
    public float recoilTime;
    public float aimPunch = 2f;
    void Start() {
        xRotation = transform.eulerAngles.x;
    }
    void Update() {
        // Pitch stays between -35 and 45 degrees. At or past a limit, only mouse movement back toward
        // the range is applied.
        if (xRotation > -35 && xRotation < 45) {
            xRotation -= Input.GetAxis("Mouse Y");
        } else if (xRotation <= -35) {
            if (Input.GetAxis("Mouse Y") < 0) {
                xRotation -= Input.GetAxis("Mouse Y");
            }
        } else if (xRotation >= 45 && Input.GetAxis("Mouse Y") > 0) {
            xRotation -= Input.GetAxis("Mouse Y");
        }

        yRotation = transform.eulerAngles.y;
        if (recoilTime > 0) {
            // Subtracting from xRotation tilts the view upward; the rate is SmoothStep from
            // aimPunch toward 0 at t = recoilTime, so aimPunch 2 with recoilTime 0.1 gives about
            // 1.94 degrees per second.
            xRotation -= Mathf.SmoothStep(aimPunch, 0, recoilTime) * Time.deltaTime;
            recoilTime -= Time.deltaTime;
        }

        transform.eulerAngles = new Vector3(xRotation, yRotation, 0);
    }
}
