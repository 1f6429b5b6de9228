using System;
using UnityEngine;

/// <summary>
/// A fragment of a broken piece: bursts outward in its piece's colour and fades away.
/// </summary>
[System.Serializable]
public class BrokenPiece : MenuMonoBehaviour
{
    private static readonly Color[] pieceColors = {
        RGB(0xE84B3C), RGB(0x3C8EE8), RGB(0x4CC24B), RGB(0xF2C230), RGB(0x9B59B6), RGB(0xF08CB4),
    };

    /// <summary>
    /// The colour of pieces of that index, each channel varied by up to 0.1.
    /// </summary>
    public static Color randomColorOf(int colorIndex)
    {
        Color c = pieceColors[colorIndex % pieceColors.Length];
        return new Color(Vary(c.r), Vary(c.g), Vary(c.b));
    }

    private static float Vary(float channel)
    {
        return Mathf.Clamp(channel + UnityEngine.Random.Range(-0.1f, 0.1f), 0, 1);
    }

    public void Initialize(Vector3 origin, uint colorIndex)
    {
        transform.localPosition = origin;
        GetComponent<UIWidget>().color = randomColorOf((int)colorIndex);
        float r = UnityEngine.Random.Range(0, (float)(2 * Math.PI));
        float d = UnityEngine.Random.Range(40f, 100f);
        TweenP(gameObject, 0.5f, origin.x + d * Mathf.Cos(r), origin.y + d * Mathf.Sin(r));
        AnimateAndThen(EaseInCubic(TweenA(gameObject, 0.5f, 0)), true, delegate() {
            Destroy(gameObject);
        });
    }
}
