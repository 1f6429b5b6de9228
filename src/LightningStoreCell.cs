/// <summary>
/// Adds nothing; LightningStoreCellHandler receives cells of this type.
/// </summary>
[System.Serializable]
public class LightningStoreCell : OverlayLabeledButtonCell
{
}
