/*
 * Adapts a RewardOverlayConfigurer so it can be stored and called as an ObjectHandler.
 */
namespace CompilerGenerated
{
	using Boo.Lang.Runtime;

	[System.Serializable]
	sealed class PuzzleRewardOverlayAdapter
	{
		protected RewardOverlayConfigurer Target;

		public PuzzleRewardOverlayAdapter(RewardOverlayConfigurer from) : base()
		{
			this.Target = from;
		}

		public void Invoke(object arg0)
		{
			// The argument is coerced to PuzzleRewardOverlay when it is not one already, and is
			// then passed to the configurer.
			this.Target((!(arg0 is PuzzleRewardOverlay) ? ((PuzzleRewardOverlay)RuntimeServices.Coerce(arg0, typeof(PuzzleRewardOverlay))) : ((PuzzleRewardOverlay)arg0)));
		}

		public static ObjectHandler Adapt(RewardOverlayConfigurer from)
		{
			return new ObjectHandler(new CompilerGenerated.PuzzleRewardOverlayAdapter(from).Invoke);
		}
	}
}
