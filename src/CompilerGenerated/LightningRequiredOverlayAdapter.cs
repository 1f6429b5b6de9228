/*
 * Turns a LightningRequiredOverlayConfigurer into an ObjectHandler that accepts any object.
 */
namespace CompilerGenerated
{
	using Boo.Lang.Runtime;
	using System;

	[System.Serializable]
	sealed class LightningRequiredOverlayAdapter
	{
		protected LightningRequiredOverlayConfigurer Target;

		public LightningRequiredOverlayAdapter(LightningRequiredOverlayConfigurer from) : base()
		{
			this.Target = from;
		}

		public void Invoke(object arg0)
		{
			// An argument that is not already a LightningRequiredOverlay is coerced to one by the
			// Boo runtime before the configurer receives it.
			this.Target((!(arg0 is LightningRequiredOverlay) ? ((LightningRequiredOverlay)RuntimeServices.Coerce(arg0, typeof(LightningRequiredOverlay))) : ((LightningRequiredOverlay)arg0)));
		}

		public static ObjectHandler Adapt(LightningRequiredOverlayConfigurer from)
		{
			return new ObjectHandler(new CompilerGenerated.LightningRequiredOverlayAdapter(from).Invoke);
		}
	}
}
