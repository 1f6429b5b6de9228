/// <summary>
/// An empty component, declaring no members beyond MonoBehaviour's.
/// </summary>
[System.Serializable]
public class PieceController : UnityEngine.MonoBehaviour
{
}
