/*
 * One platform shop row: Init shows the icon, marks the current selection, decides whether the
 * platform is unlocked and whether to flag it as new. Tapping a row selects an unlocked platform
 * and broadcasts SelectPlatform, which every row hears to update its highlight; a locked row opens
 * UIItemDetail instead.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIPlatformShopItem : MonoBehaviour
{
    public Image mImageRoleIcon; // icon

    public Image mImageSelect;
    public Image mImageNew;
    public Image mImageMask;

    private ItemInfo mData;
    private bool mUnlock = false;
    private bool mIsNew = false;

    public bool IsUnlock
    {
        get { return mUnlock; }
    }

    private void Awake()
    {
        XSingleton<EventManager>.Instance.AddListening(EventEnum.SelectPlatform, RefreshSelectPlatform);
    }

    public void Init(ItemInfo data)
    {
        mData = data;
        mImageRoleIcon.sprite = Resources.Load("Texture2D/UIIcon/" + mData.icon, typeof(Sprite)) as Sprite;

        int currId = Util.GetPlatformIdx();
        if (mData.id == currId)
        {
            mImageSelect.gameObject.SetActive(true);
        }
        else
        {
            mImageSelect.gameObject.SetActive(false);
        }

        switch (mData.type)
        {
            // Non items start unlocked; the next three compare a stored counter with parm, so a
            // Login item with parm 7 unlocks on the seventh day.
            case UnlockType.Non:
                mUnlock = true;
                break;
            case UnlockType.Login:
                int loginDay = Util.GetLoginDays();
                if (loginDay >= mData.parm)
                {
                    mUnlock = true;
                }
                break;
            case UnlockType.BestScore:
                int bestScore = Util.GetBestScore();
                if (bestScore >= mData.parm)
                {
                    mUnlock = true;
                }
                break;
            case UnlockType.PlayGame:
                int playCount = Util.GetPlayTimes();
                if (playCount >= mData.parm)
                {
                    mUnlock = true;
                }
                break;
            case UnlockType.Buy:
                // Bought items unlock once a positive purchase record exists for the id.
                mUnlock = Util.GetGameBuy(mData.id) > 0;
                break;
            case UnlockType.TotalScore:
                // Reward items unlock when the last red task exceeds this item's id.
                int currTask = Util.GetLastTaskRed();
                if (currTask > mData.id)
                {
                    mUnlock = true;
                }
                break;
            default:
                break;
        }

        // Only earned items that have never been used are flagged new; free items never are.
        if(mData.type != UnlockType.Non && mUnlock)
        {
            mIsNew = Util.GetIsUsed(mData.id) == 0;
        }
        
        RefreshState();
    }

    public void OnSelectPlatform()
    {
        if (IsUnlock)
        {
            // Selecting also marks the platform used, so its new flag will not be set on the next
            // Init.
            Util.SetPlatformIdx(mData.id);
            Util.SetIsUsed(mData.id);
            EventParams parm = new EventParams();
            parm.Add(mData.id);
            XSingleton<EventManager>.Instance.SendListening(EventEnum.SelectPlatform, parm);
        }
        else
        {
            UIItemDetail ui = XSingleton<UIManager>.Instance.GetUI<UIItemDetail>();
            // UIItemDetail.Init expects the shop type first and the item second.
            object[] param = new object[2];
            param[0] = ShopItemType.Platform;
            param[1] = mData;
            ui.Init(param);
            ui.Appear();
        }
    }

    public void RefreshSelectPlatform(EventParams parm)
    {
        int currId = Util.GetPlatformIdx();

        // The selected row drops its new flag and mask and records the platform as used; other
        // rows only lose the highlight.
        if (mData.id == currId)
        {
            mImageSelect.gameObject.SetActive(true);
            mImageNew.gameObject.SetActive(false);
            mImageMask.gameObject.SetActive(false);
            Util.SetIsUsed(mData.id);
        }
        else
        {
            mImageSelect.gameObject.SetActive(false);
        }
    }

    public void RefreshState()
    {
        mImageNew.gameObject.SetActive(mIsNew);
        mImageMask.gameObject.SetActive(!mUnlock);
    }

    private void OnDestroy()
    {
        XSingleton<EventManager>.Instance.RemoveListening(EventEnum.SelectPlatform, RefreshSelectPlatform);
    }
}
