/*
 * Runs the revive offer after a loss. A per-second countdown from GlobalForm.Revive_CD restarts
 * the level at zero, a restart button restarts at once, and a revive button shows a video ad.
 * Every ad outcome, including an ad that is not ready, is sent as a Revive event carrying an
 * AdResult value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameExtension;

public class UIRevive : UIBase
{
    public Text TextTime;

    public override void OnAppear()
    {
        base.OnAppear();
        TextTime.text = GlobalForm.Revive_CD.ToString();
        // Started by name so that the string overload of StopCoroutine in OnDisAppear and
        // OnBtnRevive can halt it.
        StartCoroutine("CountDown", GlobalForm.Revive_CD);

        SDKManager.Instance.SDKEventRouter.AddEventHandler<string>("VideoAdPresent", OnVideoAdResult);
        SDKManager.Instance.SDKEventRouter.AddEventHandler<string>("VideoAdFailure", OnVideoAdFailed);
    }

    public override void OnDisAppear()
    {
        base.OnDisAppear();
        StopCoroutine("CountDown");

        SDKManager.Instance.SDKEventRouter.RemoveEventHandler<string>("VideoAdPresent", OnVideoAdResult);
        SDKManager.Instance.SDKEventRouter.RemoveEventHandler<string>("VideoAdFailure", OnVideoAdFailed);
    }

    IEnumerator CountDown(int m_time)
    {
        // The text shows the seconds left. With a value of 5 it reads 5, 4 and on down to 0, one
        // second apart, and Restart fires on the tick that reaches 0. A start value of 0 or less
        // never fires it.
        while (m_time > 0)
        {
            yield return new WaitForSeconds(1);
            m_time--;
            TextTime.text = m_time.ToString();
            if (m_time <= 0)
                XSingleton<EventManager>.Instance.SendListening(EventEnum.Restart, null);
        }
    }

    public void OnBtnRevive()
    {
        // Stopping the timer first keeps it from restarting the level while the ad plays.
        StopCoroutine("CountDown");
        string videoid = SDKManager.Instance.SDKPlatformArgs.VideoId;
        if (SDKManager.Instance.CheckVideoADReady(videoid))
        {
            SDKManager.Instance.ShowVideoAD(videoid);
        }
        else
        {
            // When no ad can be shown, Revive listeners receive NoReady instead of an ad result.
            EventParams param = new EventParams();
            param.Add(AdResult.NoReady);
            XSingleton<EventManager>.Instance.SendListening(EventEnum.Revive, param);
        }
    }

    public void OnBtnRestart()
    {
        XSingleton<EventManager>.Instance.SendListening(EventEnum.Restart, null);
    }

    private void OnVideoAdResult(string state)
    {
        EventParams param = new EventParams();
        param.Add(AdResult.Finished);
        XSingleton<EventManager>.Instance.SendListening(EventEnum.Revive, param);
    }

    private void OnVideoAdFailed(string msg)
    {
        EventParams param = new EventParams();
        param.Add(AdResult.Failed);
        XSingleton<EventManager>.Instance.SendListening(EventEnum.Revive, param);
    }
}
