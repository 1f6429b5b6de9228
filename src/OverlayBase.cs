using UnityEngine;

[System.Serializable]
public class OverlayBase : MenuMonoBehaviour
{
    public CompilerGenerated.VoidAction closeHandler;

    /// <summary>
    /// Takes the overlay away, then runs the close handler.
    /// </summary>
    public void Close()
    {
        Destroy(gameObject);
        if (closeHandler != null)
        {
            closeHandler();
        }
    }
}
