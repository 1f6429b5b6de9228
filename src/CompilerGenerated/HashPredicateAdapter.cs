/*
 * Adapts a HashPredicate to a Predicate<object>.
 */
namespace CompilerGenerated
{
	using Boo.Lang;
	using Boo.Lang.Runtime;
	using System;

	[System.Serializable]
	sealed class HashPredicateAdapter
	{
		protected HashPredicate Target;

		public HashPredicateAdapter(HashPredicate from) : base()
		{
			this.Target = from;
		}

		public bool Invoke(object key)
		{
			// The item is coerced to Hash unless it already is one, and the predicate's answer is
			// then returned unchanged.
			return this.Target((!(key is Hash) ? ((Hash)RuntimeServices.Coerce(key, typeof(Hash))) : ((Hash)key)));
		}

		public static System.Predicate<object> Adapt(HashPredicate from)
		{
			return new System.Predicate<object>(new CompilerGenerated.HashPredicateAdapter(from).Invoke);
		}
	}
}
