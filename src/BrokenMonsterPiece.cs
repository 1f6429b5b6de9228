using UnityEngine;

/// <summary>
/// A fragment of a beaten monster that drops and fades away, keeping the monster's name.
/// </summary>
[System.Serializable]
public class BrokenMonsterPiece : MenuMonoBehaviour
{
    public string monsterName;

    public void Initialize(Vector3 p, string monsterName)
    {
        this.monsterName = monsterName;
        transform.localPosition = p;
        EaseInCubic(TweenP(gameObject, 0.8f, p.x, p.y - UnityEngine.Random.Range(60f, 160f)));
        AnimateAndThen(Delay(TweenA(gameObject, 0.4f, 0), 0.4f), true, delegate() {
            Destroy(gameObject);
        });
    }
}
