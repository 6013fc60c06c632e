/*
 * Reports achievement progress: every call is logged, but only calls made while
 * MainUI.isAuthenticated is set reach Social.ReportProgress, whose asynchronous callback logs
 * whether the report succeeded.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public static class Achievements {
    public static void Unlock(string achievementId, string log = null, float percentage = 100) {
        // The default percentage of 100 is logged as an unlock, while 50 is logged as an
        // increment; both values reach ReportProgress unchanged.
        if (percentage >= 100)
            Debug.Log("<color=teal>Unlocked achievement: " + log + " (" + achievementId + ")</color>");
        else
            Debug.Log("<color=teal>Incrementing achievement: " + log + " (" + achievementId + ") with " + percentage + "</color>");

        if (MainUI.isAuthenticated) {
            if (PlayGamesPlatform.Instance.IsAuthenticated())
                MainUI.isAuthenticated = true;

            Social.ReportProgress(achievementId, percentage, (bool success) => {
                if (success) {
                    Debug.Log("Unlocked achievement: " + achievementId);
                } else {
                    Debug.Log("Failed to unlock achievement: " + achievementId);
                }
            });
        }
    }
}
