/*
 * Connects to Google Play Games and reports leaderboard scores and achievement progress through
 * Unity's Social API. Start activates Play Games, signs the user in and keeps this object across
 * scene loads, so button scripts such as Show_achievements can find it later. Every report uses an
 * empty callback, so a failed report is dropped without notice.
 */
using UnityEngine;
using GooglePlayGames;

public class Google_Play_Manager : MonoBehaviour
{
    void Start()
    {
        // Without this, the manager would be destroyed on the next scene load.
        DontDestroyOnLoad(this);

        // Activate must run before Authenticate so that Social.localUser and the other Social
        // calls go to Play Games instead of Unity's default platform.
        PlayGamesPlatform.Activate();
        // Sign-in is asynchronous. The callback runs later and only sets the GUITexture colour,
        // green on success and red on failure, so this object needs a GUITexture.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                GetComponent<GUITexture>().color = Color.green;
            }
            else
            {
                GetComponent<GUITexture>().color = Color.red;
            }
        });
    }
    /// <summary>
    /// The long overload reports only modes 0 and 2, each to its own leaderboard. Any other mode
    /// reports nothing, including 1 and 3 when they are passed with a long value.
    /// </summary>
    public void ValueTLeaderBoard(int mode, long val)
    {
        switch (mode)
        {
            case 0:
                Social.ReportScore(val, "LEADERBOARD_STAGES_PASSED_ID", success =>
                {      });
                break;
            case 2:
                Social.ReportScore(val, "LEADERBOARD_SECONDS_PLAYED_ID", success =>
                {      });
                break;

        }
    }
    /// <summary>
    /// The int overload handles modes 1 and 3; an int argument picks this overload, so mode 0 or 2
    /// passed as int goes on to the long overload.
    /// </summary>
    public void ValueTLeaderBoard(int mode, int val)
    {
        switch (mode)
        {
            // Modes 0 and 2 are widened to long and forwarded, so both overloads send them to the
            // same leaderboards.
            case 0:
            case 2:
                ValueTLeaderBoard(mode, (long)val);
                break;
            case 1:
                // Social.ReportScore takes a long, so the int value widens implicitly. Unknown
                // modes fall through the switch and report nothing.
                Social.ReportScore(val, "LEADERBOARD_KILLS_ID", success =>
                {      });
                break;
            case 3:
                Social.ReportScore(val, "LEADERBOARD_DEATHMATCH_WINS_ID", success =>
                {      });
                break;

        }
    }
    /// <summary>
    /// Advances all five pistol tiers by one step in a single call, so every tier counts the same
    /// events. Each tier unlocks when it reaches its own configured step count.
    /// </summary>
    public void AchievementPistol()
    {
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_PISTOL_APPRENTICE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_PISTOL_TRAINEE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_PISTOL_ROOKIE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_PISTOL_EXPERT_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_PISTOL_MASTER_ID", 1, success =>
         {    });
    }
    /// <summary>
    /// Same five-tier increment as AchievementPistol, for the rifle series.
    /// </summary>
    public void AchievementRifle()
    {
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_RIFLE_APPRENTICE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_RIFLE_TRAINEE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_RIFLE_ROOKIE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_RIFLE_EXPERT_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_RIFLE_MASTER_ID", 1, success =>
         {    });
    }
    /// <summary>
    /// Same five-tier increment, for the grenade launcher series.
    /// </summary>
    public void AchievementGrenadeLauncher()
    {
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_GRENADELAUNCHER_APPRENTICE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_GRENADELAUNCHER_TRAINEE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_GRENADELAUNCHER_ROOKIE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_GRENADELAUNCHER_EXPERT_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_GRENADELAUNCHER_MASTER_ID", 1, success =>
         {    });
    }
    /// <summary>
    /// Same five-tier increment, for the rocket launcher series.
    /// </summary>
    public void AchievementRocketLauncher()
    {
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ROCKETLAUNCHER_APPRENTICE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ROCKETLAUNCHER_TRAINEE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ROCKETLAUNCHER_ROOKIE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ROCKETLAUNCHER_EXPERT_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ROCKETLAUNCHER_MASTER_ID", 1, success =>
         {    });
    }
    /// <summary>
    /// Same five-tier increment, for the shotgun series.
    /// </summary>
    public void AchievementShotGun()
    {
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_SHOTGUN_APPRENTICE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_SHOTGUN_TRAINEE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_SHOTGUN_ROOKIE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_SHOTGUN_EXPERT_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_SHOTGUN_MASTER_ID", 1, success =>
         {    });
    }
    /// <summary>
    /// Same five-tier increment, for the sword series.
    /// </summary>
    public void AchievementSword()
    {
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_SWORD_APPRENTICE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_SWORD_TRAINEE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_SWORD_ROOKIE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_SWORD_EXPERT_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_SWORD_MASTER_ID", 1, success =>
         {    });
    }
    /// <summary>
    /// Same five-tier increment, counting kills; the caller decides when one has happened.
    /// </summary>
    public void AchievementKills()
    {
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_KILLS_APPRENTICE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_KILLS_TRAINEE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_KILLS_ROOKIE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_KILLS_EXPERT_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_KILLS_MASTER_ID", 1, success =>
         {    });
    }
    /// <summary>
    /// Same five-tier increment, counting deaths.
    /// </summary>
    public void AchievementDeath()
    {
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_DEATHCOUNT_APPRENTICE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_DEATHCOUNT_TRAINEE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_DEATHCOUNT_ROOKIE_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_DEATHCOUNT_EXPERT_ID", 1, success =>
         {    });
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_DEATHCOUNT_MASTER_ID", 1, success =>
         {    });
    }
    /// <summary>
    /// Reports 100 percent progress, which unlocks a standard achievement outright instead of
    /// stepping it.
    /// </summary>
    public void AchievementAlphaVisit()
    {
        Social.ReportProgress("ACHIEVEMENT_ALPHA_VISIT_ID", 100.0f, (bool success) =>
        { });
    }
    /// <summary>
    /// Unlocks the host achievement the same way, with a single 100 percent report.
    /// </summary>
    public void AchievementHost()
    {
        Social.ReportProgress("ACHIEVEMENT_HOST_ID", 100.0f, (bool success) =>
        { });
    }
    /// <summary>
    /// Opens the built-in leaderboard screen. Show_leaderboard calls this on tap.
    /// </summary>
    public void ShowLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }
    /// <summary>
    /// Opens the built-in achievements screen. Show_achievements calls this on tap.
    /// </summary>
    public void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }
}
