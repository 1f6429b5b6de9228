/*
 * Makes a LabeledButtonCellHandler out of a no-argument VoidAction; the OverlayLabeledButtonCell
 * the handler receives is dropped, and only the action runs.
 */
namespace CompilerGenerated
{
	[System.Serializable]
	sealed class LabeledButtonCellAdapter
	{
		protected VoidAction Target;

		public LabeledButtonCellAdapter(VoidAction from) : base()
		{
			this.Target = from;
		}

		public void Invoke(OverlayLabeledButtonCell arg0)
		{
			this.Target();
		}

		public static CompilerGenerated.LabeledButtonCellHandler Adapt(VoidAction from)
		{
			return new CompilerGenerated.LabeledButtonCellHandler(new CompilerGenerated.LabeledButtonCellAdapter(from).Invoke);
		}
	}
}
