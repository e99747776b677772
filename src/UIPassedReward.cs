/*
 * Shows the post-level bonus screen, where the player either declines and the level restarts, or
 * watches a video ad. Ad outcomes arrive through SDK event handlers that exist only between
 * OnAppear and OnDisAppear. A finished ad hides the buttons and flies every star to the gem
 * button, adding one gem as each arrives. Once the last star lands, it banks 20 more gems, spends
 * one daily use and restarts.
 */
using DG.Tweening;
using GameExtension;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIPassedReward : UIBase
{
    public GameObject m_Btn1;
    public GameObject m_Btn2;

    public Image[] m_Stars;
    public GameObject m_StarsRoot;

    public Transform m_Diamond;

    /// <summary>
    /// Starting local positions of the stars, indexed like m_Stars and filled in Awake, so each
    /// replay starts the stars from the same layout.
    /// </summary>
    Vector3[] m_startPosV3;

    public Text m_RemainCount;

    private void Awake()
    {
        m_startPosV3 = new Vector3[m_Stars.Length];
        m_Diamond = GameObject.Find("UICanvas/UIMain/ButtonDiamond").transform;

        for (int i = 0; i < m_startPosV3.Length; ++i)
        {
            m_startPosV3[i] = m_Stars[i].rectTransform.localPosition;
        }
    }

    public override void OnAppear()
    {
        base.OnAppear();

        // Shows the remaining uses over the daily total, for example (2/3).
        m_RemainCount.text = string.Format("({0}/{1})", Util.GetDoubleRewardCount(), Util.DoubleRewardPerDay);

        m_Btn1.SetActive(true);
        m_Btn2.SetActive(true);
        m_StarsRoot.SetActive(false);

        // Registered here and removed in OnDisAppear, so ad results reach this screen only while
        // it is shown.
        SDKManager.Instance.SDKEventRouter.AddEventHandler<string>("VideoAdPresent", OnVideoAdResult);
        SDKManager.Instance.SDKEventRouter.AddEventHandler<string>("VideoAdFailure", OnVideoAdFailed);
    }

    public override void OnDisAppear()
    {
        base.OnDisAppear();
        SDKManager.Instance.SDKEventRouter.RemoveEventHandler<string>("VideoAdPresent", OnVideoAdResult);
        SDKManager.Instance.SDKEventRouter.RemoveEventHandler<string>("VideoAdFailure", OnVideoAdFailed);
    }

    public void OnBtnVideo()
    {
        string videoid = SDKManager.Instance.SDKPlatformArgs.VideoId;
        if (SDKManager.Instance.CheckVideoADReady(videoid))
        {
            SDKManager.Instance.ShowVideoAD(videoid);
        }
        else
        {
            // When no ad is ready, the bonus is skipped and the level restarts directly.
            DisAppear();
            XSingleton<EventManager>.Instance.SendListening(EventEnum.Restart, null);
        }
    }

    public void OnBtnThanks()
    {
        DisAppear();
        XSingleton<EventManager>.Instance.SendListening(EventEnum.Restart, null);
    }

    private void OnVideoAdResult(string state)
    {
        m_Btn1.SetActive(false);
        m_Btn2.SetActive(false);
        m_StarsRoot.SetActive(true);

        // All star callbacks share this counter through their closures. Each landing decrements
        // it, so with three stars it goes 3, 2, 1, 0, and only the last landing runs the payout
        // block.
        int totalCount = m_startPosV3.Length;

        GameManager gm = GameManager.instance;

        for (int i = 0; i < m_startPosV3.Length; ++i)
        {
            m_Stars[i].rectTransform.localPosition = m_startPosV3[i];
            // The fly-out target is random: x lies within half the screen width on either side of
            // centre, and y runs from half the height below centre to 0.4 of the height above.
            float x = UnityEngine.Random.Range(-Screen.width * 0.5f, +Screen.width * 0.5f);
            float y = UnityEngine.Random.Range(-Screen.height * 0.5f, +Screen.height * 0.4f);
            var time = UnityEngine.Random.Range(0.4f, 0.6f);
            RectTransform rt = m_Stars[i].rectTransform;
            rt.DOLocalMove(new Vector3(x, y, 0), time).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                // The second leg reuses the first leg's random duration, so each star takes
                // between 0.8 and 1.2 seconds in total.
                rt.DOLocalMove(m_Diamond.localPosition, time).SetEase(Ease.InQuad).OnComplete(() =>
                {
                    totalCount--;
                    gm.ForceAdd1Diamond();

                    if (totalCount <= 0)
                    {
                        // These 20 gems come on top of the one gem added per star.
                        int diamond = Util.GetDiamond();
                        diamond += 20;
                        Util.SetDiamond(diamond);

                        int dcount = Util.GetDoubleRewardCount();
                        dcount--;
                        Util.SetDoubleRewardCount(dcount);

                        DisAppear();

                        XSingleton<EventManager>.Instance.SendListening(EventEnum.Restart, null);
                    }
                });
            });

        }
    }

    private void OnVideoAdFailed(string msg)
    {
        DisAppear();

        XSingleton<EventManager>.Instance.SendListening(EventEnum.Restart, null);
    }
}
