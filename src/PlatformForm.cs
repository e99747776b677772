/*
 * Static table of platform items keyed by id, each key equal to its ItemInfo id;
 * GetPlatformInfoByID gives null for an unknown id, since TryGetValue leaves info null.
 */
using System.Collections.Generic;

/// <summary>
/// 平台表. 红色任务依次为FirstTaskID到LastTaskID的累计得分平台
/// </summary>
public class PlatformForm
{
    public const int DefaultID = 101;
    /// <summary>
    /// Task ids are consecutive, 103 then 104, both TotalScore entries.
    /// </summary>
    public const int FirstTaskID = 103;
    public const int LastTaskID = 104;

    public static Dictionary<int, ItemInfo> mPlatformDict = new Dictionary<int, ItemInfo>
    {
        { 101, new ItemInfo(101, "platform_1", UnlockType.Non, 0, "默认平台") },
        { 102, new ItemInfo(102, "platform_2", UnlockType.Buy, 80, "花费{0}钻石购买") },
        { 103, new ItemInfo(103, "platform_3", UnlockType.TotalScore, 100, "累计得分{0}解锁") },
        { 104, new ItemInfo(104, "platform_4", UnlockType.TotalScore, 250, "累计得分{0}解锁") },
    };

    public static ItemInfo GetPlatformInfoByID(int id)
    {
        ItemInfo info;
        mPlatformDict.TryGetValue(id, out info);
        return info;
    }
}
