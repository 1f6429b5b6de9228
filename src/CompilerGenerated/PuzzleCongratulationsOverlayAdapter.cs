/*
 * Holds a CongratulationsOverlayConfigurer and exposes it through a static Adapt, which returns
 * the bound Invoke as an ObjectHandler.
 */
namespace CompilerGenerated
{
	using Boo.Lang.Runtime;

	/// <summary>
	/// Lets a configurer typed for PuzzleCongratulationsOverlay be registered as an
	/// ObjectHandler.
	/// </summary>
	[System.Serializable]
	sealed class PuzzleCongratulationsOverlayAdapter
	{
		protected CongratulationsOverlayConfigurer Target;

		public PuzzleCongratulationsOverlayAdapter(CongratulationsOverlayConfigurer from) : base()
		{
			this.Target = from;
		}

		public void Invoke(object arg0)
		{
			// An argument that is not already a PuzzleCongratulationsOverlay is coerced to that
			// type by the Boo runtime, so the configurer is called with that type.
			this.Target((!(arg0 is PuzzleCongratulationsOverlay) ? ((PuzzleCongratulationsOverlay)RuntimeServices.Coerce(arg0, typeof(PuzzleCongratulationsOverlay))) : ((PuzzleCongratulationsOverlay)arg0)));
		}

		public static ObjectHandler Adapt(CongratulationsOverlayConfigurer from)
		{
			return new ObjectHandler(new CompilerGenerated.PuzzleCongratulationsOverlayAdapter(from).Invoke);
		}
	}
}
