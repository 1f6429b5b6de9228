/// <summary>
/// Adds nothing to OverlayBase; Close destroys it, then runs its handler.
/// </summary>
[System.Serializable]
public class LightningStoreOverlay : OverlayBase
{
}
