/*
 * Keeps a stack of UIBase screens that callers push and pop, and finds a screen by its type's name
 * under the UICanvas root.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面管理: 显示中的界面栈, 以及按类型取界面
/// </summary>
public class UIManager : XSingleton<UIManager>
{
    //礼盒界面是否已打开
    public static bool IsOpenGiftBox = false;

    private Stack<UIBase> mUIStack = new Stack<UIBase>();

    public int UIStackCount
    {
        get { return mUIStack.Count; }
    }

    public void PushUI(UIBase ui)
    {
        mUIStack.Push(ui);
    }

    public UIBase PopUI()
    {
        return mUIStack.Pop();
    }

    public UIBase PeekUI()
    {
        return mUIStack.Peek();
    }

    /// <summary>
    /// 画布UICanvas下与类同名的界面, 无论是否显示
    /// </summary>
    public T GetUI<T>() where T : UIBase
    {
        // Throws NullReferenceException if UICanvas or a child with the type's name is missing.
        return GameObject.Find("UICanvas").transform.Find(typeof(T).Name).GetComponent<T>();
    }
}
