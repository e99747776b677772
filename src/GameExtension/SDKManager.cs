/*
 * Holds a lazily created SDKManager that forwards video-ad checks and playback to whichever IAd is
 * assigned to Ad, plus an SDKEventRouter that maps event names to multicast handlers.
 */
using System;
using System.Collections.Generic;

namespace GameExtension
{
    /// <summary>
    /// SDK管理: 转发广告调用, 派发SDK事件
    /// </summary>
    public class SDKManager
    {
        private static SDKManager mInstance;

        public static SDKManager Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new SDKManager();
                }
                return mInstance;
            }
        }

        public SDKEventRouter SDKEventRouter = new SDKEventRouter();
        public SDKPlatformArgs SDKPlatformArgs = new SDKPlatformArgs();
        //当前平台的广告实现, 启动时传入
        public IAd Ad;

        /// <summary>
        /// Throws NullReferenceException while Ad is unassigned.
        /// </summary>
        public bool CheckVideoADReady(string blockId)
        {
            return Ad.CheckVideoADReady(blockId);
        }

        public void ShowVideoAD(string blockId)
        {
            Ad.ShowVideoAD(blockId);
        }
    }

    /// <summary>
    /// 平台参数
    /// </summary>
    public class SDKPlatformArgs
    {
        public string VideoId = "video";
    }

    /// <summary>
    /// SDK事件: 按事件名注册处理函数
    /// </summary>
    public class SDKEventRouter
    {
        private Dictionary<string, Delegate> mHandlers = new Dictionary<string, Delegate>();

        public void AddEventHandler<T>(string eventName, Action<T> handler)
        {
            Delegate old;
            mHandlers.TryGetValue(eventName, out old);
            // Combine with a null old value returns the handler itself; a handler whose T differs
            // from those already stored under the name makes Combine throw ArgumentException.
            mHandlers[eventName] = Delegate.Combine(old, handler);
        }

        public void RemoveEventHandler<T>(string eventName, Action<T> handler)
        {
            Delegate old;
            if (mHandlers.TryGetValue(eventName, out old))
            {
                // Removing the last handler leaves the name mapped to null, which DispatchEvent
                // skips.
                mHandlers[eventName] = Delegate.Remove(old, handler);
            }
        }

        public void DispatchEvent<T>(string eventName, T arg)
        {
            Delegate handler;
            // The cast needs T to match the registered Action<T> exactly, so dispatching with
            // another T throws InvalidCastException.
            if (mHandlers.TryGetValue(eventName, out handler) && handler != null)
            {
                ((Action<T>)handler)(arg);
            }
        }
    }
}
