/*
 * Adapts a HashComparison to a Comparison<object> so it can compare untyped items.
 */
namespace CompilerGenerated
{
	using Boo.Lang;
	using Boo.Lang.Runtime;

	[System.Serializable]
	sealed class HashComparerAdapter
	{
		protected HashComparison Target;

		public HashComparerAdapter(HashComparison from) : base()
		{
			this.Target = from;
		}

		public int Invoke(object x, object y)
		{
			// Any argument that is not already a Hash is coerced to Hash by the Boo runtime before
			// the comparison runs, and the comparison's result is returned as is.
			return this.Target((!(x is Hash) ? ((Hash)RuntimeServices.Coerce(x, typeof(Hash))) : ((Hash)x)), (!(y is Hash) ? ((Hash)RuntimeServices.Coerce(y, typeof(Hash))) : ((Hash)y)));
		}

		public static System.Comparison<object> Adapt(HashComparison from)
		{
			return new System.Comparison<object>(new CompilerGenerated.HashComparerAdapter(from).Invoke);
		}
	}
}
