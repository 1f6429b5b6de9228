/*
 * Makes an ObjectHandler that forwards whatever it receives to a
 * PuzzleUnitDetailOverlayConfigurer.
 */
namespace CompilerGenerated
{
	using Boo.Lang.Runtime;

	[System.Serializable]
	sealed class PuzzleUnitDetailOverlayAdapter
	{
		protected PuzzleUnitDetailOverlayConfigurer Target;

		public PuzzleUnitDetailOverlayAdapter(PuzzleUnitDetailOverlayConfigurer from) : base()
		{
			this.Target = from;
		}

		public void Invoke(object arg0)
		{
			// Any argument that is not yet a PuzzleUnitDetailOverlay is coerced to one first, so
			// it matches the configurer's typed parameter.
			this.Target((!(arg0 is PuzzleUnitDetailOverlay) ? ((PuzzleUnitDetailOverlay)RuntimeServices.Coerce(arg0, typeof(PuzzleUnitDetailOverlay))) : ((PuzzleUnitDetailOverlay)arg0)));
		}

		public static ObjectHandler Adapt(PuzzleUnitDetailOverlayConfigurer from)
		{
			return new ObjectHandler(new CompilerGenerated.PuzzleUnitDetailOverlayAdapter(from).Invoke);
		}
	}
}
