using Xunit;

public class SmokeTests
{
    [Fact]
    public void MenuThenLevel()
    {
        var game = new Game().PastLanguage().Play(0);
        Assert.NotNull(Game.Find<PlayerController>());
    }
}
