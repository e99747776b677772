/*
 * Shows one locked shop item's icon, its unlock condition and progress, and for buyable items a
 * buy button that spends diamonds. Init must receive the shop type and the ItemInfo before Appear,
 * since OnAppear reads both.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemDetail : UIBase
{
    public Image mImageItem;
    public Image mImageWaitRate;
    public Button mButtonBuy;
    public Text mTextRate;
    public Text mTextDetail;
    public Text mTextParm;

    private ItemInfo mItemData;
    private ShopItemType mType;

    public override void Init(object[] parameters)
    {
        base.Init(parameters);
        mType = (ShopItemType)parameters[0];
        mItemData = (ItemInfo)parameters[1];
    }

    public override void OnAppear()
    {
        base.OnAppear();

        mImageItem.sprite = Resources.Load("Texture2D/UIIcon/" + mItemData.icon, typeof(Sprite)) as Sprite;
        // Buy items show the price from parm; other items format desc with parm, so desc is
        // expected to carry a {0} slot.
        if (mItemData.type == UnlockType.Buy)
        {
            mTextDetail.gameObject.SetActive(false);
            mButtonBuy.gameObject.SetActive(true);
            mTextParm.text = mItemData.parm.ToString();
        }
        else
        {
            mTextDetail.gameObject.SetActive(true);
            mButtonBuy.gameObject.SetActive(false);
            mTextDetail.text = string.Format(mItemData.desc, mItemData.parm);
        }

        // The progress counter is picked by unlock type; types not listed keep 0.
        int currParm = 0;
        int parm = mItemData.parm;
        switch (mItemData.type)
        {
            case UnlockType.Login:
                currParm = Util.GetLoginDays();
                break;
            case UnlockType.BestScore:
                currParm = Util.GetBestScore();
                break;
            case UnlockType.PlayGame:
                currParm = Util.GetPlayTimes();
                break;
            case UnlockType.Buy:
                currParm = Util.GetDiamond();
                break;
            default:
                break;
        }

        mTextRate.text = currParm + "/" + parm;

        // For a Login item needing 7 days after 3 logins, the text reads 3/7 and the bar fills to
        // about 0.43.
        float rate = (currParm * 1.0f) / (parm * 1.0f);
        mImageWaitRate.fillAmount = rate;
    }

    public override void OnDisAppear()
    {
        base.OnDisAppear();
    }

    public void OnBtnClose()
    {
        // Closing goes through the manager's UIItemDetail instance rather than this reference.
        UIItemDetail ui = XSingleton<UIManager>.Instance.GetUI<UIItemDetail>();
        ui.DisAppear();
    }

    public void OnBtnBuy()
    {
        int currDiamo = Util.GetDiamond();
        int parm = mItemData.parm;
        // With too few diamonds nothing changes and the panel stays open.
        if (currDiamo >= parm)
        {
            currDiamo -= parm;
            Util.SetDiamond(currDiamo);
            Util.SetGameBuy(mItemData.id);
            // Role purchases set the role index; anything else is treated as a platform, and the
            // matching selection event lets listening shop rows refresh.
            if (mType == ShopItemType.Role)
            {
                Util.SetRoleIdx(mItemData.id);
                EventParams parm1 = new EventParams();
                parm1.Add(mItemData.id);
                XSingleton<EventManager>.Instance.SendListening(EventEnum.SelectRole, parm1);
            }
            else
            {
                Util.SetPlatformIdx(mItemData.id);
                EventParams parm1 = new EventParams();
                parm1.Add(mItemData.id);
                XSingleton<EventManager>.Instance.SendListening(EventEnum.SelectPlatform, parm1);
            }

            OnBtnClose();
        }
    }

}
