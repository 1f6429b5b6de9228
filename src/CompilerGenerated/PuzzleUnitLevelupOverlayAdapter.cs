/*
 * Makes an ObjectHandler that forwards whatever it receives to a UnitLevelupOverlayConfigurer.
 */
namespace CompilerGenerated
{
	using Boo.Lang.Runtime;

	[System.Serializable]
	sealed class PuzzleUnitLevelupOverlayAdapter
	{
		protected UnitLevelupOverlayConfigurer Target;

		public PuzzleUnitLevelupOverlayAdapter(UnitLevelupOverlayConfigurer from) : base()
		{
			this.Target = from;
		}

		public void Invoke(object arg0)
		{
			// A PuzzleUnitLevelupOverlay is passed on as it is; anything else is first coerced to
			// that type by the Boo runtime.
			this.Target((!(arg0 is PuzzleUnitLevelupOverlay) ? ((PuzzleUnitLevelupOverlay)RuntimeServices.Coerce(arg0, typeof(PuzzleUnitLevelupOverlay))) : ((PuzzleUnitLevelupOverlay)arg0)));
		}

		public static ObjectHandler Adapt(UnitLevelupOverlayConfigurer from)
		{
			return new ObjectHandler(new CompilerGenerated.PuzzleUnitLevelupOverlayAdapter(from).Invoke);
		}
	}
}
