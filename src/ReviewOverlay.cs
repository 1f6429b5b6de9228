/// <summary>
/// Empty serializable subclass; all of its behaviour comes from OverlayBase.
/// </summary>
[System.Serializable]
public class ReviewOverlay : OverlayBase
{
}
