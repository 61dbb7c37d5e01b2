using UnityEngine;
using UnityEngine.SceneManagement;

public class WinLoad : MonoBehaviour
{
    public void LvScene()
    {
        if (PlayerPrefs.HasKey("Lv"))
        {
            Obberel.AppLogger.onPassFail(true);
            // Everything after the first 12 characters of the scene name is sent as the level id,
            // so the name must be longer than 12 characters.
            Obberel.AppLogger.onSubEnd(SceneManager.GetActiveScene().name.Substring(12, SceneManager.GetActiveScene().name.Length - 12));

            // Levels below 3 go back to the first select scene, 3 and above to the second. Nothing
            // loads when no "Lv" key is saved.
            if (PlayerPrefs.GetInt("Lv") < 3)
            {
                SceneManager.LoadScene("LevelSelect_1");
            }
            if (PlayerPrefs.GetInt("Lv") >= 3)
            {
                SceneManager.LoadScene("LevelSelect_2");
            }
        }
    }

    public void NowScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
