// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in and sharing service that cannot run
// here: only the calls the scripts make. An invite is logged; nothing is sent.
using UnityEngine;

namespace Facebook.Unity
{
    public static class AppEventName
    {
        public const string UnlockedAchievement = "fb_mobile_achievement_unlocked";
        public const string SpentCredits = "fb_mobile_spent_credits";
    }

    public static class FB
    {
        // The app's id, set in the SDK's settings in the real game.
        public static string AppId = "0";

        public static class Mobile
        {
            public static void AppInvite(System.Uri appLinkUrl)
            {
                Debug.Log("FB.Mobile.AppInvite " + appLinkUrl);
            }
        }
    }
}
