/*
 * Gives the controller two lazy sequences, each backed by a GenericGenerator whose Enumerator does
 * the work in MoveNext. ZipCounts turns the untyped Pieces of a PieceSelection into their zipCount
 * values, coercing each item to Piece first. PlayerUnits walks Player.units and skips null
 * entries. Nothing is read until a caller enumerates, and each GetEnumerator call starts a fresh
 * walk over the source as it is at that time.
 */
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using System.Collections;

[System.Serializable]
public partial class CollectPieceController : PieceController
{

    [System.Serializable]
    internal sealed partial class ZipCountGenerator : Boo.Lang.GenericGenerator<int>
    {

        [System.Serializable]
        internal partial class Enumerator : System.IDisposable, System.Collections.Generic.IEnumerator<int>, System.ICloneable
        {
            public Enumerator(CollectPieceController.PieceSelection pieceSelection)
            {
                // Must be set before Reset, which reads selection.Pieces; swapping the two lines
                // would throw on the null field.
                selection = pieceSelection;
                Reset();
            }

            public virtual void Reset()
            {
                pieces = selection.Pieces.GetEnumerator();
            }

            public virtual object CurrentZipCount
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
                if (!pieces.MoveNext())
                {
                    return false;
                }

                // Pieces is an untyped IEnumerable, so each item is coerced to Piece unless it
                // already is one.
                object item = pieces.Current;
                if (!(item is Piece))
                {
                    item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(Piece));
                }

                // Only the zipCount is yielded, one value per piece in the order Pieces gives;
                // pieces with zipCounts 2, 0 and 5 give 2, 0, 5.
                current = ((Piece)item).zipCount;
                return true;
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

    [System.Serializable]
    internal sealed partial class PlayerUnitGenerator : Boo.Lang.GenericGenerator<Unit>
    {

        [System.Serializable]
        internal partial class Enumerator : System.IDisposable, System.Collections.Generic.IEnumerator<Unit>, System.ICloneable
        {
            public Enumerator()
            {
                Reset();
            }

            public virtual void Reset()
            {
                // Player.units is read here, at Reset, so an enumeration sees whatever collection
                // that member holds when Reset runs.
                units = ((System.Collections.Generic.IEnumerable<Unit>)Player.units).GetEnumerator();
            }

            public virtual object CurrentPlayerUnit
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
                // Null entries are skipped, so units [a, null, b] give a, then b; MoveNext returns
                // false only once the source runs out.
                while (units.MoveNext())
                {
                    Unit unit = units.Current;
                    if (unit != null)
                    {
                        current = unit;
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
                // Unlike the zip count enumerator, Dispose here passes on to the underlying units
                // enumerator.
                units.Dispose();
            }
        }
    }
}

public partial class CollectPieceController
{
    /// <summary>
    /// The pieces that a collect is made of.
    /// </summary>
    [System.Serializable]
    public class PieceSelection
    {
        /// <summary>
        /// Items are coerced to Piece one at a time during enumeration, so any enumerable of pieces
        /// can be used.
        /// </summary>
        public IEnumerable Pieces;
    }

    public IEnumerable<int> ZipCounts(PieceSelection selection)
    {
        // Returns a lazy sequence; selection must not be null by the time enumeration starts,
        // because Reset reads selection.Pieces.
        return new ZipCountGenerator(selection);
    }

    public IEnumerable<Unit> PlayerUnits()
    {
        return new PlayerUnitGenerator();
    }

    internal sealed partial class ZipCountGenerator
    {
        private PieceSelection selection;

        public ZipCountGenerator(PieceSelection selection)
        {
            this.selection = selection;
        }

        public override IEnumerator<int> GetEnumerator()
        {
            return new Enumerator(selection);
        }

        internal partial class Enumerator
        {
            private PieceSelection selection;
            private IEnumerator pieces;
            private int current;

            object IEnumerator.Current
            {
                get { return CurrentZipCount; }
            }
        }
    }

    internal sealed partial class PlayerUnitGenerator
    {
        public override IEnumerator<Unit> GetEnumerator()
        {
            return new Enumerator();
        }

        internal partial class Enumerator
        {
            private IEnumerator<Unit> units;
            private Unit current;

            object IEnumerator.Current
            {
                get { return CurrentPlayerUnit; }
            }
        }
    }
}
