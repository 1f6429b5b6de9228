/*
 * Adapts a UnitMasterPredicate to a Predicate<object>.
 */
namespace CompilerGenerated
{
	using Boo.Lang.Runtime;
	using System;

	[System.Serializable]
	sealed class UnitMasterPredicateAdapter
	{
		protected UnitMasterPredicate Target;

		public UnitMasterPredicateAdapter(UnitMasterPredicate from) : base()
		{
			this.Target = from;
		}

		public bool Invoke(object key)
		{
			// The item is coerced to UnitMaster when it is not one already, and the predicate's
			// bool is returned as it is.
			return this.Target((!(key is UnitMaster) ? ((UnitMaster)RuntimeServices.Coerce(key, typeof(UnitMaster))) : ((UnitMaster)key)));
		}

		public static System.Predicate<object> Adapt(UnitMasterPredicate from)
		{
			return new System.Predicate<object>(new CompilerGenerated.UnitMasterPredicateAdapter(from).Invoke);
		}
	}
}
