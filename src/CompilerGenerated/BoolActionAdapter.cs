/*
 * Wraps a no-argument VoidAction as an Action<bool>; the bool passed in is ignored and the action
 * is simply called.
 */
namespace CompilerGenerated
{
	[System.Serializable]
	sealed class BoolActionAdapter
	{
		protected VoidAction Target;

		public BoolActionAdapter(VoidAction from) : base()
		{
			this.Target = from;
		}

		public void Invoke(bool arg0)
		{
			this.Target();
		}

		public static System.Action<bool> Adapt(VoidAction from)
		{
			return new System.Action<bool>(new CompilerGenerated.BoolActionAdapter(from).Invoke);
		}
	}
}
