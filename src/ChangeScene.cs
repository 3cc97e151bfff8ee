/*
 * Sets a 1280x720 windowed resolution and a 60 FPS target, and loads scene 1 from a button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
    private void Awake()
    {
        Screen.SetResolution(1280, 720, false);
        Application.targetFrameRate = 60;
    }
    public void startGame()     //버튼에서 받아옴
    {
        SceneManager.LoadScene(1);
    }
}
