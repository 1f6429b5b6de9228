/// <summary>
/// Empty serializable subclass; all of its behaviour comes from PuzzleOverlayBase.
/// </summary>
[System.Serializable]
public class PuzzleUnitDetailOverlay : PuzzleOverlayBase
{
}
