using UnityEngine;

/// <summary>
/// A popup such as "120 stack": rises a little, fades and is gone.
/// </summary>
[System.Serializable]
public class ScoreDisplay : MenuMonoBehaviour
{
    public void Initialize(long n, string detail, Vector3 p)
    {
        transform.localPosition = p;
        GetComponent<UILabel>().text = n + " " + detail;
        EaseOutCubic(TweenP(gameObject, 0.8f, p.x, p.y + 40));
        AnimateAndThen(Delay(TweenA(gameObject, 0.3f, 0), 0.6f), true, delegate() {
            Destroy(gameObject);
        });
    }
}
