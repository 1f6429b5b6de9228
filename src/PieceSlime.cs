using UnityEngine;

/// <summary>
/// A blob of a broken piece: rises through root, then flies to the provider's point.
/// </summary>
[System.Serializable]
public class PieceSlime : PieceParticle
{
    public void Initialize(Vector3 position, Vector3 root, float duration, CompilerGenerated.Vector3Provider to, bool fast)
    {
        from = position;
        control = root;
        this.to = to;
        this.duration = fast ? duration / 2 : duration;
        transform.localPosition = position;
    }
}
