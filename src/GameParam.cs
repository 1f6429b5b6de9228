/*
 * Filters the untyped Units of a UnitNameFilter down to the units whose name equals its Name.
 * NamedUnits returns a NamedUnitGenerator that holds the filter. Each GetEnumerator call gives a
 * new Enumerator, which coerces every item to Unit and yields only the matches. The work therefore
 * happens lazily, while a caller enumerates.
 */
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using System;

[System.Serializable]
public partial class GameParam
{

    [System.Serializable]
    internal sealed partial class NamedUnitGenerator : Boo.Lang.GenericGenerator<Unit>
    {

        [System.Serializable]
        internal partial class Enumerator : System.IDisposable, System.Collections.Generic.IEnumerator<Unit>, System.ICloneable
        {
            public Enumerator(GameParam.UnitNameFilter unitFilter)
            {
                // Must be set before Reset, which reads filter.Units; a null filter or null Units
                // throws NullReferenceException there.
                filter = unitFilter;
                Reset();
            }

            public virtual void Reset()
            {
                units = filter.Units.GetEnumerator();
            }

            public virtual object CurrentUnit
            {
                get
                {
                    return current;
                }
            }

            public virtual Unit Current
            {
                get
                {
                    return current;
                }
            }

            public virtual bool MoveNext()
            {
                while (units.MoveNext())
                {
                    object item = units.Current;
                    if (!(item is Unit))
                    {
                        // Units is untyped, so an item that is not already a Unit is coerced by
                        // the Boo runtime before the name check.
                        item = RuntimeServices.Coerce(item, typeof(Unit));
                    }

                    Unit unit = (Unit)item;
                    // String == compares by value and is case-sensitive, so for Name "Ann" and
                    // items [Ann, null, ann, Ann] this yields the first and last units. Null items
                    // are skipped, and a null Name matches units whose name is null.
                    if (unit != null && unit.name == filter.Name)
                    {
                        current = unit;
                        return true;
                    }
                }

                // Reached only once Units is exhausted; returning false leaves current at the last
                // match.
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

public partial class GameParam
{
    /// <summary>
    /// The units to search and the name to find among them.
    /// </summary>
    [System.Serializable]
    public class UnitNameFilter
    {
        public IEnumerable Units;
        public string Name;
    }

    public System.Collections.Generic.IEnumerable<Unit> NamedUnits(UnitNameFilter filter)
    {
        return new NamedUnitGenerator(filter);
    }

    internal sealed partial class NamedUnitGenerator
    {
        private UnitNameFilter filter;

        public NamedUnitGenerator(UnitNameFilter filter)
        {
            this.filter = filter;
        }

        public override System.Collections.Generic.IEnumerator<Unit> GetEnumerator()
        {
            return new Enumerator(filter);
        }

        internal partial class Enumerator
        {
            private UnitNameFilter filter;
            private IEnumerator units;
            private Unit current;

            object IEnumerator.Current
            {
                get { return CurrentUnit; }
            }
        }
    }
}
