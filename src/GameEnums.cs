/// <summary>
/// 解锁方式
/// </summary>
public enum UnlockType
{
    Non,        //默认拥有
    Login,      //累计登录天数
    BestScore,  //最高分
    PlayGame,   //游戏局数
    Buy,        //钻石购买
    TotalScore, //累计得分
}

/// <summary>
/// 商店物品类型
/// </summary>
public enum ShopItemType
{
    Role,
    Platform,
}

/// <summary>
/// 设置菜单按钮类型
/// </summary>
public enum ActionButtonType
{
    Ads,
    Shake,
    Voice,
}

/// <summary>
/// 视频广告结果
/// </summary>
public enum AdResult
{
    NoReady,
    Finished,
    Failed,
}
