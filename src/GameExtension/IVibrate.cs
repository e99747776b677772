namespace GameExtension
{
    /// <summary>
    /// 震动平台化接口
    /// </summary>
    internal interface IVibrate
    {
        /// <summary>
        /// 实现默认的震动方法
        /// </summary>
        void Vibrate();
        /// <summary>
        /// 震动指定毫秒数
        /// </summary>
        /// <param name="milliseconds">震动时长</param>
        void Vibrate(long milliseconds);
        /// <summary>
        /// 震动 参数意义 pattern: 静止-开启-静止-开启 爱静止-开启| repeat:大于0代表重复
        /// 无震动权限 函数无效
        /// </summary>
        /// <param name="pattern">The pattern.</param>
        /// <param name="repeat">The repeat.</param>
        void Vibrate(long[] pattern, int repeat);
        /// <summary>
        /// 是否支持振动
        /// </summary>
        /// <returns></returns>
        bool HasVibrator();
        /// <summary>
        /// 取消振动
        /// </summary>
        void Cancle();
    }
}
