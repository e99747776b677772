/*
 * Shows progress toward the current green or red task, chosen by mIsRed. Green tasks come from
 * role data and red tasks from platform data, each indexed by a saved last-task id. The widget
 * refreshes when enabled and on each RefreshTaskUI event. It animates a fill bar to progress over
 * target, writes the progress/target text, and opens the gift box screen once the task is
 * complete. The static IsOpenGiftBox flag stops a second gift box from opening while one is
 * already open.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UITask : MonoBehaviour
{
    public Image mImageProgress;
    public Text mTextDesc;
    public bool mIsRed;

    private ItemInfo mCurrTaskInfo;
    private bool mIsTaskComplete;
    private int mCurrProgress;
	
    void OnEnable()
    {
        XSingleton<EventManager>.Instance.AddListening(EventEnum.RefreshTaskUI, RefreshUI);
        RefreshUI();
    }

    void OnDisable()
    {
        XSingleton<EventManager>.Instance.RemoveListening(EventEnum.RefreshTaskUI, RefreshUI);
    }

	private void CheckTaskIsComplete()
    {
        mIsTaskComplete = false;
        int curridx = Util.GetLastTaskGreen();

        if(mIsRed)
        {
            curridx = Util.GetLastTaskRed();

            //检测任务进度.超出红色任务结尾.隐藏掉
            if (curridx > PlatformForm.LastTaskID)
            {
                // Once the saved id passes the last task, the widget hides itself, and RefreshUI
                // then stops because the object is no longer active.
                transform.gameObject.SetActive(false);
                return;
            }
            else
            {
                mCurrTaskInfo = PlatformForm.GetPlatformInfoByID(curridx);
            }
        }
        else
        {
            //检测任务进度.超出绿色任务结尾.隐藏掉
            if (curridx > RoleForm.LastTaskID)
            {
                transform.gameObject.SetActive(false);
                return;
            }
            else
            {
                mCurrTaskInfo = RoleForm.GetRoleInfoByID(curridx);
            }
        }

        // Only the four counter types update progress; for example, BestScore 120 against parm 100
        // marks the task complete.
        switch (mCurrTaskInfo.type)
        {
            case UnlockType.Login:
                mCurrProgress = Util.GetLoginDays();
                if (mCurrProgress >= mCurrTaskInfo.parm)
                {
                    mIsTaskComplete = true;
                }
                break;
            case UnlockType.BestScore:
                mCurrProgress = Util.GetBestScore();
                if (mCurrProgress >= mCurrTaskInfo.parm)
                {
                    mIsTaskComplete = true;
                }
                break;
            case UnlockType.PlayGame:
                mCurrProgress = Util.GetPlayTimes();
                if (mCurrProgress >= mCurrTaskInfo.parm)
                {
                    mIsTaskComplete = true;
                }
                break;
            case UnlockType.TotalScore:
                mCurrProgress = Util.GetTotalScore();
                if (mCurrProgress >= mCurrTaskInfo.parm)
                {
                    mIsTaskComplete = true;
                }
                break;
        }
    }

    private void RefreshUI(EventParams parm = null)
    {
        CheckTaskIsComplete();
        if (!gameObject.activeSelf)
            return;

        // The fill fraction is progress over target; for example, 3 of 5 play times gives 0.6.
        float value = (float)mCurrProgress / (float)mCurrTaskInfo.parm;
        mImageProgress.DOFillAmount(value, 0.5f).OnComplete(()=> {
            // The gift box check runs only after the 0.5 s fill animation completes, not
            // immediately.
            if(mIsTaskComplete && !UIManager.IsOpenGiftBox)
            {
                UIManager.IsOpenGiftBox = true;
                
                UIGiftBox uiGift = XSingleton<UIManager>.Instance.GetUI<UIGiftBox>();
                uiGift.Init(new object[] { mIsRed, mCurrTaskInfo.id });
                uiGift.Appear();
            }
        });

        mTextDesc.text = mCurrProgress.ToString() + "/" + mCurrTaskInfo.parm.ToString();
    }
}
