using System;
using UnityEngine;

/// <summary>
/// A bolt that waits, then strikes from one point to another and is gone.
/// </summary>
[System.Serializable]
public class Thunderbolt : MenuMonoBehaviour
{
    public void Initialize(Vector3 from, Vector3 to, float delay)
    {
        transform.localPosition = from;
        transform.localRotation = Quaternion.Euler(0, 0, Mathf.Atan2(to.y - from.y, to.x - from.x) * 180 / (float)Math.PI);
        AnimateAndThen(EaseInCubic(Delay(TweenP(gameObject, 0.3f, to.x, to.y), delay)), true, delegate() {
            Destroy(gameObject);
        });
    }
}
