/*
 * Checks two list overlays, the id generators and the delegate adapters, each test starting from
 * the scene the Scene base builds. The overlay tests present an overlay on the effect layer and
 * step one frame before reading its rows. The generator tests feed hand-made units, filters and
 * piece selections and compare what the sequences yield. The adapter tests wrap counting or
 * recording lambdas, then check that each adapter hands on its argument and throws
 * InvalidCastException when given an object of another type.
 */
using System;
using System.Collections;
using System.Linq;
using Boo.Lang;
using CompilerGenerated;
using UnityEngine;
using Xunit;

public class ListAndAdapterTests : Scene
{
    [Fact]
    public void AchievementListListsEachAchievementRow()
    {
        AchievementListOverlay list = layer.PresentOverlay<AchievementListOverlay>();
        EngineLoop.Step();

        // The frame stepped after presenting lets the overlay fill its rows; sorting the ids makes
        // the check independent of row order.
        Assert.Equal(new[] { "combo_5", "first_stack", "stage_10" }, list.achievements.Select(a => (string)a["id"]).OrderBy(id => id));
    }

    [Fact]
    public void UnitListListsEachUnitMaster()
    {
        UnitListOverlay list = layer.PresentOverlay<UnitListOverlay>();
        EngineLoop.Step();

        Assert.Equal(new[] { "athena", "hera", "hermes", "zeus" }, list.units.Select(u => u.name).OrderBy(n => n));
        // Hera's skill cost of 2 is relied on again by the cost comparer and predicate checks
        // further down.
        Assert.Equal(2, list.units.Single(u => u.name == "hera").skillCost);
    }

    [Fact]
    public void GeneratorsYieldWhatTheirRulesKeep()
    {
        Unit unit = new Unit { name = "zeus", weapons = new[] { 0, 12, -1, 7 }, helms = new[] { 5, 0, 0 } };
        // Only positive ids survive, in their original order: from 0, 12, -1, 7 the generator
        // yields 12 then 7.
        Assert.Equal(new[] { 12, 7 }, unit.PositiveWeaponIds());
        // Comparing as boxed objects through the non-generic IEnumerable makes the check hold
        // whatever element type the helm generator declares; from 5, 0, 0 only 5 remains.
        Assert.Equal(new object[] { 5 }, ((IEnumerable)unit.PositiveHelmIds()).Cast<object>());

        Unit ann = new Unit { name = "Ann" };
        GameParam.UnitNameFilter filter = new GameParam.UnitNameFilter { Units = new[] { ann, null, new Unit { name = "ann" }, ann }, Name = "Ann" };
        // The name match is case-sensitive, drops nulls and keeps duplicates: of ann, null, "ann",
        // ann only the two ann references come back.
        Assert.Equal(new[] { ann, ann }, new GameParam().NamedUnits(filter));

        CollectPieceController controller = new GameObject("CollectPieceController").AddComponent<CollectPieceController>();
        CollectPieceController.PieceSelection selection = new CollectPieceController.PieceSelection { Pieces = new[] { new Piece { zipCount = 3 }, new Piece() } };
        // A piece with no zipCount set yields 0 rather than being skipped.
        Assert.Equal(new[] { 3, 0 }, controller.ZipCounts(selection));
        // Clearing hera's slot shows that the player-unit generator skips null slots and keeps the
        // others in order.
        Player.units[1] = null;
        Assert.Equal(new[] { Player.units[0], Player.units[2] }, controller.PlayerUnits());
    }

    [Fact]
    public void GeneratorsThrowOnWhatTheyCannotConvert()
    {
        CollectPieceController controller = new GameObject("CollectPieceController").AddComponent<CollectPieceController>();
        // ToList forces the enumeration inside the lambda, so a cast that fails only while
        // iterating is still caught by Assert.Throws.
        Assert.Throws<InvalidCastException>(() => controller.ZipCounts(new CollectPieceController.PieceSelection { Pieces = new object[] { "piece" } }).ToList());
        // A Piece among the units fails the cast to Unit instead of being filtered out.
        GameParam.UnitNameFilter filter = new GameParam.UnitNameFilter { Units = new object[] { new Piece() }, Name = "Ann" };
        Assert.Throws<InvalidCastException>(() => new GameParam().NamedUnits(filter).ToList());
    }

