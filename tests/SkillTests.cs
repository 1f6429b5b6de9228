/*
 * Exercises the skill and lightning menus: opening them with events, tapping their buttons, and
 * checking the balance, the requests handed back to the puzzle, the store and the sprites each
 * effect spawns. Menus open and close with a short animation, so each tap is followed by a 0.3
 * second run before results are checked. Buttons reports which menu buttons exist at the moment,
 * and an empty result is how a closed menu is detected.
 */
using System.Linq;
using Boo.Lang;
using FiveRocksUnity;
using UnityEngine;
using Xunit;

public class SkillTests : Scene
{
    /// <summary>
    /// The skill tests share these two pieces, so effects applied per piece come out in pairs.
    /// </summary>
    private readonly List pieces = new List { new Piece { piecePosition = new Vector3(280, 1096) }, new Piece { piecePosition = new Vector3(320, 919) } };
    /// <summary>
    /// Set by the info callback handed to the skill menu, to show that the detail button calls it.
    /// </summary>
    private bool infoShown;

    private void OpenSkillMenu(int slot)
    {
        // The menu costs 3 lightning, and the Scene setup gives a balance of 5.
        Push(Event("SkillMenu", "unit", Player.units[slot], "slot", slot, "lightning", 3, "info", (CompilerGenerated.VoidAction)(() => infoShown = true)));
        Run(0.3f);
    }

    private string[] Buttons()
    {
        // Buttons are listed in a fixed order, keeping only the names that have at least one live
        // object.
        return new[] { "UseSkillConfirm", "OpenDetail", "OpenGodList", "UseSkillCancel", "LightningCancel", "LightningDelete" }.Where(n => Effects(n).Length > 0).ToArray();
    }

    [Fact]
    public void UsingASkillPaysNotifiesAndTracksIt()
    {
        OpenSkillMenu(0);
        Assert.Equal("3", Text(Effects("UseSkillConfirm").Single()));

        Tap(Effects("UseSkillConfirm").Single());
        Run(0.3f);
        // Paying the cost of 3 out of the balance of 5 leaves 2.
        Assert.Equal(2, Player.totalLightning);
        Assert.False(Player.units[0].canUseSkill);
        Assert.Equal(new[] { "g_skill_use" }, AudioSource.played);
        Assert.Equal(1, unitLayer.cellAt(0).invokedSkills);
        Assert.Contains("Lightning/Skill/zeus//3", FiveRocks.tracked);
        // TakeRequest returns what the menu queued for the puzzle, here the UseSkill request.
        Assert.Equal("UseSkill", PuzzleEvent.TakeRequest()["name"]);
        Assert.Empty(Buttons());
    }

    [Fact]
    public void ConfirmShowsOnlyWhenTheUnitThePuzzleAndTheMasterAllowIt()
    {
        // Hera's unit cannot use its skill, so confirm and the lightning delete button are
        // missing.
        OpenSkillMenu(1);
        Assert.Equal(new[] { "OpenDetail", "OpenGodList", "UseSkillCancel", "LightningCancel" }, Buttons());

        // Hermes may use its skill, yet its master still hides confirm.
        Player.units[1] = new Unit { name = "hermes", canUseSkill = true };
        OpenSkillMenu(1);
        Assert.Empty(Effects("UseSkillConfirm"));

        // With the puzzle controller refusing skills, even zeus gets no confirm.
        GameObject.Find("PuzzleController").GetComponent<PuzzleController>().canUseSkill = false;
        OpenSkillMenu(0);
        Assert.Empty(Effects("UseSkillConfirm"));
    }

    [Fact]
    public void ShortBalanceClosesTheMenuAndOpensTheStore()
    {
        // A balance of 2 is short of the cost of 3: the store opens and nothing is taken.
        Player.totalLightning = 2;
        OpenSkillMenu(0);
        Tap(Effects("UseSkillConfirm").Single());
        Run(0.3f);

        Assert.NotNull(Overlay<LightningStoreOverlay>());
        Assert.Equal(2, Player.totalLightning);
        Assert.Empty(Buttons());
    }

    [Fact]
    public void DetailGodListCancelAndBackdropEachCloseTheMenu()
    {
        OpenSkillMenu(0);
        Tap(Effects("OpenDetail").Single());
        Run(0.3f);
        Assert.True(infoShown);

        OpenSkillMenu(0);
        Tap(Effects("OpenGodList").Single());
        Run(0.3f);
        Assert.NotNull(Overlay<UnitListOverlay>());

        OpenSkillMenu(0);
        Tap(Effects("UseSkillCancel").Single());
        Run(0.3f);
        OpenSkillMenu(0);
        Tap(Effects("LightningCancel").Single());
        Run(0.3f);
        Assert.Empty(Buttons());
        // None of these closing paths spends lightning, so the balance stays at 5.
        Assert.Equal(5, Player.totalLightning);
    }

