using System;
using UnityEngine;

/// <summary>
/// A finger pointing at a target: it taps, or presses and holds.
/// </summary>
[System.Serializable]
public class AttentionFinger : MenuMonoBehaviour
{
    public bool isPress;
    private Vector3 home;
    private float elapsed;

    public void Start()
    {
        home = transform.localPosition;
    }

    /// <summary>
    /// A tap dips once a second; a press dips and stays down for most of each second.
    /// </summary>
    public void Update()
    {
        elapsed += Time.deltaTime;
        float phase = elapsed % 1;
        float dip = isPress ? Mathf.Clamp(phase * 5, 0, 1) : Mathf.Sin(phase * (float)Math.PI);
        transform.localPosition = home + new Vector3(0, -10 * dip);
    }
}
