/*
 * Adapts a StageSelectOverlayConfigurer to an ObjectHandler that accepts any object.
 */
namespace CompilerGenerated
{
	using Boo.Lang.Runtime;

	[System.Serializable]
	sealed class StageSelectOverlayAdapter
	{
		protected StageSelectOverlayConfigurer Target;

		public StageSelectOverlayAdapter(StageSelectOverlayConfigurer from) : base()
		{
			this.Target = from;
		}

		public void Invoke(object arg0)
		{
			// If the object is not a StageSelectOverlay, it is coerced to one before the
			// configurer is called with it.
			this.Target((!(arg0 is StageSelectOverlay) ? ((StageSelectOverlay)RuntimeServices.Coerce(arg0, typeof(StageSelectOverlay))) : ((StageSelectOverlay)arg0)));
		}

		public static ObjectHandler Adapt(StageSelectOverlayConfigurer from)
		{
			return new ObjectHandler(new CompilerGenerated.StageSelectOverlayAdapter(from).Invoke);
		}
	}
}
