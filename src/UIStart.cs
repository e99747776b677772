/*
 * Main menu screen. On appear it shows the best score or a hint, and flags the role and platform
 * shop buttons when any item is newly unlocked. It also sets up the upgrade button and price,
 * starts a repeating bounce on the level label and sends RefreshLevelUI. Its button handlers
 * toggle the settings menu and the vibrate and sound flags, hide this screen before opening a
 * shop, buy an upgrade through UpgradeManager, or start the game or the tutorial.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIStart : UIBase {

    public Text BestScoreText;
    public Image ImageNewRole;
    public Image ImageNewPlatform;
    public Image ImageArrow;
    public Text TextPrice;
    public Text TextLevel;
    public Button ButtonUpgrade;
    
    private float mHandPosX;
    /// <summary>
    /// Tracks the settings menu state locally; it flips on each OnOpenSet call and is never read
    /// back from the menu.
    /// </summary>
    private bool mIsOpenSetMenu = false;
    /// <summary>
    /// Holds the current looping bounce tween on TextLevel so it can be killed on hide or before a
    /// restart.
    /// </summary>
    private Tweener tweenerBounce;


    public override void Init(object[] parameters)
    {
        base.Init(parameters);
    }

    public override void OnAwake()
    {
        base.OnAwake();
    }

    /// <summary>
    /// Base Appear returns early when the screen is already shown, but the score text below is
    /// still rewritten; a score of 0 shows the hint text instead.
    /// </summary>
    public override void Appear()
    {
        base.Appear();
        int best = Util.GetBestScore();
        if (best > 0)
        {
            BestScoreText.text = "最高分:\n" + best.ToString();
        }
        else
        {
            BestScoreText.text = "滑动控制移动";
        }
    }

    public override void DisAppear()
    {
        base.DisAppear();
    }

    public override void OnAppear()
    {
        base.OnAppear();
        RefreshShopNewState();
        RefreshUpgradeBtn();
        TextLevel.text = "关卡 " + GameHelper.ENDLESS_LEVEL;
        DOAnimationBounce();
        EventParams parm = new EventParams();
        // Sends a single boolean false as the RefreshLevelUI payload.
        parm.Add(false);
        XSingleton<EventManager>.Instance.SendListening(EventEnum.RefreshLevelUI, parm);
    }

    public override void OnDisAppear()
    {
        base.OnDisAppear();

        if(tweenerBounce != null)
        {
            tweenerBounce.Kill(false);
        }
        // Resets the label scale, because killing the bounce mid-loop can leave it enlarged up to
        // 1.2.
        TextLevel.transform.localScale = Vector3.one;
    }
	
	/// <summary>
	/// Each tap alternates between sending OpenSetMenu and CloseSetMenu, starting with open.
	/// </summary>
	public void OnOpenSet () {
        mIsOpenSetMenu = !mIsOpenSetMenu;
        if (mIsOpenSetMenu)
        {
            XSingleton<EventManager>.Instance.SendListening(EventEnum.OpenSetMenu);
        }
        else
        {
            XSingleton<EventManager>.Instance.SendListening(EventEnum.CloseSetMenu);
        }
	}

    /// <summary>
    /// Hides the start screen before the shop's Appear, so the shop is pushed after the start
    /// screen is popped rather than on top of it.
    /// </summary>
    public void OnOpenRoleShop()
    {
        UIStart uiStart = XSingleton<UIManager>.Instance.GetUI<UIStart>();
        uiStart.DisAppear();

        UIRoleShop uiRoleShop = XSingleton<UIManager>.Instance.GetUI<UIRoleShop>();
        uiRoleShop.Init(null);
        uiRoleShop.Appear();
    }

    public void OnOpenPlatformShop()
    {
        UIStart uiStart = XSingleton<UIManager>.Instance.GetUI<UIStart>();
        uiStart.DisAppear();

        UIPlatformShop uiPlatformShop = XSingleton<UIManager>.Instance.GetUI<UIPlatformShop>();
        uiPlatformShop.Init(null);
        uiPlatformShop.Appear();
    }

    public void OnBtnUpgrade()
    {
        // Checks both guards here; DoUpgrade itself also returns when diamonds are short or an
        // upgrade animation is still running.
        if (!UpgradeManager.instance.CanUpgrade()) return;
        if (UpgradeManager.instance.sold_out == true) return;

        UpgradeManager.instance.DoUpgrade();
        // The button refresh waits one second after the diamonds are deducted and the level is
        // raised, so the price shown is for the next level.
        DOVirtual.DelayedCall(1, () =>
        {
            RefreshUpgradeBtn();
        });
    }

    public void OnBtnVibrate()
    {
        // The toggle is saved immediately, and RefreshSetMenu tells listeners to redraw the
        // settings menu.
        Util.CanVibrate = !Util.CanVibrate;
        Util.SavePlayerSet();

        XSingleton<EventManager>.Instance.SendListening(EventEnum.RefreshSetMenu);
    }

    public void OnBtnSound()
    {
        Util.CanSound = !Util.CanSound;
        Util.SavePlayerSet();

        XSingleton<EventManager>.Instance.SendListening(EventEnum.RefreshSetMenu);
    }

    public void OnBtnAds()
    {
        Util.SavePlayerSet();
    }

    /// <summary>
    /// When Util says the tutorial should show, the teaching screen is opened instead of starting
    /// the game.
    /// </summary>
    public void OnBtnStart()
    {
        if(Util.IsShowTutorial())
        {
            UITeach uiTeach = XSingleton<UIManager>.Instance.GetUI<UITeach>();
            uiTeach.Appear();
            UIStart uiStart = XSingleton<UIManager>.Instance.GetUI<UIStart>();
            uiStart.DisAppear();
        }
        else
        {
            GameManager.instance.StartTheGame();
        }
    }

    /// <summary>
    /// Applies the same unlock rules as UIRoleShopItem to every role and platform. A shop button
    /// gets its new badge when at least one conditional, unlocked item has not been marked used.
    /// </summary>
    private void RefreshShopNewState()
    {
        bool IsNewRole = false; 
        bool IsNewPlatform = false;

        foreach (KeyValuePair<int, ItemInfo> kvp in RoleForm.mRoleDict)
        {
            bool unlock = false;
            switch (kvp.Value.type)
            {
                case UnlockType.Non:
                    unlock = true;
                    break;
                case UnlockType.Login:
                    int totalLogin = Util.GetLoginDays();
                    if (totalLogin >= kvp.Value.parm)
                    {
                        unlock = true;
                    }
                    break;
                case UnlockType.BestScore:
                    int best = Util.GetBestScore();
                    if (best >= kvp.Value.parm)
                    {
                        unlock = true;
                    }
                    break;
                case UnlockType.PlayGame:
                    int playtimes = Util.GetPlayTimes();
                    if (playtimes >= kvp.Value.parm)
                    {
                        unlock = true;
                    }
                    break;
                case UnlockType.Buy:
                    unlock = Util.GetGameBuy(kvp.Value.id) > 0;
                    break;
                case UnlockType.TotalScore:
                    int totalscore = Util.GetTotalScore();
                    if (totalscore >= kvp.Value.parm)
                    {
                        unlock = true;
                    }
                    break;
            }

            if (kvp.Value.type != UnlockType.Non && unlock)
            {
                // The OR keeps the flag once it is set, so later items cannot clear it.
                IsNewRole = IsNewRole || Util.GetIsUsed(kvp.Value.id) == 0;
            }
        }

        foreach (KeyValuePair<int, ItemInfo> kvp in PlatformForm.mPlatformDict)
        {
            bool unlock = false;
            switch (kvp.Value.type)
            {
                case UnlockType.Non:
                    unlock = true;
                    break;
                case UnlockType.Login:
                    int totalLogin = Util.GetLoginDays();
                    if (totalLogin >= kvp.Value.parm)
                    {
                        unlock = true;
                    }
                    break;
                case UnlockType.BestScore:
                    int best = Util.GetBestScore();
                    if (best >= kvp.Value.parm)
                    {
                        unlock = true;
                    }
                    break;
                case UnlockType.PlayGame:
                    int playtimes = Util.GetPlayTimes();
                    if (playtimes >= kvp.Value.parm)
                    {
                        unlock = true;
                    }
                    break;
                case UnlockType.Buy:
                    unlock = Util.GetGameBuy(kvp.Value.id) > 0;
                    break;
                case UnlockType.TotalScore:
                    int totalscore = Util.GetTotalScore();
                    if (totalscore >= kvp.Value.parm)
                    {
                        unlock = true;
                    }
                    break;
            }

            if (kvp.Value.type != UnlockType.Non && unlock)
            {
                IsNewPlatform = IsNewPlatform || Util.GetIsUsed(kvp.Value.id) == 0;
            }
        }

        ImageNewRole.rectTransform.gameObject.SetActive(IsNewRole);
        ImageNewPlatform.rectTransform.gameObject.SetActive(IsNewPlatform);

        // When every upgrade is bought the upgrade button is hidden; otherwise the price label is
        // filled in.
        if (UpgradeManager.instance.sold_out)
        {
            ButtonUpgrade.gameObject.SetActive(false);
        }
        else
        {
            TextPrice.text = UpgradeManager.instance.price.ToString();
        }
    }

    private void RefreshUpgradeBtn()
    {
        TextPrice.text = UpgradeManager.instance.price.ToString();

        bool IsCanUpg = UpgradeManager.instance.CanUpgrade();
        ImageArrow.gameObject.SetActive(IsCanUpg);

        // Resets the arrow to local y 78 and bounces it to 98 and back every 0.5 s forever.
        // Killing its tweens first prevents loops from stacking on repeated calls.
        if (UpgradeManager.instance.CanUpgrade())
        {
            DOTween.Kill(ImageArrow.rectTransform, false);
            ImageArrow.rectTransform.localPosition = new Vector3(0f, 78f, 0f);
            ImageArrow.rectTransform.DOLocalMoveY(ImageArrow.rectTransform.localPosition.y + 20f, 0.5f, false).SetLoops(-1, LoopType.Yoyo);
        }
    }

    private void DOAnimationBounce()
    {
        if (tweenerBounce != null)
        {
            tweenerBounce.Kill(false);
        }
        TextLevel.transform.localScale = Vector3.one;
        // Waits 2 s, then scales to 1.2 and back four times (8 yoyo steps of 0.05 s); on
        // completion it calls itself, so the cycle repeats until killed.
        tweenerBounce = TextLevel.transform.DOScale(Vector3.one * 1.2f, 0.05f).SetLoops(8, LoopType.Yoyo).SetDelay(2).OnComplete(DOAnimationBounce);
    }
}
