using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuPlaysMusicAndModeButtonGoesToGarage()
    {
        string output = Play.Run("MainMenu", "click timed", "wait 0.1");
        Assert.Contains("audio play menu (loop)", output);
        Assert.Contains("scene Garage", output);
        Assert.True((bool)BufferManager.GetVar(BufferManager.Vars.timer));
    }
}
