/*
 * One role slot in the role shop. Init loads its icon, then uses the item's unlock type and the
 * player's saved counters to decide whether it is unlocked and newly unlocked, and shows the
 * select, new and lock overlays. Tapping an unlocked slot saves it as the chosen role and
 * broadcasts SelectRole. Every slot listens for that event, registered in Awake and removed in
 * OnDestroy, and moves its selection mark. Tapping a locked slot opens the item detail screen
 * instead.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIRoleShopItem : MonoBehaviour
{
    public Image mImageRoleIcon;
    public Image mImageSelect;
    public Image mImageNew;
    public Image mImageMask;

    private ItemInfo mData;
    private bool mUnlock;
    private bool mIsNew;

    public bool IsUnlock
    {
        get {
            return mUnlock;
        }
    }
    
    void Awake ()
    {
        XSingleton<EventManager>.Instance.AddListening(EventEnum.SelectRole, RefreshSelectRole);
    }

	public void Init(ItemInfo data)
    {
        mData = data;
        // The icon is loaded by name from the Texture2D/UIIcon Resources folder; if no sprite is
        // found, the as cast leaves it null.
        mImageRoleIcon.sprite = Resources.Load("Texture2D/UIIcon/" + mData.icon, typeof(Sprite)) as Sprite;
        int roleidx = Util.GetRoleIdx();
        if (mData.id == roleidx)
        {
            mImageSelect.gameObject.SetActive(true);
        }
        else
        {
            mImageSelect.gameObject.SetActive(false);
        }

        // Threshold types unlock once the saved counter reaches parm; for example, Login with parm
        // 3 unlocks on the third login day. Buy unlocks when the recorded purchase count for this
        // id is above zero.
        switch(data.type)
        {
            case UnlockType.Non: 
                mUnlock = true;
                break;
            case UnlockType.Login:
                int totalLogin = Util.GetLoginDays();
                if (totalLogin >= data.parm)
                {
                    mUnlock = true;
                }
                break;
            case UnlockType.BestScore:
                int best = Util.GetBestScore();
                if (best >= data.parm)
                {
                    mUnlock = true;
                }
                break;
            case UnlockType.PlayGame:
                int playtimes = Util.GetPlayTimes();
                if (playtimes >= data.parm)
                {
                    mUnlock = true;
                }
                break;
            case UnlockType.Buy:
                mUnlock = Util.GetGameBuy(mData.id) > 0;
                break;
            case UnlockType.TotalScore:
                int totalscore = Util.GetTotalScore();
                if (totalscore >= data.parm)
                {
                    mUnlock = true;
                }
                break;
        }

        // Only unlocked items that needed a condition can be new, and such an item stays new until
        // its id is marked used.
        if (mData.type != UnlockType.Non && mUnlock)
        {
            mIsNew = Util.GetIsUsed(mData.id) == 0;
        }

        RefreshState();
    }

    public void OnSelectRole()
    {
        if (IsUnlock)
        {
            Util.SetRoleIdx(mData.id);
            Util.SetIsUsed(mData.id);

            EventParams parm = new EventParams();
            parm.Add(mData.id);
            XSingleton<EventManager>.Instance.SendListening(EventEnum.SelectRole, parm);
        }
        else
        {
            UIItemDetail itemdetailUI = XSingleton<UIManager>.Instance.GetUI<UIItemDetail>();
            itemdetailUI.Init(new object[] { ShopItemType.Role, mData });
            itemdetailUI.Appear();
        }
    }

    /// <summary>
    /// Runs in every slot on each SelectRole event and reads the saved role index rather than the
    /// event payload; the selected slot also clears its new and mask overlays and marks itself
    /// used.
    /// </summary>
    public void RefreshSelectRole(EventParams parm)
    {
        int roleidx = Util.GetRoleIdx();
        if (mData.id == roleidx)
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

    void OnDestroy()
    {
        XSingleton<EventManager>.Instance.RemoveListening(EventEnum.SelectRole, RefreshSelectRole);
    }
}
