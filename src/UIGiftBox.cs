/*
 * Shows a reward box for one platform (red box) or one role (green box): Init picks the item,
 * OnAppear skins the box and resets it to its closed state, and the open button reveals the item
 * after a delay. Equipping or declining both advance the matching task chain, clear
 * UIManager.IsOpenGiftBox and close the panel, and closing broadcasts RefreshTaskUI.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIGiftBox : UIBase
{
    public Image m_ImageItem;
    public Button m_ButtonOpen;
    public RectTransform m_RootBoxIdle;
    public RectTransform m_RootBoxOpen;
    public RectTransform m_RootShowResult;

    public Image m_ImageBox1;
    public Image m_ImageBox2;
    public Image m_ImageBox3;

    public Image m_ImageGai1;
    public Image m_ImageGai2;

    private bool m_IsRedBox = false;
    private ItemInfo m_CurrItem;

    public override void Init(object[] parameters)
    {
        base.Init(parameters);

        // parameters must hold the box colour as a bool and then the item id as an int; a missing
        // or mistyped entry throws on the cast.
        m_IsRedBox = (bool)parameters[0];
        int id = (int)parameters[1];
        if (m_IsRedBox)
        {
            m_CurrItem = PlatformForm.GetPlatformInfoByID(id);
        }
        else
        {
            m_CurrItem = RoleForm.GetRoleInfoByID(id);
        }
    }

    public override void OnAwake()
    {
        base.OnAwake();
    }

    public override void Appear()
    {
        base.Appear();
    }

    public override void DisAppear()
    {
        base.DisAppear();
        XSingleton<EventManager>.Instance.SendListening(EventEnum.RefreshTaskUI, null);
    }

    public override void OnAppear()
    {
        base.OnAppear();
        // Red and green boxes share the same three base images and two lids, differing only in
        // which sprites are loaded.
        if (m_IsRedBox)
        {
            Sprite boxSprite = Resources.Load("Texture2D/Effect/box_di", typeof(Sprite)) as Sprite;
            m_ImageBox1.sprite = boxSprite;
            m_ImageBox2.sprite = boxSprite;
            m_ImageBox3.sprite = boxSprite;

            Sprite sprite = Resources.Load("Texture2D/Effect/boxgai", typeof(Sprite)) as Sprite;
            m_ImageGai1.sprite = sprite;
            m_ImageGai2.sprite = sprite;
        }
        else
        {
            Sprite boxSprite = Resources.Load("Texture2D/Effect/box_di_green", typeof(Sprite)) as Sprite;
            m_ImageBox1.sprite = boxSprite;
            m_ImageBox2.sprite = boxSprite;
            m_ImageBox3.sprite = boxSprite;

            Sprite sprite = Resources.Load("Texture2D/Effect/box_gai_green", typeof(Sprite)) as Sprite;
            m_ImageGai1.sprite = sprite;
            m_ImageGai2.sprite = sprite;
        }

        Sprite itemSprite = Resources.Load("Texture2D/UIIcon/" + m_CurrItem.icon, typeof(Sprite)) as Sprite;
        m_ImageItem.sprite = itemSprite;

        // Each appearance starts closed: idle box visible and clickable, open animation and result
        // hidden.
        m_RootBoxIdle.gameObject.SetActive(true);
        m_ButtonOpen.enabled = true;
        AudioCenter.playSound(AudioCenter.SoundGetGift);
        m_RootBoxOpen.gameObject.SetActive(false);
        m_RootShowResult.gameObject.SetActive(false);
    }

    public override void OnDisAppear()
    {
        base.OnDisAppear();
    }

    public void OnBtnOpenBox()
    {
        m_RootBoxIdle.gameObject.SetActive(false);
        // Disabling the button stops a second press from restarting the open sequence while the
        // 0.8 s delay runs.
        m_ButtonOpen.enabled = false;
        m_RootBoxOpen.gameObject.SetActive(true);
        m_RootShowResult.gameObject.SetActive(false);
        AudioCenter.playSound(AudioCenter.SoundOpenGift);
        DOVirtual.DelayedCall(0.8f, () =>
        {
            ShowResult();
        });
    }

    private void ShowResult()
    {
        m_RootShowResult.gameObject.SetActive(true);
    }

    public void OnBtnEquip()
    {
        if (m_IsRedBox)
        {
            Util.SetPlatformIdx(m_CurrItem.id);
            Util.SetIsUsed(m_CurrItem.id);
            EventParams parm = new EventParams();
            parm.Add(m_CurrItem.id);
            XSingleton<EventManager>.Instance.SendListening(EventEnum.SelectPlatform, parm);
        }
        else
        {
            Util.SetRoleIdx(m_CurrItem.id);
            Util.SetIsUsed(m_CurrItem.id);
            EventParams parm = new EventParams();
            parm.Add(m_CurrItem.id);
            XSingleton<EventManager>.Instance.SendListening(EventEnum.SelectRole, parm);
        }
        // GotoNextTask runs before DisAppear, so the task ids are already advanced when
        // RefreshTaskUI is sent.
        GotoNextTask();
        UIManager.IsOpenGiftBox = false;
        DisAppear();
    }

    public void OnBtnThanks()
    {
        // Declining skips equipping but still advances the task and closes the panel.
        GotoNextTask();
        UIManager.IsOpenGiftBox = false;
        DisAppear();
    }

    private void GotoNextTask()
    {
        // The next task id is the item id plus one, so item 4 leads to task 5.
        int nextId = m_CurrItem.id + 1;
        if (m_IsRedBox)
        {
            // Red boxes also spend their cost from the total score, floored at zero: a score of
            // 500 with parm 300 leaves 200, while parm 600 leaves 0.
            int score = Util.GetTotalScore();
            score -= m_CurrItem.parm;
            score = Mathf.Max(0, score);
            Util.ForceSetTotalScore(score);
            Util.SetTaskRedId(nextId);
        }
        else
        {
            Util.SetTaskGreenId(nextId);
        }
    }
}
