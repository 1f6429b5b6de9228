/// <summary>
/// Empty serializable subclass; all of its behaviour comes from PieceParticle.
/// </summary>
[System.Serializable]
public class SwordParticle : PieceParticle
{
}
