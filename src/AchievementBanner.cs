using UnityEngine;

/// <summary>
/// Slides in after its delay, shows the lightning earned, slides out and calls back when gone.
/// </summary>
[System.Serializable]
public class AchievementBanner : MenuMonoBehaviour
{
    public float delay;
    public CompilerGenerated.VoidAction callback;

    public void Lightning(int n)
    {
        GetChild(gameObject, "Label").GetComponent<UILabel>().text = "+" + n;
    }

    public void Start()
    {
        GameObject root = transform.parent.gameObject;
        transform.localPosition = new Vector3(300, 0);
        AnimateAndThen(EaseOutCubic(Delay(TweenP(gameObject, 0.3f, 0, 0), delay)), true, delegate() {
            AnimateAndThen(EaseInCubic(Delay(TweenP(gameObject, 0.3f, 300, 0), 2.0f)), true, delegate() {
                Destroy(root);
                if (callback != null)
                {
                    callback();
                }
            });
        });
    }
}
