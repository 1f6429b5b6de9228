/*
 * Drives the overlay flow by pushing puzzle events and advancing time, then checks which overlay
 * is open, what it shows and what was reported to the leaderboards and the tracker. Events pushed
 * together play in turn. A later event waits while an earlier overlay is open and runs once that
 * overlay is closed and a frame is stepped. The shared monster gives every kill a known
 * leaderboard id and turn count.
 */
using System.Linq;
using Boo.Lang;
using FiveRocksUnity;
using UnityEngine;
using Xunit;

public class OverlayTests : Scene
{
    /// <summary>
    /// Shared by the kill tests; its leaderBoardId is the board that the kill score is reported
    /// under.
    /// </summary>
    private readonly Monster monster = new Monster { name = "cyclops", leaderBoardId = "CYCLOPS", totalTurn = 11 };

    [Fact]
    public void MonsterDeadPlaysTheStageClearThenItsRewardThenTheReview()
    {
        // The review request is queued in the same frame as the kill and has to wait behind the
        // congratulations and new-unit overlays.
        Push(Event("MonsterDead", "monster", monster, "stage", 3, "result", Event(null, "item", "unit", "name", "hera")), Event("RequestReview"));

        Assert.True(Player.isPausing);
        // The number of pieces varies between runs, so only a range is checked.
        Assert.InRange(Effects("BrokenMonsterPiece").Length, 80, 119);
        Assert.Contains("PlayLog/stage clear///0", FiveRocks.tracked);
        // Because the Scene setup signs the user in, the kill score reaches the monster's own
        // board in the same frame.
        Assert.Equal(new[] { "CYCLOPS score 12" }, Social.reports);
        // Congratulations opens only after about a second has run; after each close, a short run
        // is needed before the next overlay appears.
        Run(1.1f);
        PuzzleCongratulationsOverlay congratulations = Overlay<PuzzleCongratulationsOverlay>();
        Assert.Equal(3, congratulations.stageNumber);
        Assert.Same(monster, congratulations.monster);
        congratulations.Close();
        Run(0.1f);
        PuzzleNewUnitOverlay unit = Overlay<PuzzleNewUnitOverlay>();
        Assert.Equal("hera", unit.master.name);
        unit.Close();
        Run(0.1f);
        // ExpAdded is pushed while the review overlay is open, so its score display is held until
        // that overlay closes and a frame runs.
        Push(Event("ExpAdded", "exp", 10, "position", Vector3.zero));
        Assert.Empty(Effects("ScoreDisplay"));
        Overlay<ReviewOverlay>().Close();
        EngineLoop.Step();
        Assert.Single(Effects("ScoreDisplay"));
    }

    [Fact]
    public void ADamagedMonsterBreaksApartOnlyAfterTheHit()
    {
        // The hit comes first; the breaking pieces appear only after roughly two seconds.
        Push(Event("MonsterDamage", "damage", 10, "position", Vector3.zero, "hp", 0, "has_heal", false), Event("MonsterDead", "monster", monster, "stage", 3));
        Assert.Empty(Effects("BrokenMonsterPiece"));

        Run(1.9f);
        Assert.NotEmpty(Effects("BrokenMonsterPiece"));
    }

    [Fact]
    public void ScoreIsNotReportedWhenSignedOut()
    {
        // A fresh LocalUser that never authenticates counts as signed out, unlike the one the
        // Scene setup authenticates.
        Social.localUser = new LocalUser();
        Push(Event("MonsterDead", "monster", monster, "stage", 3));

        Assert.Empty(Social.reports);
    }

    [Fact]
    public void WeaponRewardShowsItsNameAndGrade()
    {
        Push(Event("MonsterDead", "monster", monster, "stage", 3, "result", Event(null, "item", "weapon", "unit", "zeus", "name", "Bolt", "grade", 2)));
        Run(1.1f);
        Overlay<PuzzleCongratulationsOverlay>().Close();
        Run(0.1f);

        PuzzleNewWeaponOverlay weapon = Overlay<PuzzleNewWeaponOverlay>();
        Assert.Equal(("Bolt", 2, "zeus"), (weapon.weaponName, weapon.weaponGrade, weapon.master.name));
        Assert.Equal(new Vector3(0, -50), weapon.firstPosition);
    }

    [Fact]
    public void MonsterNewShowsTheMonsterAndRetriesTheStageReportWhileRefused()
    {
        // Nothing is recorded while reports are refused; once the flag is cleared, a run of just
        // over two seconds lets the retry get through.
        Social.refusing = true;
        Push(Event("MonsterNew", "monster", monster, "hp", 900));

        Assert.Same(monster, header.monster);
        Assert.Equal(900, header.hp);
        Assert.Empty(Social.reports);
        Social.refusing = false;
        Run(2.1f);
        // The stage report carries Player.stage, which the Scene setup sets to 3.
        Assert.Equal(new[] { "YOUR_STAGE_LEADERBOARD_ID score 3" }, Social.reports);
    }

