/*
 * Example menu whose button logs an AchievementUnlocked app event with a description parameter
 * through the Facebook SDK. It also updates the status text and writes a log line naming the app
 * ID, where analytics results can be checked.
 */
namespace Facebook.Unity.Example
{
    using System.Collections.Generic;

    class AppEvents : MenuBase
    {
        protected override void GetGui()
        {
            if (Button("Log FB App Event"))
            {
                this.Status = "Logged FB.AppEvent";
           
                FB.LogAppEvent(
                AppEventName.AchievementUnlocked,
                null,
                new Dictionary<string, object>()
                    {
                        { AppEventParameterName.Description, "Clicked 'Log AppEvent' button" }
                    });
            
                LogView.AddLog("You may see results showing up at https://www.facebook.com/analytics/" + FB.AppId);
            }
        }
    }
}
