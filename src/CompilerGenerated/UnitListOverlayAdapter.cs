/*
 * Adapts a UnitListOverlayConfigurer to an ObjectHandler that accepts any object.
 */
namespace CompilerGenerated
{
	using Boo.Lang.Runtime;

	[System.Serializable]
	sealed class UnitListOverlayAdapter
	{
		protected UnitListOverlayConfigurer Target;

		public UnitListOverlayAdapter(UnitListOverlayConfigurer from) : base()
		{
			this.Target = from;
		}

		public void Invoke(object arg0)
		{
			// The argument is coerced to UnitListOverlay unless it already is one, and is then
			// handed to the configurer.
			this.Target((!(arg0 is UnitListOverlay) ? ((UnitListOverlay)RuntimeServices.Coerce(arg0, typeof(UnitListOverlay))) : ((UnitListOverlay)arg0)));
		}

		public static ObjectHandler Adapt(UnitListOverlayConfigurer from)
		{
			return new ObjectHandler(new CompilerGenerated.UnitListOverlayAdapter(from).Invoke);
		}
	}
}
