/*
 * Adapts a UnitMasterComparison to a Comparison<object>, so it can compare untyped items.
 */
namespace CompilerGenerated
{
	using Boo.Lang.Runtime;

	[System.Serializable]
	sealed class UnitMasterComparerAdapter
	{
		protected UnitMasterComparison Target;

		public UnitMasterComparerAdapter(UnitMasterComparison from) : base()
		{
			this.Target = from;
		}

		public int Invoke(object x, object y)
		{
			// x and then y are each coerced to UnitMaster unless they already are one, and the
			// comparison's int is returned unchanged.
			return this.Target((!(x is UnitMaster) ? ((UnitMaster)RuntimeServices.Coerce(x, typeof(UnitMaster))) : ((UnitMaster)x)), (!(y is UnitMaster) ? ((UnitMaster)RuntimeServices.Coerce(y, typeof(UnitMaster))) : ((UnitMaster)y)));
		}

		public static System.Comparison<object> Adapt(UnitMasterComparison from)
		{
			return new System.Comparison<object>(new CompilerGenerated.UnitMasterComparerAdapter(from).Invoke);
		}
	}
}
