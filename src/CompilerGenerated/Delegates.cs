/*
 * Delegate types passed between the scripts: plain callbacks, providers asked for a value,
 * handlers and configurers that receive a cell or overlay, comparisons and predicates over hashes,
 * products and unit masters, and store callbacks. They carry no behaviour; each caller decides
 * when to invoke them.
 */
namespace CompilerGenerated
{
	using Boo.Lang;
	using UnityEngine;

	// The callable types of the game's Boo scripts, named for what they carry.
	public delegate void VoidAction();
	/// <summary>
	/// Called each time a value is needed; PieceParticle calls it every frame, so the target may
	/// move.
	/// </summary>
	public delegate Vector3 Vector3Provider();
	public delegate bool BoolCheck();
	/// <summary>
	/// Takes another callback, to run it or keep it.
	/// </summary>
	public delegate void VoidActionHandler(VoidAction f);
	public delegate void StringHandler(string value);
	public delegate void ObjectHandler(object obj);
	public delegate UITweener TweenFactory();
	/// <summary>
	/// Returns an int ordering two hashes, as Comparison does.
	/// </summary>
	public delegate int HashComparison(Hash x, Hash y);
	public delegate bool HashPredicate(Hash item);
	public delegate int IapProductComparison(IAPProduct x, IAPProduct y);
	public delegate void LabeledButtonCellHandler(OverlayLabeledButtonCell cell);
	public delegate void LightningStoreCellHandler(LightningStoreCell cell);
	public delegate void OverlayBaseHandler(OverlayBase overlay);
	public delegate void PuzzleOverlayBaseHandler(PuzzleOverlayBase overlay);
	public delegate void CongratulationsOverlayConfigurer(PuzzleCongratulationsOverlay overlay);
	public delegate void DailyRewardOverlayConfigurer(PuzzleDailyRewardOverlay overlay);
	public delegate void NewUnitOverlayConfigurer(PuzzleNewUnitOverlay overlay);
	public delegate void NewWeaponOverlayConfigurer(PuzzleNewWeaponOverlay overlay);
	public delegate void RewardOverlayConfigurer(PuzzleRewardOverlay overlay);
	public delegate void StoryOverlayConfigurer(PuzzleStoryOverlay overlay);
	public delegate void LightningRequiredOverlayConfigurer(LightningRequiredOverlay overlay);
	public delegate void StageSelectOverlayConfigurer(StageSelectOverlay overlay);
	public delegate void PuzzleUnitDetailOverlayConfigurer(PuzzleUnitDetailOverlay overlay);
	public delegate void UnitLevelupOverlayConfigurer(PuzzleUnitLevelupOverlay overlay);
	public delegate void UnitListOverlayConfigurer(UnitListOverlay overlay);
	public delegate int UnitMasterComparison(UnitMaster x, UnitMaster y);
	public delegate bool UnitMasterPredicate(UnitMaster item);
	public delegate void PurchaseListsCallback(System.Collections.Generic.List<GooglePurchase> purchases, System.Collections.Generic.List<GoogleSkuInfo> skus);
	/// <summary>
	/// The products arrive in an untyped Boo list.
	/// </summary>
	public delegate void ProductsLoadedCallback(Boo.Lang.List products);
	/// <summary>
	/// Receives only the product identifier, with no success flag.
	/// </summary>
	public delegate void PurchaseCompletedCallback(string product_identifier);
}
