/*
 * Builds an OverlayBaseHandler from a no-argument VoidAction; the OverlayBase passed to the
 * handler is ignored and only the action is called.
 */
namespace CompilerGenerated
{
	[System.Serializable]
	sealed class OverlayBaseActionAdapter
	{
		protected VoidAction Target;

		public OverlayBaseActionAdapter(VoidAction from) : base()
		{
			this.Target = from;
		}

		public void Invoke(OverlayBase arg0)
		{
			this.Target();
		}

		public static CompilerGenerated.OverlayBaseHandler Adapt(VoidAction from)
		{
			return new CompilerGenerated.OverlayBaseHandler(new CompilerGenerated.OverlayBaseActionAdapter(from).Invoke);
		}
	}
}
