/*
 * Checks the share buttons and the sample Facebook menus by the text they log. It also checks that
 * Scene.Main replays commands typed on standard input, reading them from a StringReader in place
 * of the console.
 */
using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using Facebook.Unity.Example;
using Xunit;

public class ShareTests : Launch
{
    [Fact]
    public void ShareButtonsShareTheStoreLink()
    {
        Run("click share", "gui Share");
        // Both the menu share button and the GUI share button log one store share link, so the log
        // holds two.
        Assert.Equal(2, log.ToString().Split("Share: ShareLink https://play.google.com/store/apps/details?id=").Length - 1);
        Assert.True(FB.IsInitialized);
    }

    [Theory]
    [InlineData("Refresh Access Token", typeof(AccessTokenMenu), "Success: RefreshCurrentAccessToken", "RefreshCurrentAccessToken")]
    [InlineData("Log FB App Event", typeof(AppEvents), "Logged FB.AppEvent", "facebook.com/analytics/0")]
    [InlineData("Get App Link", typeof(AppLinks), "Success: GetAppLink", "GetAppLink")]
    [InlineData("Fetch Deferred App Link", typeof(AppLinks), "Success: FetchDeferredAppLinkData", "FetchDeferredAppLinkData")]
    public void FacebookMenusReportWhatTheyAsked(string button, Type menu, string status, string logged)
    {
        // Each row presses one sample button. The menu of the given type on the Debug object must
        // report the status, and the log must hold the request.
        Run("gui " + button);
        Assert.Equal(status, S.Objects["Debug"].GetComponents<MenuBase>().First(m => m.GetType() == menu).Status);
        Assert.Contains(logged, log.ToString());
    }

    [Fact]
    public void TheStartPlaysTypedInput()
    {
        Console.SetIn(new StringReader("click start\nclick skip\nframes 5\nshow\n"));
        Scene.Main();
        // Five frames after skip show 0.10 seconds with the full rewind budget and no coins.
        Assert.Contains("time 0.10 GoOn, rewind 100 %, coins 0", log.ToString());
    }
}
