// Stand-in for the Prime31 Facebook plugin (a service, not the plugin): no network; a login opens a
// session at once, and the share dialog prints the shared fields and succeeds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
    public class P31Error { }

    public static class FacebookAndroid
    {
        static bool sessionOpen;

        // Starts the plugin afresh for this run of the app: no session and no listeners yet.
        public static void init(bool printDebug)
        {
            sessionOpen = false;
            FacebookManager.Clear();
        }

        public static bool isSessionValid() { return sessionOpen; }

        public static void loginWithReadPermissions(string[] permissions)
        {
            Console.WriteLine("facebook login: " + string.Join(", ", permissions));
            sessionOpen = true;
            FacebookManager.OnSessionOpened();
        }

        public static void showFacebookShareDialog(Dictionary<string, object> parameters)
        {
            Console.WriteLine("facebook share: " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
            FacebookManager.OnShareSucceeded(string.Empty);
        }
    }

    public static class FacebookManager
    {
        public static event Action<P31Error> loginFailedEvent;
        public static event Action sessionOpenedEvent;
        public static event Action<string> shareDialogSucceededEvent;
        public static event Action<P31Error> shareDialogFailedEvent;

        internal static void Clear()
        {
            loginFailedEvent = shareDialogFailedEvent = null;
            sessionOpenedEvent = null;
            shareDialogSucceededEvent = null;
        }

        internal static void OnSessionOpened() { sessionOpenedEvent?.Invoke(); }

        internal static void OnShareSucceeded(string postId) { shareDialogSucceededEvent?.Invoke(postId); }
    }
}