    [Fact]
    public void BoxOpenedGivesAUnitAHelmOrAWeapon()
    {
        Vector3 p = new Vector3(280, 1096);
        Push(Event("BoxOpened", "position", p, "result", Event(null, "item", "unit", "name", "athena")));
        // A box opened at p = (280, 1096) gives the new-unit overlay a starting position of (-40,
        // -177).
        Assert.Equal(new Vector3(-40, -177), Overlay<PuzzleNewUnitOverlay>().firstPosition);

        Push(Event("BoxOpened", "position", p, "result", Event(null, "item", "helm", "name", "Iron Helm")));
        // A helm opens no overlay, only a score display that reads the count and the name.
        Assert.Equal("1 Iron Helm", Text(Effects("ScoreDisplay").Single()));

        Push(Event("BoxOpened", "position", p, "result", Event(null, "item", "weapon", "unit", "hera", "name", "Fan", "grade", 1)));
        Assert.Equal("Fan", Overlay<PuzzleNewWeaponOverlay>().weaponName);
    }

    [Fact]
    public void PictureStoryHoldsLaterEventsUntilItIsClosed()
    {
        // Story mode is switched off when the story closes.
        Player.isStoryMode = true;
        List images = new List { "story_1", "story_2" };
        // The ExpAdded event waits behind the story overlay.
        Push(Event("PictureStory", "images", images), Event("ExpAdded", "exp", 10, "position", Vector3.zero));

        PuzzleStoryOverlay story = Overlay<PuzzleStoryOverlay>();
        Assert.Equal("HOW TO PLAY", story.storyName);
        Assert.Same(images, story.images);
        Assert.Empty(Effects("ScoreDisplay"));
        story.Close();
        EngineLoop.Step();
        Assert.False(Player.isStoryMode);
        Assert.Single(Effects("ScoreDisplay"));
    }

    [Fact]
    public void CutinAndTutorialBombAreStoriesToo()
    {
        // A cutin uses the same story overlay with its own title; the tutorial bomb has no title
        // and one fixed image.
        Push(Event("PictureCutin", "images", new List()));
        Assert.Equal("CAUTION!", Overlay<PuzzleStoryOverlay>().storyName);
        Overlay<PuzzleStoryOverlay>().Close();

        Push(Event("TutorialBomb"));
        PuzzleStoryOverlay story = Overlay<PuzzleStoryOverlay>();
        Assert.Null(story.storyName);
        Assert.Equal(new object[] { "tutorial_bomb" }, story.images.ToArray());
    }

    [Fact]
    public void DailyRewardAsksForOlymWhenClosed()
    {
        // A reward that carries a date is the daily one: it shows the old value and the amount,
        // and closing it opens the Olym overlay.
        Push(Event("Reward", "date", "2026-12-14", "old_value", 4, "lightning", 3));

        PuzzleDailyRewardOverlay daily = Overlay<PuzzleDailyRewardOverlay>();
        Assert.Equal((4, 3), (daily.oldValue, daily.amount));
        daily.Close();
        EngineLoop.Step();
        Assert.NotNull(Overlay<OlymOverlay>());
    }

    [Fact]
    public void OtherRewardsShowTheRewardOverlay()
    {
        // Without a date the plain reward overlay opens with no title; AdReward uses the same
        // overlay, while TapReward sets a title and a message.
        Push(Event("Reward", "lightning", 2));
        Assert.Equal((null, 2), (Overlay<PuzzleRewardOverlay>().titleName, Overlay<PuzzleRewardOverlay>().amount));
        Overlay<PuzzleRewardOverlay>().Close();

        Push(Event("AdReward", "lightning", 1));
        Assert.Equal(1, Overlay<PuzzleRewardOverlay>().amount);
        Overlay<PuzzleRewardOverlay>().Close();

        Push(Event("TapReward", "lightning", 5));
        Assert.Equal("FREE LIGHTNINGS", Overlay<PuzzleRewardOverlay>().titleName);
        Assert.Equal("Just you earned free lightnings!", Overlay<PuzzleRewardOverlay>().messageString);
    }

    [Fact]
    public void OlymOverlayHoldsEventsUntilItIsClosed()
    {
        // NoLightning would open the store, but it is held until the Olym overlay opened by the
        // first event is closed.
        Push(Event("RequestDownloadOlym"), Event("NoLightning"));

        Assert.Null(Overlay<LightningStoreOverlay>());
        Overlay<OlymOverlay>().Close();
        EngineLoop.Step();
        Assert.NotNull(Overlay<LightningStoreOverlay>());
    }
}
