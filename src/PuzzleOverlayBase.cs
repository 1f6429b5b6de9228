/// <summary>
/// Adds nothing to OverlayBase; PresentPuzzleOverlay places these under PuzzleOverlayLayer.
/// </summary>
[System.Serializable]
public class PuzzleOverlayBase : OverlayBase
{
}
