/*
 * Reports Google Play Games achievements and keeps a PlayerPrefs key of "UA_" plus the identifier
 * for each one already sent, so repeats are skipped without a network call. Mid-game achievements
 * go through QueueUnlockAchievement into a locked dictionary. ReportQueuedAchievements later sends
 * and empties that dictionary, but only once the player is authenticated. Score, secret-character
 * and games-played achievements skip the queue and are sent straight through UnlockAchievement.
 * The static bool flags last only for the current run, while the PlayerPrefs keys persist between
 * runs.
 */
using System;
using System.Collections.Generic;

using GooglePlayGames;
using Prime31;

using UnityEngine;

public class AchievementManager
{
    /// <summary>
    /// Handed to Authenticate when ShowAchievements finds the player signed out, so it receives the
    /// sign-in result.
    /// </summary>
    public static Action<bool> onPlayerAuthenticated;

    /// <summary>
    /// Guards achievementReportQueue, which both QueueUnlockAchievement and
    /// ReportQueuedAchievements read and modify.
    /// </summary>
    private static object reportingQueueLock = new object();

    /// <summary>
    /// Static, so it resets on each launch and only stops repeat queuing within one run; the
    /// PlayerPrefs key is what persists.
    /// </summary>
    private static bool secretRoomUnlockedReportedFlag = false;

    /// <summary>
    /// Per-run markers set by the matching Queue methods so callers can test the Has methods first.
    /// They are not cleared when the queue is flushed.
    /// </summary>
    private static bool queuedClearedSharkAchievementFlag = false;
    private static bool queuedClearedShark5TimesAchievementFlag = false;
    private static bool queuedClearedCatAchievementFlag = false;

    private static bool queuedDodgedBulletAchievementFlag = false;

    /// <summary>
    /// Keyed by identifier, so each achievement is pending at most once. The value is the
    /// showNotification argument from the first queue call.
    /// </summary>
    private static IDictionary<string, bool> achievementReportQueue = new Dictionary<string, bool>();

    #region Achievement Display

