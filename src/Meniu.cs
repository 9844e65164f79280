/*
 * Menu button handlers: load a scene by build index, quit the application, or scroll the credits
 * object upward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Meniu : MonoBehaviour {
    public GameObject credits;
    public void StartGame(int levelID) {
        SceneManager.LoadScene(levelID);
    }
    public void ExitGame() {
        Application.Quit();
    }
    public void StartCredits() {
        // Checking activeSelf keeps a second roll from starting while one is running.
        if (!credits.activeSelf) {
            StartCoroutine("RollCredits");
        }
    }
    IEnumerator RollCredits() {
        Vector3 start=credits.transform.position;
        // 600 one-unit steps with a 0.01 s wait between them move the credits 600 units up over at
        // least six seconds; then the credits are hidden and moved back to the start.
        for (float i = 1; i <= 600; i++) {
            credits.SetActive(true);
            credits.transform.position += new Vector3(0, 1, 0);
            yield return new WaitForSeconds(.01f);
        }
        GameObject.Find("credits").SetActive(false);
        credits.transform.position = start;
    }
}
