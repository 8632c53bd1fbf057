/*
 * Example menu that fetches the app link and, on mobile only, also offers the deferred app link,
 * reporting both through HandleResult.
 */
namespace Facebook.Unity.Example
{
    class AppLinks : MenuBase
    {
        protected override void GetGui()
        {
            if (MenuBase.Button("Get App Link"))
            {
                FB.GetAppLink(this.HandleResult);
            }

            if (Constants.IsMobile && MenuBase.Button("Fetch Deferred App Link"))
            {
                FB.Mobile.FetchDeferredAppLinkData(this.HandleResult);
            }
        }
    }
}