    public static void ShowAchievements()
    {
        // Checked first so an offline player gets an alert instead of a sign-in attempt.
        if (!Helpers.HasInternetConnection())
        {
            EtceteraAndroid.showAlert("No Internet",
                                      "You must be connected to the internet to access achievements.",
                                      "Done");
            return;
        }

        // When signed out, this call starts sign-in instead of showing the UI; the UI opens only
        // on a call made while already authenticated.
        if (!PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesPlatform.Instance.Authenticate(onPlayerAuthenticated);
        }
        else
        {
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
    }

    #endregion

    #region Reporting

    /// <summary>
    /// Stored in PlayerPrefs so it survives restarts; it reads 0 until first set.
    /// </summary>
    public static int clearedSharkCounter
    {
        get
        {
            return PlayerPrefs.GetInt("UA_clearedSharkCounter", 0);
        }

        set
        {
            PlayerPrefs.SetInt("UA_clearedSharkCounter", value);
        }
    }

    #region Achievement Queueing

    public static void ReportQueuedAchievements()
    {
        // Returning early keeps the queue intact, so its entries wait for a later call after
        // sign-in.
        if (PlayerNotAuthenticated())
            return;

        lock (reportingQueueLock)
        {
            foreach (KeyValuePair<string, bool> achievementReportPair in achievementReportQueue)
            {
                // UnlockAchievement still skips identifiers flagged since they were queued, for
                // example one unlocked directly in the meantime.
                UnlockAchievement(achievementReportPair.Key, achievementReportPair.Value);
            }

            // Clearing inside the same lock means no entry can be added between sending and
            // clearing and then be lost.
            achievementReportQueue.Clear();
        }
    }

    #region Colletcted Hoppy Achievement

    public static void QueueUnlockCollectedHOPPYAchievement()
    {
        string achievementIdentifier = "ACHIEVEMENT_ID_COLLECTED_HOPPY";

        QueueUnlockAchievement(achievementIdentifier, true);
    }
    #endregion

    #region Unlocked Secret Room

    public static void QueueUnlockedSecretRoomAchievement()
    {
        if (secretRoomUnlockedReportedFlag)
        {
            return;
        }

        secretRoomUnlockedReportedFlag = true;

        string achievementIdentifier = "ACHIEVEMENT_ID_SECRET_ROOM";

        QueueUnlockAchievement(achievementIdentifier, true);
    }
    #endregion

    #region Unlocked Secret Frogs

    public static void UnlockSecretFrogAchievementByFrogNumber(int frogNumber)
    {
        // Only frogs 31, 39 and 42 map to achievements; any other number does nothing.
        if (frogNumber == 39)
        {
            UnlockedSecretCharacterSkinny();
        }
        if (frogNumber == 42)
        {
            UnlockedSecretCharacterXeno();
        }
        if (frogNumber == 31)
        {
            UnlockedSecretCharacterMedusa();
        }
    }

    public static void UnlockedSecretCharacterSkinny()
    {
        string achievementIdentifier = "ACHIEVEMENT_ID_SECRET_SKINNY";

        // Sent immediately rather than queued. If the player is signed out, UnlockAchievement
        // returns without setting the local flag, so nothing is kept for a later retry.
        UnlockAchievement(achievementIdentifier, true);
    }

    public static void UnlockedSecretCharacterMedusa()
    {
        string achievementIdentifier = "ACHIEVEMENT_ID_SECRET_MEDUSA";

        UnlockAchievement(achievementIdentifier, true);
    }

    public static void UnlockedSecretCharacterXeno()
    {
        string achievementIdentifier = "ACHIEVEMENT_ID_SECRET_XENO";

        UnlockAchievement(achievementIdentifier, true);
    }
    #endregion

    #region Score Achievements

    public static void UnlockScoreBasedAchievement(int score)
    {
        string identifier_10 = "ACHIEVEMENT_ID_SCORE_10";
        string identifier_25 = "ACHIEVEMENT_ID_SCORE_25";
        string identifier_50 = "ACHIEVEMENT_ID_SCORE_50";
        string identifier_100 = "ACHIEVEMENT_ID_SCORE_100";
        string identifier_1000 = "ACHIEVEMENT_ID_SCORE_1000";

        // Each threshold is checked on its own, so one high score also unlocks every lower tier;
        // for example, 60 unlocks the 10, 25 and 50 achievements. Repeat calls stay cheap because
        // anything already flagged is skipped.
        if (score >= 10)
            UnlockAchievement(identifier_10, true);

        if (score >= 25)
            UnlockAchievement(identifier_25, true);

        if (score >= 50)
            UnlockAchievement(identifier_50, true);

        if (score >= 100)
            UnlockAchievement(identifier_100, true);

        if (score >= 1000)
            UnlockAchievement(identifier_1000, true);
    }
    #endregion

    #region Number Of Games Played

    public static void CheckAndUnlock1000GamesPlayed()
    {
        string identifier_1000 = "ACHIEVEMENT_ID_1000_GAMES_PLAYED";

        // The local flag is checked before the games-played count is read, so once unlocked no
        // count lookup happens.
        if (HasUnlockedAchievement(identifier_1000))
        {
            return;
        }

        // For example, 999 returns here and 1000 goes on to unlock.
        if (GlobalSettings.GetNumberOfGamesPlayed() < 1000)
        {
            return;
        }

        UnlockAchievement(identifier_1000, true);
    }
    #endregion

    #region Cleared Shark Achievement

    //If we have queued the achievement already during this run of the game,
    //we don't need to bother doing logic if we cleared another shark
    public static bool HasQueuedClearedSharkAchievement()
    {
        return queuedClearedSharkAchievementFlag;
    }

    public static void QueueClearedSharkAchievement()
    {
        // Set before QueueUnlockAchievement's already-unlocked check, so the flag becomes true
        // even when nothing is added to the queue.
        queuedClearedSharkAchievementFlag = true;

        string achievementIdentifier = "ACHIEVEMENT_ID_CLEARED_SHARK";

        QueueUnlockAchievement(achievementIdentifier, true);
    }
    #endregion

    #region Cleared Shark 5 Time Achievement

    public static bool HasQueuedClearedShark5TimesAchievement()
    {
        return queuedClearedShark5TimesAchievementFlag;
    }

    public static void QueueClearedShark5TimesAchievement()
    {
        queuedClearedShark5TimesAchievementFlag = true;

        string achievementIdentifier = "ACHIEVEMENT_ID_CLEARED_SHARK_5_TIMES";

        QueueUnlockAchievement(achievementIdentifier, true);
    }
    #endregion
    #region Cleared Cat Achievement

    public static bool HasQueuedClearedCatAchievement()
    {
        return queuedClearedCatAchievementFlag;
    }

    public static void QueueClearedCatAchievement()
    {
        queuedClearedCatAchievementFlag = true;

        string achievementIdentifier = "ACHIEVEMENT_ID_CLEARED_CAT";

        QueueUnlockAchievement(achievementIdentifier, true);
    }
    #endregion

    #region Dodged Bullet Achievement

    public static bool HasQueuedDodgedBulletAchievement()
    {
        return queuedDodgedBulletAchievementFlag;
    }

    public static void QueueDodgedBulletAchievement()
    {
        queuedDodgedBulletAchievementFlag = true;

        string achievementIdentifier = "ACHIEVEMENT_ID_DODGED_BULLET";

        QueueUnlockAchievement(achievementIdentifier, true);
    }
    #endregion

    private static void QueueUnlockAchievement(string identifier, bool showNotification)
    {
        // Achievements already flagged locally are never queued.
        if (HasUnlockedAchievement(identifier))
        {
            return;
        }

        lock (reportingQueueLock)
        {
            // Repeat queue calls are ignored, and the showNotification value from the first one is
            // kept.
            if (achievementReportQueue.ContainsKey(identifier))
            {
                return;
            }

            achievementReportQueue.Add(identifier, showNotification);
        }
    }
    #endregion

    private static void UnlockAchievement(string identifier, bool showNotification)
    {
        // Both checks avoid a server call: the local flag catches repeats, and nothing can be sent
        // while signed out.
        if (HasUnlockedAchievement(identifier) || PlayerNotAuthenticated())
        {
            return;
        }

        // With a null callback the outcome of the server call is never observed; the local flag is
        // set right after regardless.
        PlayGamesPlatform.Instance.UnlockAchievement(identifier, null);

        // Once set, every later unlock or queue attempt for this identifier is skipped, even
        // across launches.
        FlagAchievementUnlocked(identifier);
    }

    private static bool PlayerNotAuthenticated()
    {
        return !PlayGamesPlatform.Instance.IsAuthenticated();
    }

    private static bool HasUnlockedAchievement(string identifier)
    {
        // Only the key's presence matters, not its stored value.
        return PlayerPrefs.HasKey(string.Format("UA_{0}", identifier));
    }

    private static void FlagAchievementUnlocked(string identifier)
    {
        PlayerPrefs.SetInt(string.Format("UA_{0}", identifier), 1);
    }
    #endregion
}
