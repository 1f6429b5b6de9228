/*
 * Adapts a DailyRewardOverlayConfigurer to an ObjectHandler that takes any object.
 */
namespace CompilerGenerated
{
	using Boo.Lang.Runtime;

	[System.Serializable]
	sealed class PuzzleDailyRewardOverlayAdapter
	{
		protected DailyRewardOverlayConfigurer Target;

		public PuzzleDailyRewardOverlayAdapter(DailyRewardOverlayConfigurer from) : base()
		{
			this.Target = from;
		}

		public void Invoke(object arg0)
		{
			// The object is coerced to PuzzleDailyRewardOverlay unless it already is one, and the
			// configurer is then called once with the result.
			this.Target((!(arg0 is PuzzleDailyRewardOverlay) ? ((PuzzleDailyRewardOverlay)RuntimeServices.Coerce(arg0, typeof(PuzzleDailyRewardOverlay))) : ((PuzzleDailyRewardOverlay)arg0)));
		}

		public static ObjectHandler Adapt(DailyRewardOverlayConfigurer from)
		{
			return new ObjectHandler(new CompilerGenerated.PuzzleDailyRewardOverlayAdapter(from).Invoke);
		}
	}
}
