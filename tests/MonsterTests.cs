/*
 * Checks the monster's walk and attack. Here one X press moves it from Hall to Corridor, and two
 * more bring it into Player Room.
 */
using Xunit;

public class MonsterTests
{
    [Fact]
    public void MonsterWalksIntoTheRoomAndCatchesThePlayerWithoutTheMask()
    {
        Assert.Contains("Monster at Hall\n", Play.Night());
        Assert.Contains("Monster at Corridor\n", Play.Do("key X"));
        Assert.Contains("Monster at Player Room\n", Play.Do("key X", "key X"));
        // Once it is in the room, a player without the mask is caught between 4.9 and 5.1 seconds
        // later.
        Assert.StartsWith("== Game", Play.Do("wait 4.9"));

        Assert.StartsWith("== Lose", Play.Do("wait 0.2"));
        Assert.Equal((0, "Put the mask on when it comes in."), (Globals.loseId, Globals.loseHint));
    }

    [Fact]
    public void WithTheMaskOnTheMonsterLeavesTheRoomHarmlessly()
    {
        Play.Night();
        Assert.Contains("Monster at Player Room\n", Play.Do("click Mask", "key X", "key X", "key X"));
        var later = Play.Do("wait 8.1");
        Assert.StartsWith("== Game", later);
        // With the mask on, it leaves within 8.1 s and is back at Hall.
        Assert.Contains("Monster at Hall\n", later);
    }

    [Fact]
    public void MonstersMoveOnTheirTimerTimesTheNightsSpeed()
    {
        Play.Night(night => night.monster_SpeedMultip = 10f);
        // A speed multiplier of 10 moves it off Hall within 1.7 s without any key.
        Assert.DoesNotContain("Monster at Hall\n", Play.Do("wait 1.7"));
    }

    [Fact]
    public void HardMonsterIsGoneWhenTheNightDisablesIt()
    {
        Play.Start(Play.Save(1, true));
        var game = Play.Do("click Challenges", "click Play Calm");
        Assert.Contains("Monster at Hall\n", game);
        Assert.DoesNotContain("Hard Monster", game);
    }
}
