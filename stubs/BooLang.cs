// Stand-in for Boo's runtime library (Boo.Lang): only the members that the game's compiled
// scripts call. No package of it is served, so this is written from those callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
    /// <summary>Boo's hash literal: a Hashtable whose missing keys read as null.</summary>
    [Serializable]
    public class Hash : Hashtable
    {
    }

    /// <summary>Boo's untyped list.</summary>
    [Serializable]
    public class List : ArrayList
    {
        public List()
        {
        }

        public List(object[] items, bool takeOwnership) : base(items)
        {
        }
    }

    [Serializable]
    public class List<T> : System.Collections.Generic.List<T>
    {
    }

    /// <summary>Base of the enumerables that Boo makes of generator methods.</summary>
    [Serializable]
    public abstract class GenericGenerator<T> : IEnumerable<T>
    {
        public abstract IEnumerator<T> GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>Null stays null, an instance of the type passes, a convertible value is converted; anything else throws.</summary>
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value))
            {
                return value;
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType))
            {
                return Convert.ChangeType(value, toType);
            }
            throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
        }

        public static bool EqualityOperator(object lhs, object rhs)
        {
            return object.Equals(lhs, rhs);
        }

        public static int UnboxInt32(object value)
        {
            return ((IConvertible)value).ToInt32(null);
        }

        public static long UnboxInt64(object value)
        {
            return ((IConvertible)value).ToInt64(null);
        }

        public static float UnboxSingle(object value)
        {
            return ((IConvertible)value).ToSingle(null);
        }

        public static bool UnboxBoolean(object value)
        {
            return ((IConvertible)value).ToBoolean(null);
        }

        /// <summary>Null and false are false; any other value is true.</summary>
        public static bool ToBool(object value)
        {
            return value != null && !(value is bool && !(bool)value);
        }

        public static IEnumerable GetEnumerable(object value)
        {
            IEnumerable enumerable = value as IEnumerable;
            if (enumerable == null)
            {
                throw new ArgumentException("Not enumerable: " + value);
            }
            return enumerable;
        }
    }
}
