/// <summary>
/// Empty serializable subclass; all of its behaviour comes from MenuMonoBehaviour.
/// </summary>
[System.Serializable]
public class WarningBalloon : MenuMonoBehaviour
{
}
