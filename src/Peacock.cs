using UnityEngine;

/// <summary>
/// A feather that pops up to its scale, then fades away.
/// </summary>
[System.Serializable]
public class Peacock : MenuMonoBehaviour
{
    public float scale = 1;

    public void Start()
    {
        transform.localScale = Vector3.zero;
        AnimateAndThen(EaseOutBack(TweenS(gameObject, 0.3f, scale)), true, delegate() {
            AnimateAndThen(Delay(TweenA(gameObject, 0.4f, 0), 0.3f), true, delegate() {
                Destroy(gameObject);
            });
        });
    }
}
