namespace GameExtension
{
    /// <summary>
    /// 音效管理平台化接口
    /// </summary>
    internal interface IAudioCenter
    {
        /// <summary>
        /// 默认播放声效 使用当前平台默认的播放设置
        /// </summary>
        /// <param name="soundId"></param>
        void Play(int soundId);
        /// <summary>
        /// 播放声效
        /// </summary>
        /// <param name="soundId">播放声音id</param>
        void PlaySound(int soundId);
        /// <summary>
        /// 以指定音量播放声效
        /// </summary>
        /// <param name="soundId">播放声音id</param>
        /// <param name="volume">目标音量, 取值范围0~1 超出范围自动调整</param>
        void PlaySound(int soundId, float volume);
        /// <summary>
        /// 播放声效
        /// </summary>
        /// <param name="leftVolume">左声道音量</param>
        /// <param name="rightVolume">右声道音量</param>
        /// <param name="priority">Android中的流优先级 ios下无效</param>
        /// <param name="loop">是否循环 -1:循环 大于0：实际播放次数</param>
        /// <param name="rate">播放的速率 无效参数 </param>
        void PlaySound(int soundId, float leftVolume, float rightVolume, int priority, int loop, float rate);
        /// <summary>
        /// 加载一个声效 
        /// </summary>
        /// <param name="path">资源路径</param>
        /// <returns></returns>
        int LoadSound(string path);

        /// <summary>
        /// 卸载声效
        /// </summary>
        void UnloadSound(int soundId);
    }
}
