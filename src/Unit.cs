/*
 * Holds a unit's name, attack and skill flag along with its weapon and helm id slots, and offers
 * two lazy sequences over those slots. PositiveWeaponIds and PositiveHelmIds each return a
 * generator whose Enumerator unboxes every slot to int and yields only ids greater than zero, in
 * slot order. The arrays are read through the owning Unit when an enumeration begins. A new array
 * assigned later is therefore seen by the next enumeration, but not by one already running.
 */
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using System;

[System.Serializable]
public partial class Unit
{

    [System.Serializable]
    internal sealed partial class PositiveWeaponIdGenerator : Boo.Lang.GenericGenerator<int>
    {

        [System.Serializable]
        internal partial class Enumerator : System.IDisposable, System.Collections.Generic.IEnumerator<int>, System.ICloneable
        {
            public Enumerator(Unit unit)
            {
                // owner must be assigned before Reset, which reads owner.weapons; the reverse
                // order would throw NullReferenceException.
                owner = unit;
                Reset();
            }

            public virtual void Reset()
            {
                // The weapons array is fetched from owner here, so Reset restarts at slot 0 of
                // whatever array the unit holds now.
                weaponIds = Boo.Lang.Runtime.RuntimeServices.GetEnumerable(owner.weapons).GetEnumerator();
            }

            public virtual object CurrentWeaponId
            {
                get
                {
                    return current;
                }
            }

            public virtual int Current
            {
                get
                {
                    return current;
                }
            }

            public virtual bool MoveNext()
            {
                while (weaponIds.MoveNext())
                {
                    // Each slot is unboxed to int through the Boo runtime, because the array is
                    // walked as an untyped enumerator.
                    int id = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(weaponIds.Current);
                    // Zero and negative ids are skipped: weapons {3, 0, -1, 7} gives 3 and then 7,
                    // and an array of only such ids, or a zero-length one, gives nothing.
                    if (id > 0)
                    {
                        current = id;
                        return true;
                    }
                }

                return false;
            }

            public virtual object Clone()
            {
                // The clone shares the slot enumerator, so advancing either copy advances both.
                return MemberwiseClone();
            }

            public virtual void Dispose()
            {
            }
        }
    }

    [System.Serializable]
    internal sealed partial class PositiveHelmIdGenerator : Boo.Lang.GenericGenerator<int>
    {

        [System.Serializable]
        internal partial class Enumerator : System.IDisposable, System.Collections.Generic.IEnumerator<int>, System.ICloneable
        {
            public Enumerator(Unit unit)
            {
                owner = unit;
                Reset();
            }

            public virtual void Reset()
            {
                // Helm slots are read the same way as weapon slots, from owner.helms at Reset
                // time.
                helmIds = Boo.Lang.Runtime.RuntimeServices.GetEnumerable(owner.helms).GetEnumerator();
            }

            public virtual object CurrentHelmId
            {
                get
                {
                    return current;
                }
            }

            public virtual int Current
            {
                get
                {
                    return current;
                }
            }

            public virtual bool MoveNext()
            {
                while (helmIds.MoveNext())
                {
                    int id = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(helmIds.Current);
                    // The same rule applies as for weapons, so helms {0, 4} yields only 4.
                    if (id > 0)
                    {
                        current = id;
                        return true;
                    }
                }

                return false;
            }

            public virtual object Clone()
            {
                return MemberwiseClone();
            }

            public virtual void Dispose()
            {
            }
        }
    }
}

public partial class Unit
{
    public string name;
    public int atk;
    public bool canUseSkill;
    /// <summary>
    /// Weapon and helm ids by slot; zero or less is an empty slot.
    /// </summary>
    public int[] weapons = new int[0];
    /// <summary>
    /// Like weapons, helms starts as an empty array, so both id sequences are empty rather than
    /// failing for a new unit.
    /// </summary>
    public int[] helms = new int[0];

    public UnitMaster master
    {
        // Builds a new UnitMaster from name on every read, so two reads give two separate objects.
        get { return new UnitMaster(name); }
    }

    public System.Collections.Generic.IEnumerable<int> PositiveWeaponIds()
    {
        return new PositiveWeaponIdGenerator(this);
    }

    public System.Collections.Generic.IEnumerable<int> PositiveHelmIds()
    {
        return new PositiveHelmIdGenerator(this);
    }

    internal sealed partial class PositiveWeaponIdGenerator
    {
        private Unit unit;

        public PositiveWeaponIdGenerator(Unit unit)
        {
            this.unit = unit;
        }

        public override System.Collections.Generic.IEnumerator<int> GetEnumerator()
        {
            return new Enumerator(unit);
        }

        internal partial class Enumerator
        {
            private Unit owner;
            private IEnumerator weaponIds;
            private int current;

            object IEnumerator.Current
            {
                get { return CurrentWeaponId; }
            }
        }
    }

    internal sealed partial class PositiveHelmIdGenerator
    {
        private Unit unit;

        public PositiveHelmIdGenerator(Unit unit)
        {
            this.unit = unit;
        }

        public override System.Collections.Generic.IEnumerator<int> GetEnumerator()
        {
            return new Enumerator(unit);
        }

        internal partial class Enumerator
        {
            private Unit owner;
            private IEnumerator helmIds;
            private int current;

            object IEnumerator.Current
            {
                get { return CurrentHelmId; }
            }
        }
    }
}
