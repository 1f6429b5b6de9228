/*
 * Checks leaderboard and achievement reporting, the high-score title flash, achievement banners
 * and the tutorial steps that lead the player to the up button. Each test pushes events, then
 * advances time to watch timed effects start, move and end.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScoreAndTutorialTests : Scene
{
    [Fact]
    public void HighScoreIsReportedFlashesAndReloadsTheTitleLater()
    {
        // The title component sits on the header, and its text stays unset until the flash is
        // over.
        HighScoreTitle title = header.gameObject.AddComponent<HighScoreTitle>();
        Player.highScore = 12000;
        Player.highNumber = 64;
        Push(Event("HighNumber"), Event("HighScore"));

        // Reports follow push order: high number before high score.
        Assert.Equal(new[] { "YOUR_HIGH_NUMBER_LEADERBOARD_ID score 64", "YOUR_HIGH_SCORE_LEADERBOARD_ID score 12000" }, Social.reports);
        Assert.NotNull(header.GetComponent<TweenAlpha>());
        // At 4.9 seconds the title is still null; 0.2 seconds later it has been reloaded with the
        // score and the reload flag is cleared.
        Run(4.9f);
        Assert.Null(title.title);
        Run(0.2f);
        Assert.Equal("HIGH SCORE 12000", title.title);
        Assert.False(HighScoreTitle.needsReload);
    }

    [Fact]
    public void RefusedScoresAreRetriedAndNothingIsSentSignedOut()
    {
        // A refused report is kept and sent again after about two seconds, giving exactly one
        // report.
        Social.refusing = true;
        Push(Event("HighScore"));
        Social.refusing = false;
        Run(2.1f);
        Assert.Single(Social.reports);

        // While signed out, none of these three events adds a report, achievement progress
        // included.
        Social.localUser = new LocalUser();
        Push(Event("HighNumber"), Event("HighScore"), Event("Achievement", "id", "first_stack", "lightning", 1));
        Assert.Single(Social.reports);
    }

    [Fact]
    public void FlashUpButtonBlinksIt()
    {
        Push(Event("FlashUpButton"));

        Assert.NotNull(bottomUp.GetComponent<TweenAlpha>());
    }

    [Fact]
    public void AchievementBannersStackAndMakeRoomWhenGone()
    {
        Push(Event("Achievement", "id", "first_stack", "lightning", 1), Event("Achievement", "id", "combo_5", "lightning", 2));

        Transform[] banners = GameObject.Find("PuzzleOverlayLayer").transform.Cast<Transform>().ToArray();
        // The second banner sits 90 below the first (392, then 302) and starts 0.1 later; each
        // label shows that award's lightning.
        Assert.Equal(new[] { 392f, 302f }, banners.Select(b => b.localPosition.y));
        Assert.Equal(new[] { 0f, 0.1f }, banners.Select(b => b.Find("Banner").gameObject.GetComponent<AchievementBanner>().delay));
        Assert.Equal(new[] { "+1", "+2" }, banners.Select(b => Text(b.Find("Banner").gameObject)));
        Assert.Equal(new[] { "first_stack progress 100", "combo_5 progress 100" }, Social.reports);
        // Once both banners are gone after 3.5 seconds, the next one takes the top slot at 392
        // again.
        Run(3.5f);
        Assert.Empty(GameObject.Find("PuzzleOverlayLayer").transform);
        Push(Event("Achievement", "id", "stage_10", "lightning", 3));
        Assert.Equal(392f, GameObject.Find("PuzzleOverlayLayer").transform.Cast<Transform>().Single().localPosition.y);
    }

    [Fact]
    public void TutorialLevelsWalkThroughTheUpButton()
    {
        // Level 1 hides the up button; level 2 shows a press finger and a balloon; level 3 brings
        // the button back with a tap finger aimed at it.
        Push(Event("Tutorial", "level", 1));
        Assert.False(bottomUp.activeSelf);

        Push(Event("Tutorial", "level", 2));
        Assert.True(Effects("AttentionFinger").Single().GetComponent<AttentionFinger>().isPress);
        Assert.Equal("Press a connected tile 1 sec to STACK.", Text(Effects("Balloon").Single()));

        Push(Event("Tutorial", "level", 3));
        Assert.True(bottomUp.activeSelf);
        Assert.Equal(new Vector3(98, -316), Effects("AttentionFinger").Last().transform.localPosition);
        Assert.False(Effects("AttentionFinger").Last().GetComponent<AttentionFinger>().isPress);
        Assert.Equal("Tap an UP to make connection.", Text(Effects("Balloon").Last()));

        Push(Event("Tutorial", "level", 4));
        // At level 4 a tap turns off the button's touch; level 5 turns it back on after 0.3
        // seconds and removes every finger and balloon.
        Tap(bottomUp);
        Assert.False(bottomUp.GetComponent<MenuButton>().touchEnabled);

        Push(Event("Tutorial", "level", 5));
        Run(0.3f);
        Assert.True(bottomUp.GetComponent<MenuButton>().touchEnabled);
        Assert.Empty(Effects("AttentionFinger"));
        Assert.Empty(Effects("Balloon"));
    }

    [Fact]
    public void ThreeMatchHintShowsOneBalloonAtATime()
    {
        // The second hint replaces the first, so only one balloon remains; it sits 21 below the
        // given y, at (100, 479).
        Push(Event("TutorialThreeMatch", "position", new Vector3(600, 500)), Event("TutorialThreeMatch", "position", new Vector3(100, 500)));

        GameObject balloon = Effects("Balloon").Single();
        Assert.Equal(new Vector3(100, 479), balloon.transform.localPosition);
        Assert.Equal(180, balloon.transform.Find("Arrow").localPosition.x);
        Run(1.2f);
        Assert.Empty(Effects("Balloon"));
    }

    [Fact]
    public void UseTapAndUseStackHintsEndInTheirStories()
    {
        // Each hint shows its balloon, then after 1.2 seconds opens a story with its own image.
        Push(Event("TutorialUseTap", "position", new Vector3(300, 500)));
        Assert.Equal("Hey, Wait!", Text(Effects("Balloon").Single()));
        Run(1.2f);
        Assert.Equal(new object[] { "tutorial_collect" }, Overlay<PuzzleStoryOverlay>().images.ToArray());
        Overlay<PuzzleStoryOverlay>().Close();

        Push(Event("TutorialUseStack", "position", new Vector3(300, 500)));
        Run(1.2f);
        Assert.Equal(new object[] { "tutorial_stage5" }, Overlay<PuzzleStoryOverlay>().images.ToArray());
    }
}
