/*
 * Lets a LightningStoreCellHandler be used as a LabeledButtonCellHandler.
 */
namespace CompilerGenerated
{
	[System.Serializable]
	sealed class LightningStoreCellAdapter
	{
		protected LightningStoreCellHandler Target;

		public LightningStoreCellAdapter(LightningStoreCellHandler from) : base()
		{
			this.Target = from;
		}

		public void Invoke(OverlayLabeledButtonCell arg0)
		{
			// This is a plain cast, not a coercion: a cell of another type throws
			// InvalidCastException, while null is passed on as null.
			this.Target((LightningStoreCell)arg0);
		}

		public static CompilerGenerated.LabeledButtonCellHandler Adapt(LightningStoreCellHandler from)
		{
			return new CompilerGenerated.LabeledButtonCellHandler(new CompilerGenerated.LightningStoreCellAdapter(from).Invoke);
		}
	}
}
