/*
 * Loads the scene at index sceneID as soon as the camera animator's base layer is in a state named
 * Stay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class GoToMainLevel : MonoBehaviour {
    public int sceneID;
    public Animator cameraAnim;

    void Start() {

    }

    void Update() {
        if (cameraAnim.GetCurrentAnimatorStateInfo(0).IsName("Stay")) {
            SceneManager.LoadScene(sceneID);
        }
    }
}
