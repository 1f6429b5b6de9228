/*
 * Wraps a NewWeaponOverlayConfigurer in an ObjectHandler that accepts any object.
 */
namespace CompilerGenerated
{
	using Boo.Lang.Runtime;

	[System.Serializable]
	sealed class PuzzleNewWeaponOverlayAdapter
	{
		protected NewWeaponOverlayConfigurer Target;

		public PuzzleNewWeaponOverlayAdapter(NewWeaponOverlayConfigurer from) : base()
		{
			this.Target = from;
		}

		public void Invoke(object arg0)
		{
			// Unless the object already is a PuzzleNewWeaponOverlay, it is first coerced to that
			// type; the configurer then runs with it.
			this.Target((!(arg0 is PuzzleNewWeaponOverlay) ? ((PuzzleNewWeaponOverlay)RuntimeServices.Coerce(arg0, typeof(PuzzleNewWeaponOverlay))) : ((PuzzleNewWeaponOverlay)arg0)));
		}

		public static ObjectHandler Adapt(NewWeaponOverlayConfigurer from)
		{
			return new ObjectHandler(new CompilerGenerated.PuzzleNewWeaponOverlayAdapter(from).Invoke);
		}
	}
}
