using UnityEngine;

/// <summary>
/// Shows the player's high score; reloads it on the frame after needsReload is set.
/// </summary>
[System.Serializable]
public class HighScoreTitle : MonoBehaviour
{
    public static bool needsReload;
    public string title;

    public void Update()
    {
        if (needsReload)
        {
            title = I18NModule._("HIGH SCORE") + " " + Player.highScore;
            needsReload = false;
        }
    }
}
