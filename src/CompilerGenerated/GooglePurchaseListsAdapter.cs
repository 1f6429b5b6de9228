/*
 * Wraps a PurchaseListsCallback as an Action that takes a list of GooglePurchase and a list of
 * GoogleSkuInfo, so the callback fits where that Action type is required.
 */
namespace CompilerGenerated
{
	using System.Collections.Generic;

	[System.Serializable]
	sealed class GooglePurchaseListsAdapter
	{
		protected PurchaseListsCallback Target;

		public GooglePurchaseListsAdapter(PurchaseListsCallback from) : base()
		{
			this.Target = from;
		}

		public void Invoke(System.Collections.Generic.List<GooglePurchase> arg1, System.Collections.Generic.List<GoogleSkuInfo> arg2)
		{
			// Both lists pass through unchanged and in the same order, nulls included.
			this.Target(arg1, arg2);
		}

		public static System.Action<System.Collections.Generic.List<GooglePurchase>, System.Collections.Generic.List<GoogleSkuInfo>> Adapt(PurchaseListsCallback from)
		{
			return new System.Action<System.Collections.Generic.List<GooglePurchase>, System.Collections.Generic.List<GoogleSkuInfo>>(new CompilerGenerated.GooglePurchaseListsAdapter(from).Invoke);
		}
	}
}
