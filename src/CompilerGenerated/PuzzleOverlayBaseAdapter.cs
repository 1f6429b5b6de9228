/*
 * Produces a PuzzleOverlayBaseHandler from a no-argument VoidAction; the PuzzleOverlayBase handed
 * to the handler is not used, and only the action is called.
 */
namespace CompilerGenerated
{
	[System.Serializable]
	sealed class PuzzleOverlayBaseAdapter
	{
		protected VoidAction Target;

		public PuzzleOverlayBaseAdapter(VoidAction from) : base()
		{
			this.Target = from;
		}

		public void Invoke(PuzzleOverlayBase arg0)
		{
			this.Target();
		}

		public static CompilerGenerated.PuzzleOverlayBaseHandler Adapt(VoidAction from)
		{
			return new CompilerGenerated.PuzzleOverlayBaseHandler(new CompilerGenerated.PuzzleOverlayBaseAdapter(from).Invoke);
		}
	}
}
