/*
 * Splash screen: after nextSceneTime seconds it loads the MainMenu scene, and it raises the target
 * frame rate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {
    public int nextSceneTime;
    private WaitForSeconds wFS;

    private void Start() {
        Application.targetFrameRate = 300;
        wFS = new WaitForSeconds(nextSceneTime);
        Invoke("LoadScene", nextSceneTime);
    }

    void LoadScene() {
        SceneManager.LoadScene("MainMenu");
    }
}
