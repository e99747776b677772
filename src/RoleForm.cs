/*
 * Static table of role items keyed by id, each key equal to its ItemInfo id; GetRoleInfoByID
 * returns null for an id not present.
 */
using System.Collections.Generic;

/// <summary>
/// 角色表. 绿色任务依次为FirstTaskID到LastTaskID的角色
/// </summary>
public class RoleForm
{
    public const int DefaultID = 1;
    /// <summary>
    /// Tasks run over ids 3, 4 and 5, which unlock by games played, login days and best score.
    /// </summary>
    public const int FirstTaskID = 3;
    public const int LastTaskID = 5;

    public static Dictionary<int, ItemInfo> mRoleDict = new Dictionary<int, ItemInfo>
    {
        { 1, new ItemInfo(1, "role_1", UnlockType.Non, 0, "默认角色") },
        { 2, new ItemInfo(2, "role_2", UnlockType.Buy, 50, "花费{0}钻石购买") },
        { 3, new ItemInfo(3, "role_3", UnlockType.PlayGame, 3, "累计游戏{0}局解锁") },
        { 4, new ItemInfo(4, "role_4", UnlockType.Login, 2, "累计登录{0}天解锁") },
        { 5, new ItemInfo(5, "role_5", UnlockType.BestScore, 40, "最高分达到{0}解锁") },
    };

    public static ItemInfo GetRoleInfoByID(int id)
    {
        ItemInfo info;
        mRoleDict.TryGetValue(id, out info);
        return info;
    }
}
