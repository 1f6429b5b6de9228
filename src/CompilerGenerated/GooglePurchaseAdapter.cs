/*
 * Turns an ObjectHandler into an Action<GooglePurchase>: each purchase passed to the action is
 * forwarded unchanged to the handler as its argument.
 */
namespace CompilerGenerated
{
	using System;

	[System.Serializable]
	sealed class GooglePurchaseAdapter
	{
		protected ObjectHandler Target;

		public GooglePurchaseAdapter(ObjectHandler from) : base()
		{
			this.Target = from;
		}

		public void Invoke(GooglePurchase obj)
		{
			this.Target(obj);
		}

		public static System.Action<GooglePurchase> Adapt(ObjectHandler from)
		{
			return new System.Action<GooglePurchase>(new CompilerGenerated.GooglePurchaseAdapter(from).Invoke);
		}
	}
}
