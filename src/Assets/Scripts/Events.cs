/*
 * Holds the event ID strings that gameplay code passes to Increment. Increment logs every call and
 * forwards it to the Play Games events client only while MainUI.isAuthenticated is set.
 */
using GooglePlayGames;
using UnityEngine;

public static class Events {
    public static string clearedLevels = "CgkIvvXpy9MQEAIQMQ";
    public static string killedBandits = "CgkIvvXpy9MQEAIQMA";
    public static string killedBanditsRevolver = "CgkIvvXpy9MQEAIQNA";
    public static string killedBanditsShotgun = "CgkIvvXpy9MQEAIQNQ";
    public static string killedBanditsMeelee = "CgkIvvXpy9MQEAIQNg";
    public static string dugNuggets = "CgkIvvXpy9MQEAIQNw";
    public static string explodedBarrels = "CgkIvvXpy9MQEAIQOA";
    public static string destroyedBoxes = "CgkIvvXpy9MQEAIQOQ";
    public static string wonDuels = "CgkIvvXpy9MQEAIQOg";
    public static string wantedPosters = "CgkIvvXpy9MQEAIQOw";
    public static string destroyedCactus = "CgkIvvXpy9MQEAIQPA";
    public static string killedChicken = "CgkIvvXpy9MQEAIQPQ";
    public static string killedChickenMeelee = "CgkIvvXpy9MQEAIQPw";
    public static string killedRats = "CgkIvvXpy9MQEAIQPg";
    public static string currencySource = "CgkIvvXpy9MQEAIQQw";
    public static string currencySink = "CgkIvvXpy9MQEAIQRA";

    /// <summary>
    /// The amount is unsigned, so an event can only be counted upward. An amount of zero is still
    /// logged and forwarded like any other.
    /// </summary>
    public static void Increment(string eventId, uint amount) {
        Debug.Log("<color=teal>Incrementing event: " + eventId + " with this amount " + amount + "</color>");

        // Calls made while unauthenticated are only logged, and nothing here keeps them to send
        // later.
        if (MainUI.isAuthenticated)
            PlayGamesPlatform.Instance.Events.IncrementEvent(eventId, amount);
    }
}
