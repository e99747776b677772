/*
 * Moves a level-progress marker along a bar: RefreshLevelUI resets the marker and reads the
 * platform count as the total, UpdateImgLevel turns each step count into a target x, and OnUpdate
 * eases the marker toward it every frame. Listeners are added in Awake and removed in OnDestroy.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIMain : UIBase
{
    public RectTransform m_RootLevel;
    public Image m_ImageLevel;
    public Text m_TextLevel;

    private int m_TotalSteps = 0;
    private int m_CurrSteps = 0;
    private float m_TotalLength = 330;
    private float m_ImageLevelStartPosX = 19;
    private float m_DestX = 0;

    void Awake()
    {
        XSingleton<EventManager>.Instance.AddListening(EventEnum.UpdateSteps, UpdateImgLevel);
        XSingleton<EventManager>.Instance.AddListening(EventEnum.RefreshLevelUI, RefreshLevelUI);
        // The start x comes from the scene layout, replacing the field's default of 19.
        m_ImageLevelStartPosX = m_ImageLevel.rectTransform.localPosition.x;
        m_DestX = m_ImageLevelStartPosX;
    }

    void OnDestroy()
    {
        XSingleton<EventManager>.Instance.RemoveListening(EventEnum.UpdateSteps, UpdateImgLevel);
        XSingleton<EventManager>.Instance.RemoveListening(EventEnum.RefreshLevelUI, RefreshLevelUI);
    }

    public override void Init(object[] parameters)
    {
        base.Init(parameters);
    }

    public override void Appear()
    {
        base.Appear();
    }

    public override void DisAppear()
    {
        base.DisAppear();
    }

    public override void OnAppear()
    {
        base.OnAppear();
    }

    public override void OnDisAppear()
    {
        base.OnDisAppear();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        // Easing runs only once a step has been reported; at 60 fps the factor is about 0.05, so
        // the marker covers roughly 5% of the remaining gap per frame.
        if (m_CurrSteps != 0)
        {
            float currX = m_ImageLevel.rectTransform.localPosition.x;
            float posX = Mathf.Lerp(currX, m_DestX, Time.deltaTime * 3f);
            m_ImageLevel.rectTransform.localPosition = new Vector3(posX, 0, 0);
        }
    }

    /// <summary>
    /// 更新关卡进度
    /// </summary>
    /// <param name="parm"></param>
    public void UpdateImgLevel(EventParams parm)
    {
        m_CurrSteps = parm.Get<int>(0);
        // With the start at 19, a 330 length and 5 of 10 steps, rate is 0.5 and the target x is
        // 184.
        float rate = (m_CurrSteps * 1.0f) / (m_TotalSteps * 1.0f);
        m_DestX = m_ImageLevelStartPosX + rate * m_TotalLength;
    }

    /// <summary>
    /// 刷新关卡UI
    /// </summary>
    /// <param name="parm"></param>
    public void RefreshLevelUI(EventParams parm)
    {
        bool isAdventrue = parm.Get<bool>(0);
        m_TotalSteps = GameHelper.GetNumberOfPlatform();
        m_CurrSteps = 0;

        // Both the position and the target are reset, so the marker snaps back rather than easing
        // to the start.
        m_ImageLevel.transform.localPosition = new Vector3(m_ImageLevelStartPosX, 0, 0);
        m_DestX = m_ImageLevelStartPosX;

        if (isAdventrue)
        {
            m_TextLevel.text = "关卡 " + GameHelper.ENDLESS_LEVEL.ToString();
            m_TextLevel.gameObject.SetActive(true);
        }
        else
        {
            m_TextLevel.text = "关卡 " + GameHelper.ENDLESS_LEVEL.ToString();
            m_TextLevel.gameObject.SetActive(false);
        }
        
    }
}
