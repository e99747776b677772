namespace GameExtension
{
    /// <summary>
    /// 广告功能接口类
    /// </summary>
    public interface IAd
    {
        /// <summary>
        /// 检查插屏ad是否准备完毕
        /// </summary>
        /// <returns>ture:准备完毕 false:正在加载</returns>
        bool CheckScreenADReady(string blockId);
        /// <summary>
        /// 检查视频广告是否准备完毕
        /// </summary>
        /// <param name="blockId">视频广告id</param>
        /// <returns>ture:准备完毕 false:正在加载</returns>
        bool CheckVideoADReady(string blockId);
        /// <summary>
        /// 检查banneri是否准备完毕
        /// </summary>
        /// <returns>ture:准备完毕 false:正在加载</returns>
        bool CheckBannerAdReady(string blockId);
        /// <summary>
        /// 检查native是否准备完毕
        /// </summary>
        /// <returns>ture:准备完毕 false:正在加载</returns>
        bool CheckNativeAdReady(string blockId);
        /// <summary>
        /// 尝试展示插屏ad
        /// </summary>
        void ShowScreenAD(string blockId);
        /// <summary>
        /// 尝试展示视频ad
        /// </summary>
        void ShowVideoAD(string blockId);
        /// <summary>
        /// 展示banner
        /// </summary>
        void ShowBannerAD(string blockId);
        /// <summary>
        /// 关闭banner
        /// </summary>
        void CloseBannerAD(string blockId);
        /// <summary>
        /// 展示native
        /// </summary>
        void ShowNativeAd(string blockId);
    }
}
