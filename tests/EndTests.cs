/*
 * Drives nights to their end through Play and checks what follows: a delayed hint and a return to
 * the menu after a loss, the story ending after night 5, and medals for challenge wins.
 */
using Xunit;

public class EndTests
{
    [Fact]
    public void LoseScreamsShowsTheHintLaterAndReturnsToTheMenu()
    {
        // A gas increase of 100 makes one second in the mask enough to lose, with loseId 2.
        Play.Night(night => night.maskGasIncrease = 100f);
        var lose = Play.Do("click Mask", "wait 1");
        Assert.StartsWith("== Lose", lose);
        Assert.Contains("sounds: screamer_mask\n", lose);
        Assert.DoesNotContain("Hint", lose);
        Assert.Equal(2, Globals.loseId);

        // Counted from the loss, the hint shows by 3.1 s and the menu by 7.1 s.
        Assert.Contains("Hint: Breathing in a mask for a long time is harmful.\n", Play.Do("wait 3.1"));
        Assert.StartsWith("== Menu", Play.Do("wait 4"));
    }

    [Fact]
    public void WinningNightFiveCompletesTheStoryAndOpensChallenges()
    {
        Play.Start(Play.Save(5));
        Host.storyNights[4].gameTimeSpeedMultip = 100f;
        Assert.StartsWith("== Win", Play.Do("click Play", "wait 3.1"));
        // Winning the last story night resets currentNight to 1 and gives no medal, and the menu
        // then offers Challenges.
        Assert.Equal(1, Globals.currentNight);
        Assert.True(Globals.storyCompleted);
        Assert.Empty(Globals.medals);

        var menu = Play.Do("wait 7");
        Assert.StartsWith("== Menu", menu);
        Assert.Contains("buttons: Play, Challenges, Exit\n", menu);
    }

    [Fact]
    public void ChallengeMedalIsEarnedOnceUnlessItStacks()
    {
        Play.Start(Play.Save(3, true));
        var blackout = Host.challengeNights[0];
        blackout.gameTimeSpeedMultip = 100f;
        Assert.StartsWith("== Win", Play.Do("click Challenges", "click Play Blackout", "wait 3.1"));
        Assert.Equal(new[] { "Medals/blackout" }, Globals.medals);
        Assert.Equal(3, Globals.currentNight);

        Play.Do("wait 7", "click Challenges", "click Play Blackout", "wait 3.1");
        // A repeat win adds no second copy until medalStucking is set.
        Assert.Single(Globals.medals);
        blackout.medalStucking = true;
        Play.Do("wait 7", "click Challenges", "click Play Blackout", "wait 3.1");
        Assert.Equal(2, Globals.medals.Count);
    }
}
