/*
 * Wraps an IapProductComparison as a Comparison<IAPProduct>; Invoke passes both products straight
 * through and returns the comparison's int unchanged.
 */
namespace CompilerGenerated
{
	[System.Serializable]
	sealed class IapProductComparerAdapter
	{
		protected IapProductComparison Target;

		public IapProductComparerAdapter(IapProductComparison from) : base()
		{
			this.Target = from;
		}

		public int Invoke(IAPProduct x, IAPProduct y)
		{
			return this.Target(x, y);
		}

		public static System.Comparison<IAPProduct> Adapt(IapProductComparison from)
		{
			return new System.Comparison<IAPProduct>(new CompilerGenerated.IapProductComparerAdapter(from).Invoke);
		}
	}
}
