using UnityEngine;

/// <summary>
/// What AsButton gives: a tap runs the click handler while touch is enabled.
/// </summary>
[System.Serializable]
public class MenuButton : MonoBehaviour
{
    public CompilerGenerated.VoidAction clickHandler;
    public bool touchEnabled = true;

    public void Click()
    {
        if (touchEnabled && clickHandler != null)
        {
            clickHandler();
        }
    }
}
