/*
 * Keeps, per EventEnum value, a list of callbacks that take an EventParams; senders build one by
 * appending values in order, and listeners read them back by position and type.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 事件管理: 按事件类型注册, 注销和派发监听
/// </summary>
public class EventManager : XSingleton<EventManager>
{
    private Dictionary<EventEnum, List<Action<EventParams>>> mListeners = new Dictionary<EventEnum, List<Action<EventParams>>>();

    /// <summary>
    /// The same callback added twice is kept twice and runs twice per send; each RemoveListening
    /// call drops one copy.
    /// </summary>
    public void AddListening(EventEnum type, Action<EventParams> listener)
    {
        List<Action<EventParams>> list;
        if (!mListeners.TryGetValue(type, out list))
        {
            list = new List<Action<EventParams>>();
            mListeners.Add(type, list);
        }
        list.Add(listener);
    }

    public void RemoveListening(EventEnum type, Action<EventParams> listener)
    {
        List<Action<EventParams>> list;
        if (mListeners.TryGetValue(type, out list))
        {
            list.Remove(listener);
        }
    }

    public void SendListening(EventEnum type, EventParams parm = null)
    {
        List<Action<EventParams>> list;
        if (mListeners.TryGetValue(type, out list))
        {
            //拷贝一份 监听者可以在回调中注销自己
            foreach (Action<EventParams> listener in list.ToArray())
            {
                listener(parm);
            }
        }
    }
}

/// <summary>
/// 事件参数
/// </summary>
public class EventParams
{
    private List<object> mParams = new List<object>();

    public void Add(object value)
    {
        mParams.Add(value);
    }

    /// <summary>
    /// The cast unboxes, so T must be the exact stored type: an int from Add is read as
    /// Get&lt;int&gt;, and a wrong type or index throws.
    /// </summary>
    public T Get<T>(int index)
    {
        return (T)mParams[index];
    }
}
