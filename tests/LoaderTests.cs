using FenveFen;
using UnityEngine.SceneManagement;
using Xunit;

public class LoaderTests : PlayTest
{
    [Fact]
    public void Boot_reaches_the_menu_by_way_of_the_splash()
    {
        string shown = ToMenu();
        Assert.InRange(shown.IndexOf("[scene] OBTAVEL_Splash loaded"), 0, shown.IndexOf("[scene] MainMenu loaded"));
        Assert.Contains("[analytics] event StartApplication", shown);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.False(SceneLoader.Instance.IsLoadingLevel());
    }
}
