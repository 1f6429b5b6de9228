/*
 * Wraps a TweenFactory as a VoidAction: calling the action calls the factory with no arguments,
 * and whatever the factory returns is dropped.
 */
namespace CompilerGenerated
{
	[System.Serializable]
	sealed class TweenFactoryAdapter
	{
		protected TweenFactory Target;

		public TweenFactoryAdapter(TweenFactory from) : base()
		{
			this.Target = from;
		}

		public void Invoke()
		{
			this.Target();
		}

		public static VoidAction Adapt(TweenFactory from)
		{
			return new VoidAction(new CompilerGenerated.TweenFactoryAdapter(from).Invoke);
		}
	}
}
