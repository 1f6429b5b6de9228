/*
 * Adapts a StoryOverlayConfigurer so it can be used and stored as an ObjectHandler.
 */
namespace CompilerGenerated
{
	using Boo.Lang.Runtime;

	[System.Serializable]
	sealed class PuzzleStoryOverlayAdapter
	{
		protected StoryOverlayConfigurer Target;

		public PuzzleStoryOverlayAdapter(StoryOverlayConfigurer from) : base()
		{
			this.Target = from;
		}

		public void Invoke(object arg0)
		{
			// An argument that is not a PuzzleStoryOverlay is coerced to that type through the Boo
			// runtime before it is handed to the configurer.
			this.Target((!(arg0 is PuzzleStoryOverlay) ? ((PuzzleStoryOverlay)RuntimeServices.Coerce(arg0, typeof(PuzzleStoryOverlay))) : ((PuzzleStoryOverlay)arg0)));
		}

		public static ObjectHandler Adapt(StoryOverlayConfigurer from)
		{
			return new ObjectHandler(new CompilerGenerated.PuzzleStoryOverlayAdapter(from).Invoke);
		}
	}
}
