using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// The monster and its hp above the puzzle.
/// </summary>
[System.Serializable]
public class Header : MenuMonoBehaviour
{
    public long damagedHp;
    public bool damageWillHeal;
    /// <summary>
    /// The hp shown, and the one shown before the last damage.
    /// </summary>
    public long hp;
    public long hpBeforeDamage;
    public Monster monster;

    /// <summary>
    /// Where the monster stands, in world space.
    /// </summary>
    public Vector3 monsterPosition
    {
        get { return transform.TransformPoint(Vector3.zero); }
    }

    public void MonsterNew(Hash @params)
    {
        monster = @params["monster"] as Monster;
        hp = RuntimeServices.UnboxInt64(@params["hp"]);
        // A new monster has no damage or heal pending.
        damagedHp = hpBeforeDamage = hp;
        damageWillHeal = false;
    }

    public void MonsterDamage()
    {
        hpBeforeDamage = hp;
        hp = damagedHp;
    }

    public void MonsterHeal()
    {
        hp = damageWillHeal ? hpBeforeDamage : damagedHp;
    }

    public void MonsterDead(Hash @params)
    {
        monster = null;
    }

    public void HighScore()
    {
        EaseOutSine(FromA(TweenA(gameObject, 0.5f, 1), 0));
    }
}
