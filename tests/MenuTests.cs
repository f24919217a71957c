using Xunit;

public class MenuTests
{
    [Fact]
    public void NewGameShowsNightOneAndPlayStartsIt()
    {
        var menu = Play.Start();
        Assert.StartsWith("== Menu", menu);
        Assert.Contains("Nights: Night 1\n", menu);
        Assert.Contains("Play Label: New Game\n", menu);

        var game = Play.Do("click Play");
        Assert.StartsWith("== Game", game);
        Assert.Contains("Night Name: Night 1\n", game);
    }
}
