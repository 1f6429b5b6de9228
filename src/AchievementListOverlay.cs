/*
 * Builds the overlay's achievement list from the master achievement table. Start hands an
 * AchievementGenerator to List.AddRange, and AddRange asks the generator for an Enumerator. That
 * enumerator walks the table's keys and passes each one to the overlay's achievement_for to get
 * the row. The list therefore ends up with one entry per key, in the table's key order, and a row
 * that is not a Hash is stored as null.
 */
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using System;

[System.Serializable]
public partial class AchievementListOverlay : OverlayBase
{

    [System.Serializable]
    internal sealed partial class AchievementGenerator : Boo.Lang.GenericGenerator<Boo.Lang.Hash>
    {

        [System.Serializable]
        internal partial class Enumerator : System.Collections.Generic.IEnumerator<Boo.Lang.Hash>, System.IDisposable, System.ICloneable
        {
            public Enumerator(AchievementListOverlay overlay)
            {
                // owner must be set so MoveNext can call achievement_for on it; Reset itself reads
                // only the global table.
                owner = overlay;
                Reset();
            }

            public virtual void Reset()
            {
                // Restarts from the first key of the table as it stands when Reset runs.
                keys = GameEnv.masterAchievement.Keys.GetEnumerator();
            }

            public virtual object CurrentAchievement
            {
                get
                {
                    return current;
                }
            }

            public virtual Boo.Lang.Hash Current
            {
                get
                {
                    return current;
                }
            }

            public virtual bool MoveNext()
            {
                if (!keys.MoveNext())
                {
                    return false;
                }

                object key = keys.Current;
                if (!(key is string))
                {
                    // A key that is not already a string is coerced to string before the lookup,
                    // because achievement_for takes a string.
                    key = Boo.Lang.Runtime.RuntimeServices.Coerce(key, typeof(string));
                }

                current = owner.achievement_for((string)key);
                return true;
            }

            public virtual object Clone()
            {
                // Shallow copy: the clone shares this keys enumerator, so moving one copy forward
                // also moves the other.
                return MemberwiseClone();
            }

            public virtual void Dispose()
            {
            }
        }
    }

}

public partial class AchievementListOverlay
{
    /// <summary>
    /// The achievements of the master data, one item for each, filled when the overlay starts.
    /// </summary>
    public System.Collections.Generic.List<Hash> achievements = new System.Collections.Generic.List<Hash>();

    public void Start()
    {
        // AddRange appends and does not clear, so a second call to Start adds every achievement
        // again after the first set.
        achievements.AddRange(new AchievementGenerator(this));
    }

    /// <summary>
    /// The achievement's row of the master data, or null when that is not a Hash.
    /// </summary>
    public Hash achievement_for(string key)
    {
        return GameEnv.masterAchievement[key] as Hash;
    }

    internal sealed partial class AchievementGenerator
    {
        private AchievementListOverlay overlay;

        public AchievementGenerator(AchievementListOverlay overlay)
        {
            this.overlay = overlay;
        }

        public override System.Collections.Generic.IEnumerator<Hash> GetEnumerator()
        {
            return new Enumerator(overlay);
        }

        internal partial class Enumerator
        {
            private AchievementListOverlay owner;
            private IEnumerator keys;
            private Hash current;

            object IEnumerator.Current
            {
                get { return CurrentAchievement; }
            }
        }
    }
}
