/*
 * Fills the overlay's units list with a UnitMaster for each key of the master unit table. Start
 * passes a UnitGenerator to AddRange, and the generator's Enumerator walks the table's keys. It
 * coerces each key to string when needed and builds a new UnitMaster from it, so the list order
 * follows the table's key order.
 */
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public partial class UnitListOverlay : OverlayBase
{

    [System.Serializable]
    internal sealed partial class UnitGenerator : Boo.Lang.GenericGenerator<UnitMaster>
    {

        [System.Serializable]
        internal partial class Enumerator : System.IDisposable, System.Collections.Generic.IEnumerator<UnitMaster>, System.ICloneable
        {
            public Enumerator()
            {
                // Reset does all the setup by taking the table's key enumerator, so a newly built
                // enumerator is ready to use at once.
                Reset();
            }

            public virtual void Reset()
            {
                keys = GameEnv.masterUnits.Keys.GetEnumerator();
            }

            public virtual object CurrentItem
            {
                get
                {
                    return current;
                }
            }

            public virtual UnitMaster Current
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
                    key = RuntimeServices.Coerce(key, typeof(string));
                }

                // Only the key is used, and the table's values are not read here; each step
                // creates a new UnitMaster.
                current = new UnitMaster((string)key);
                return true;
            }

            public virtual object Clone()
            {
                // A clone shares the key enumerator with the enumerator it was copied from.
                return MemberwiseClone();
            }

            public virtual void Dispose()
            {
            }
        }
    }
}

public partial class UnitListOverlay
{
    /// <summary>
    /// The unit masters of the master data, one for each unit, filled when the overlay starts.
    /// </summary>
    public System.Collections.Generic.List<UnitMaster> units = new System.Collections.Generic.List<UnitMaster>();

    public void Start()
    {
        // AddRange appends and does not clear, so running Start twice leaves each key's UnitMaster
        // in the list twice.
        units.AddRange(new UnitGenerator());
    }

    internal sealed partial class UnitGenerator
    {
        public override System.Collections.Generic.IEnumerator<UnitMaster> GetEnumerator()
        {
            return new Enumerator();
        }

        internal partial class Enumerator
        {
            private IEnumerator keys;
            private UnitMaster current;

            object IEnumerator.Current
            {
                get { return CurrentItem; }
            }
        }
    }
}
