using UnityEngine;

/// <summary>
/// A puff that waits its delay, swells and is gone; the other one-off sprite effects end the
/// same way.
/// </summary>
[System.Serializable]
public class AttackSmoke : MenuMonoBehaviour
{
    public float delay;

    public void Start()
    {
        AnimateAndThen(Delay(EaseOutCubic(TweenS(gameObject, 1.0f, 1.4f)), delay), true, delegate() {
            Destroy(gameObject);
        });
    }
}