    [Fact]
    public void EachSkillEffectMakesItsSprites()
    {
        // One skill event applies seven effects to the two pieces, and the sprite count of each
        // effect is checked below.
        Push(Event("Skill", "unit", Player.units[1], "pieces", pieces, "position", new Vector3(300, 900), "units", new List { Player.units[0], Player.units[2] },
            "effects", new List { "affect", "change", "delete", "delete_2", "delete_3", "love_bomb", "cool_down" }));

        // Two from affect, two from the love bomb.
        Assert.Equal(4, Effects("Thunderbolt").Length);
        Assert.Equal(2, Effects("Smoke").Length);
        Assert.InRange(Effects("Peacock").Length, 6, 10);
        Assert.Equal(2, Effects("Melt").Length);
        Assert.Equal(2, Effects("Thaw").Length);
        Assert.Equal(2, Effects("Explosion").Length);
        Assert.Equal(2, Effects("LoveParticle").Length);
        // Hera's cell counts one invoked skill without marking it spent.
        Assert.Equal((1, false), (unitLayer.cellAt(1).invokedSkills, unitLayer.cellAt(1).skillSpent));
        // With two units listed, two Heal sprites appear, at x -200 and 200.
        Assert.Equal(new[] { -200f, 200f }, Effects("Heal").Select(g => g.transform.localPosition.x));
    }

    [Fact]
    public void OnlyHeraMakesPeacocks()
    {
        // The same change effect from zeus gives smoke but no peacocks.
        Push(Event("Skill", "unit", Player.units[0], "pieces", pieces, "effects", new List { "change" }));

        Assert.Equal(2, Effects("Smoke").Length);
        Assert.Empty(Effects("Peacock"));
    }

    [Fact]
    public void LightningMenuHandsTheShotToThePuzzle()
    {
        Push(Event("LightningMenu", "position", new Vector3(400, 600), "is_box", false));
        // With is_box false the button is labelled Destroy; with true it is labelled Open.
        Assert.Equal("Destroy", Text(Effects("LightningDelete").Single()));
        Tap(Effects("LightningDelete").Single());
        Run(0.3f);

        Assert.Equal("damage", PuzzleEvent.TakeRequest()["type"]);
        Assert.Contains("Lightning/LTDelete///1", FiveRocks.tracked);
        Assert.Empty(Buttons());
    }

    [Fact]
    public void LightningMenuCancelsOrOpensTheStore()
    {
        Push(Event("LightningMenu", "position", new Vector3(400, 600), "is_box", true));
        Assert.Equal("Open", Text(Effects("LightningDelete").Single()));
        Tap(Effects("UseSkillCancel").Single());
        // No run follows the first cancel, so the earlier menu's buttons may still be present;
        // Last picks the buttons of the new menu.
        Push(Event("LightningMenu", "position", new Vector3(400, 600)));
        Tap(Effects("LightningCancel").Last());
        // Both cancels queue a cancel request, and the requests are taken out in order.
        Assert.Equal(new object[] { "cancel", "cancel" }, new[] { PuzzleEvent.TakeRequest()["type"], PuzzleEvent.TakeRequest()["type"] });

        // With no lightning, the delete button cancels the shot and opens the store instead.
        Player.totalLightning = 0;
        Push(Event("LightningMenu", "position", new Vector3(400, 600)));
        Tap(Effects("LightningDelete").Last());
        Assert.Equal("cancel", PuzzleEvent.TakeRequest()["type"]);
        Assert.NotNull(Overlay<LightningStoreOverlay>());
    }

    [Fact]
    public void LightningArrowFliesFromItsSlotAndBreaksThePiece()
    {
        // A lightning value of 2 starts the arrow at (-270, -485); with 0 it starts at (-120,
        // -485).
        Push(Event("Lightning", "lightning", 2, "position", new Vector3(400, 600), "color_index", 2, "is_box", false));
        Assert.Equal(new Vector3(-270, -485), Effects("LightningArrow").Single().transform.localPosition);
        Assert.Equal(2, Effects("LightningSmoke").Length);

        // After 0.45 seconds the arrow has reached the piece, leaving 12 broken pieces and one
        // smoke; the explosion follows 0.4 seconds later, and the arrow is gone after another 0.5.
        Run(0.45f);
        Assert.Equal(new Vector3(80, 319), Effects("LightningArrow").Single().transform.localPosition);
        Assert.Equal(12, Effects("BrokenPiece").Length);
        Assert.Single(Effects("BrokenSmoke"));
        Run(0.4f);
        Assert.Single(Effects("Explosion"));
        Run(0.5f);
        Assert.Empty(Effects("LightningArrow"));
    }

    [Fact]
    public void LightningWithoutASlotStartsAtTheFixedPointAndABoxDoesNotExplode()
    {
        // A box piece gets no explosion, even after the full 1.2 seconds.
        Push(Event("Lightning", "lightning", 0, "position", new Vector3(400, 600), "color_index", 1, "is_box", true));
        Assert.Equal(new Vector3(-120, -485), Effects("LightningArrow").Single().transform.localPosition);

        Run(1.2f);
        Assert.Empty(Effects("Explosion"));
    }

    [Fact]
    public void NoLightningOpensTheStore()
    {
        Push(Event("NoLightning"));

        Assert.NotNull(Overlay<LightningStoreOverlay>());
    }
}
