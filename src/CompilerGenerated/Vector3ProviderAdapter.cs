/*
 * Wraps a Vector3Provider as a VoidAction, so calling the action calls the provider and discards
 * whatever it returns.
 */
namespace CompilerGenerated
{
	[System.Serializable]
	sealed class Vector3ProviderAdapter
	{
		protected Vector3Provider Target;

		public Vector3ProviderAdapter(Vector3Provider from) : base()
		{
			this.Target = from;
		}

		public void Invoke()
		{
			this.Target();
		}

		public static VoidAction Adapt(Vector3Provider from)
		{
			return new VoidAction(new CompilerGenerated.Vector3ProviderAdapter(from).Invoke);
		}
	}
}