    [Fact]
    public void AdaptersPassTheCallOn()
    {
        int calls = 0;
        // Each of the seven adapted calls below bumps calls once, so a total of 7 shows every
        // adapter invoked its target exactly once; the arguments passed (false, a cell, null)
        // never reach the parameterless action.
        VoidAction count = () => calls++;
        BoolActionAdapter.Adapt(count)(false);
        EventCallbackAdapter.Adapt(count)();
        LabeledButtonCellAdapter.Adapt(count)(new OverlayLabeledButtonCell());
        OverlayBaseActionAdapter.Adapt(count)(null);
        PuzzleOverlayBaseAdapter.Adapt(count)(null);
        Vector3ProviderAdapter.Adapt(() => { calls++; return Vector3.zero; })();
        TweenFactoryAdapter.Adapt(() => { calls++; return null; })();
        Assert.Equal(7, calls);

        Hash a = Event("a");
        // The comparer returns -1 only when its first argument is a, so -1 shows that the adapter
        // passed the two hashes through in order.
        Assert.Equal(-1, HashComparerAdapter.Adapt((x, y) => x == a ? -1 : 1)(a, Event("b")));
        Predicate<object> isA = HashPredicateAdapter.Adapt(x => x == a);
        Assert.True(isA(a));
        Assert.False(isA(Event("b")));
        Assert.Equal(1, IapProductComparerAdapter.Adapt((x, y) => 1)(new IAPProduct(), new IAPProduct()));
        Comparison<object> byCost = UnitMasterComparerAdapter.Adapt((x, y) => x.skillCost - y.skillCost);
        // byCost(hera, athena) is hera's cost minus athena's; with hera at 2, the -2 result means
        // athena's master costs 4.
        Assert.Equal(-2, byCost(new UnitMaster("hera"), new UnitMaster("athena")));
        Predicate<object> costsTwo = UnitMasterPredicateAdapter.Adapt(x => x.skillCost == 2);
        Assert.True(costsTwo(new UnitMaster("hera")));
        Assert.False(costsTwo(new UnitMaster("athena")));

        object seen = null;
        LightningStoreCell cell = new LightningStoreCell();
        // The recording adapters must hand on the very same instance, which Assert.Same checks.
        LightningStoreCellAdapter.Adapt(c => seen = c)(cell);
        Assert.Same(cell, seen);
        GooglePurchase purchase = new GooglePurchase();
        GooglePurchaseAdapter.Adapt(o => seen = o)(purchase);
        Assert.Same(purchase, seen);
        var purchases = new System.Collections.Generic.List<GooglePurchase>();
        // Only the first argument is recorded; the second is passed as null.
        GooglePurchaseListsAdapter.Adapt((p, s) => seen = p)(purchases, null);
        Assert.Same(purchases, seen);
    }

    [Fact]
    public void OverlayAdaptersHandOnTheirOverlayAndRejectOthers()
    {
        object seen = null;
        // overlays and handlers are parallel arrays: handler i is built for the type of overlay i,
        // so both lists must keep the same order.
        object[] overlays = {
            new PuzzleCongratulationsOverlay(), new PuzzleDailyRewardOverlay(), new PuzzleNewUnitOverlay(),
            new PuzzleNewWeaponOverlay(), new PuzzleRewardOverlay(), new PuzzleStoryOverlay(), new PuzzleUnitDetailOverlay(),
            new PuzzleUnitLevelupOverlay(), new StageSelectOverlay(), new UnitListOverlay(), new LightningRequiredOverlay(),
        };
        ObjectHandler[] handlers = {
            PuzzleCongratulationsOverlayAdapter.Adapt(o => seen = o),
            PuzzleDailyRewardOverlayAdapter.Adapt(o => seen = o), PuzzleNewUnitOverlayAdapter.Adapt(o => seen = o),
            PuzzleNewWeaponOverlayAdapter.Adapt(o => seen = o), PuzzleRewardOverlayAdapter.Adapt(o => seen = o),
            PuzzleStoryOverlayAdapter.Adapt(o => seen = o), PuzzleUnitDetailOverlayAdapter.Adapt(o => seen = o),
            PuzzleUnitLevelupOverlayAdapter.Adapt(o => seen = o), StageSelectOverlayAdapter.Adapt(o => seen = o),
            UnitListOverlayAdapter.Adapt(o => seen = o), LightningRequiredOverlayAdapter.Adapt(o => seen = o),
        };
        for (int i = 0; i < handlers.Length; i++)
        {
            handlers[i](overlays[i]);
            Assert.Same(overlays[i], seen);
            // (i + 1) % overlays.Length picks the next overlay and wraps the last handler around
            // to the first; with 11 entries, i = 10 gets overlays[0].
            Assert.Throws<InvalidCastException>(() => handlers[i](overlays[(i + 1) % overlays.Length]));
        }
        // The cell and hash adapters reject an argument of the wrong type in the same way.
        Assert.Throws<InvalidCastException>(() => LightningStoreCellAdapter.Adapt(c => { })(new OverlayLabeledButtonCell()));
        Assert.Throws<InvalidCastException>(() => HashPredicateAdapter.Adapt(x => true)("not a hash"));
    }
}
