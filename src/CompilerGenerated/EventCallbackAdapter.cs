/*
 * Lets a no-argument VoidAction be used where an EventDelegate.Callback is expected, through an
 * adapter instance whose Invoke calls the action.
 */
namespace CompilerGenerated
{
	[System.Serializable]
	sealed class EventCallbackAdapter
	{
		protected VoidAction Target;

		public EventCallbackAdapter(VoidAction from) : base()
		{
			this.Target = from;
		}

		public void Invoke()
		{
			this.Target();
		}

		public static EventDelegate.Callback Adapt(VoidAction from)
		{
			return new EventDelegate.Callback(new CompilerGenerated.EventCallbackAdapter(from).Invoke);
		}
	}
}
