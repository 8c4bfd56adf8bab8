using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneScript : MonoBehaviour
{
    /// <summary>
    /// The name must match a scene included in the build settings.
    /// </summary>
    public void ChangeScene(string ChangeSc)
    {
        SceneManager.LoadScene(ChangeSc);
    }

    public void ExitGame()
    {
        // Does nothing in the editor; it only closes a built player.
        Application.Quit();
    }
}
