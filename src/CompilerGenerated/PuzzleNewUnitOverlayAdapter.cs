/*
 * Adapts a NewUnitOverlayConfigurer to an ObjectHandler that takes any object.
 */
namespace CompilerGenerated
{
	using Boo.Lang.Runtime;

	[System.Serializable]
	sealed class PuzzleNewUnitOverlayAdapter
	{
		protected NewUnitOverlayConfigurer Target;

		public PuzzleNewUnitOverlayAdapter(NewUnitOverlayConfigurer from) : base()
		{
			this.Target = from;
		}

		public void Invoke(object arg0)
		{
			// An argument that is not a PuzzleNewUnitOverlay is coerced by the Boo runtime before
			// the configurer is called with it.
			this.Target((!(arg0 is PuzzleNewUnitOverlay) ? ((PuzzleNewUnitOverlay)RuntimeServices.Coerce(arg0, typeof(PuzzleNewUnitOverlay))) : ((PuzzleNewUnitOverlay)arg0)));
		}

		public static ObjectHandler Adapt(NewUnitOverlayConfigurer from)
		{
			return new ObjectHandler(new CompilerGenerated.PuzzleNewUnitOverlayAdapter(from).Invoke);
		}
	}
}
