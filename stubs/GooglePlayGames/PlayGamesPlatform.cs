// Stand-in of Google Play Games services, not the real plug-in: its sign-in signs in the local player; it keeps
// the achievement progress, event totals and best scores reported while signed in, and prints each.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
    public class PlayGamesPlatform : ISocialPlatform {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        public readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        public readonly EventsClient Events = new EventsClient();
        bool authenticated;

        // Makes Play Games the platform that Social reports to.
        public static void Activate() => Social.Active = Instance;

        /// <summary>
        /// Sign-in here always succeeds at once with no prompt, unlike the real plug-in, which can
        /// report failure.
        /// </summary>
        public void Authenticate(Action<bool> callback) {
            authenticated = true;
            Engine.Print("Play Games: local player signed in");
            callback(true);
        }

        public bool IsAuthenticated() => authenticated;

        public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            if (authenticated) {
                this.progress[achievementID] = Math.Max(progress, this.progress.GetValueOrDefault(achievementID));
                Engine.Print("Play Games: achievement " + achievementID + " at " + this.progress[achievementID] + "%");
            }
            callback(authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback) {
            if (authenticated) {
                scores[board] = Math.Max(score, scores.GetValueOrDefault(board, long.MinValue));
                Engine.Print("Play Games: best score on " + board + " is " + scores[board]);
            }
            callback(authenticated);
        }
    }

    public class EventsClient {
        public readonly Dictionary<string, ulong> totals = new Dictionary<string, ulong>();

        public void IncrementEvent(string eventId, uint stepsToIncrement) {
            if (PlayGamesPlatform.Instance.IsAuthenticated()) {
                totals[eventId] = totals.GetValueOrDefault(eventId) + stepsToIncrement;
                Engine.Print("Play Games: event " + eventId + " at " + totals[eventId]);
            }
        }
    }
}
