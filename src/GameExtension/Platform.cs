/*
 * Defines a serializable, byte-sized enum naming the supported distribution platforms.
 */
using System;
namespace GameExtension
{
    /// <summary>
    /// 平台参数配置
    /// </summary>
    [Serializable]
    public enum Platform : byte
    {
        /// <summary>
        /// Values count up from 0 in declaration order, so reordering members changes their
        /// serialized values.
        /// </summary>
        m4399,
        oppo,
        vivo,
        yomob_taptap,
        yomob_haoyoukuaibao,
        aliyouxi,
		m360,
    }
}
