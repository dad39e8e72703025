using Xunit;

public class SmokeTests
{
    [Fact]
    public void TitleShowsVersionAndTapLoadsLobby()
    {
        Play.Scene(GameConst.SCENE00);
        Assert.Equal("v 1.0.0", Host.Text("versionText"));
        Play.Tap("Buttons._Loading1 01");
        Assert.Equal(GameConst.SCENE01, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
