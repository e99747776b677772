/*
 * Reads and writes player settings and progress as PlayerPrefs keys, each getter passing a default
 * for a key never written; day-based counters compare a yyyyMMdd string of the local date, and
 * SavePlayerSet calls PlayerPrefs.Save to write the values out.
 */
using System;
using UnityEngine;

/// <summary>
/// 玩家设置和进度, 存在PlayerPrefs中
/// </summary>
public class Util
{
    //每天可领取双倍奖励的次数
    public const int DoubleRewardPerDay = 3;

    public static bool CanSound
    {
        // Sound and vibration count as on unless a 0 is stored, so both start enabled.
        get { return PlayerPrefs.GetInt("CanSound", 1) == 1; }
        set { PlayerPrefs.SetInt("CanSound", value ? 1 : 0); }
    }

    public static bool CanVibrate
    {
        get { return PlayerPrefs.GetInt("CanVibrate", 1) == 1; }
        set { PlayerPrefs.SetInt("CanVibrate", value ? 1 : 0); }
    }

    //去广告是否已购买. 没有购买流程, 所以一直为false
    public static bool HasAdsPay
    {
        get { return PlayerPrefs.GetInt("HasAdsPay", 0) == 1; }
    }

    public static void SavePlayerSet()
    {
        PlayerPrefs.Save();
    }

    private static string Today()
    {
        // Two calls give equal strings only on the same local calendar day, which is what the
        // daily checks compare.
        return DateTime.Now.ToString("yyyyMMdd");
    }

    /// <summary>
    /// 每个打开游戏的自然日计一次登录
    /// </summary>
    public static void CountLoginDay()
    {
        // The first call on a new day stores today and adds one, e.g. 3 login days become 4; later
        // calls that day find today stored and add nothing.
        if (PlayerPrefs.GetString("LastLoginDay") != Today())
        {
            PlayerPrefs.SetString("LastLoginDay", Today());
            PlayerPrefs.SetInt("LoginDays", GetLoginDays() + 1);
        }
    }

    public static int GetLoginDays()
    {
        return PlayerPrefs.GetInt("LoginDays", 0);
    }

    public static int GetDiamond()
    {
        return PlayerPrefs.GetInt("Diamond", 0);
    }

    public static void SetDiamond(int diamond)
    {
        PlayerPrefs.SetInt("Diamond", diamond);
    }

    public static int GetBestScore()
    {
        return PlayerPrefs.GetInt("BestScore", 0);
    }

    public static void SetBestScore(int score)
    {
        PlayerPrefs.SetInt("BestScore", score);
    }

    public static int GetTotalScore()
    {
        return PlayerPrefs.GetInt("TotalScore", 0);
    }

    public static void ForceSetTotalScore(int score)
    {
        PlayerPrefs.SetInt("TotalScore", score);
    }

    public static int GetPlayTimes()
    {
        return PlayerPrefs.GetInt("PlayTimes", 0);
    }

    public static void AddPlayTimes()
    {
        PlayerPrefs.SetInt("PlayTimes", GetPlayTimes() + 1);
    }

    public static int GetRoleIdx()
    {
        // With nothing stored, the role is RoleForm.DefaultID (1) and the platform
        // PlatformForm.DefaultID (101).
        return PlayerPrefs.GetInt("RoleIdx", RoleForm.DefaultID);
    }

    public static void SetRoleIdx(int id)
    {
        PlayerPrefs.SetInt("RoleIdx", id);
    }

    public static int GetPlatformIdx()
    {
        return PlayerPrefs.GetInt("PlatformIdx", PlatformForm.DefaultID);
    }

    public static void SetPlatformIdx(int id)
    {
        PlayerPrefs.SetInt("PlatformIdx", id);
    }

    /// <summary>
    /// Flags are 0 or 1 per item id and this class never clears them; role ids 1 to 5 and platform
    /// ids 101 to 104 share the key space without clashing.
    /// </summary>
    public static int GetGameBuy(int id)
    {
        return PlayerPrefs.GetInt("GameBuy_" + id, 0);
    }

    public static void SetGameBuy(int id)
    {
        PlayerPrefs.SetInt("GameBuy_" + id, 1);
    }

    public static int GetIsUsed(int id)
    {
        return PlayerPrefs.GetInt("IsUsed_" + id, 0);
    }

    public static void SetIsUsed(int id)
    {
        PlayerPrefs.SetInt("IsUsed_" + id, 1);
    }

    public static int GetLastTaskGreen()
    {
        // Task progress starts at the first task id, 3 for green and 103 for red, until a setter
        // stores another.
        return PlayerPrefs.GetInt("TaskGreenId", RoleForm.FirstTaskID);
    }

    public static void SetTaskGreenId(int id)
    {
        PlayerPrefs.SetInt("TaskGreenId", id);
    }

    public static int GetLastTaskRed()
    {
        return PlayerPrefs.GetInt("TaskRedId", PlatformForm.FirstTaskID);
    }

    public static void SetTaskRedId(int id)
    {
        PlayerPrefs.SetInt("TaskRedId", id);
    }

    public static bool IsShowTutorial()
    {
        return PlayerPrefs.GetInt("TutorialFinished", 0) == 0;
    }

    public static void SaveTutorialFinished()
    {
        PlayerPrefs.SetInt("TutorialFinished", 1);
    }

    /// <summary>
    /// 今天剩余的双倍奖励次数
    /// </summary>
    public static int GetDoubleRewardCount()
    {
        // With no count stamped today the full DoubleRewardPerDay (3) comes back without a write;
        // after SetDoubleRewardCount(2) it returns 2 for the rest of that day, then 3 again.
        if (PlayerPrefs.GetString("DoubleRewardDay") != Today())
        {
            return DoubleRewardPerDay;
        }
        return PlayerPrefs.GetInt("DoubleRewardCount", DoubleRewardPerDay);
    }

    public static void SetDoubleRewardCount(int count)
    {
        PlayerPrefs.SetString("DoubleRewardDay", Today());
        PlayerPrefs.SetInt("DoubleRewardCount", count);
    }
}
