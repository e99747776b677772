using GameExtension;

/// <summary>
/// 用于程序之间的事件通讯
/// </summary>
public enum EventEnum : int
{
    /// <summary>
    /// 复活
    /// </summary>
    Revive,
    /// <summary>
    /// 结束挑战
    /// </summary>
    Restart,
    /// <summary>
    /// 选择角色
    /// </summary>
    SelectRole,
    /// <summary>
    /// 选择平台
    /// </summary>
    SelectPlatform,
    /// <summary>
    /// 打开设置菜单
    /// </summary>
    OpenSetMenu,
    /// <summary>
    /// 关闭设置菜单
    /// </summary>
    CloseSetMenu,
    /// <summary>
    /// 刷新设置菜单
    /// </summary>
    RefreshSetMenu,
    /// <summary>
    /// 实时监控FPS
    /// </summary>
    MonitorFPS,
    /// <summary>
    /// 更新步数信息
    /// </summary>
    UpdateSteps,
    /// <summary>
    /// 刷新UI
    /// </summary>
    RefreshLevelUI,
    /// <summary>
    /// 刷新UI
    /// </summary>
    RefreshTaskUI,
}
