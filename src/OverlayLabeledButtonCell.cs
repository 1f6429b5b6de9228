/// <summary>
/// An empty serializable class, not a component; cell handlers receive it.
/// </summary>
[System.Serializable]
public class OverlayLabeledButtonCell
{
}
