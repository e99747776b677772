namespace GameExtension
{
    /// <summary>
    /// 单机游戏行为
    /// </summary>
    public interface ISingle
    {
        /// <summary>
        /// 退出游戏
        /// </summary>
        void SingleQuit();
    }
}
