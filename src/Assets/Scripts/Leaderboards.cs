/*
 * Holds two leaderboard IDs and submits scores through Social.ReportScore only while
 * MainUI.isAuthenticated is set. The log line before that check is written on every call, so a
 * logged submission does not mean one was sent.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public static class Leaderboards {
    public static string levels = "CgkIvvXpy9MQEAIQWA";
    public static string bandits = "CgkIvvXpy9MQEAIQWQ";

    /// <summary>
    /// With the default arguments, an empty ID and a score of 0 are reported.
    /// </summary>
    public static void SubmitScore(string leaderboardId = "", long score = 0, string scoreTag = null) {
        Debug.Log("<color=teal>Score submitted to leaderboard: " + leaderboardId + "</color>");

        if (MainUI.isAuthenticated) {
            if (PlayGamesPlatform.Instance.IsAuthenticated())
                MainUI.isAuthenticated = true;

            Social.ReportScore(score, leaderboardId,
                (bool success) => {
                    if (success) {
                        Debug.Log("Posting score: " + score + " to leaderboard: " + leaderboardId);
                    } else {
                        Debug.Log("Failed to post score: " + score + " to leaderboard: " + leaderboardId);
                    }
                }
            );
        }
    }
}
