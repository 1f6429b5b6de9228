/// <summary>
/// Adds nothing: flies PieceParticle's curve and is destroyed on arrival.
/// </summary>
[System.Serializable]
public class LoveParticle : PieceParticle
{
}
