using UnityEngine;

/// <summary>
/// Flies from where it starts, bending through a control point, to the provider's point, which
/// is asked anew each frame; gone on arrival.
/// </summary>
[System.Serializable]
public class PieceParticle : MenuMonoBehaviour
{
    public Vector3 from;
    public Vector3 control;
    public CompilerGenerated.Vector3Provider to;
    public float duration;
    public string texture;
    private float elapsed;

    /// <summary>
    /// Larger digits (index) start larger and fly longer.
    /// </summary>
    public void Initialize(int index, Vector3 from, CompilerGenerated.Vector3Provider to, float scale, string texture = null)
    {
        this.from = from;
        this.to = to;
        this.texture = texture;
        control = from + new Vector3(UnityEngine.Random.Range(-80f, 80f), UnityEngine.Random.Range(40f, 120f));
        duration = 0.5f + 0.1f * index + UnityEngine.Random.Range(0, 0.2f);
        transform.localPosition = from;
        transform.localScale = Vector3.one * scale;
    }

    public void Update()
    {
        elapsed += Time.deltaTime;
        float t = Mathf.Clamp(elapsed / duration, 0, 1);
        Vector3 a = from + (control - from) * t;
        Vector3 b = control + (to() - control) * t;
        transform.localPosition = a + (b - a) * (t * t);
        if (t >= 1)
        {
            Destroy(gameObject);
        }
    }
}
