// Stand-ins for Flurry analytics (FlurryAndroid) and Google Play Game Services (PlayGameServices): each prints
// one line for the event, achievement or score that the service would receive.
using System;
using System.Collections.Generic;
using System.Linq;

public static class FlurryAndroid
{
    public static void logEvent(string eventName) => Console.WriteLine("Flurry event " + eventName);
    public static void logEvent(string eventName, bool isTimed) => Console.WriteLine("Flurry event " + eventName + (isTimed ? " (timed)" : ""));

    public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
    {
        Console.WriteLine("Flurry event " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
    }

    public static void endTimedEvent(string eventName) => Console.WriteLine("Flurry end " + eventName);
}

public static class PlayGameServices
{
    public static void unlockAchievement(string achievementId, bool showsCompletionNotification) => Console.WriteLine("Achievement " + achievementId);
    public static void submitScore(string leaderboardId, long score) => Console.WriteLine("Score " + score + " to " + leaderboardId);
}
