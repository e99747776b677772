/*
 * Lists every platform as a shop row, counts the unlocked ones into a progress bar, and destroys
 * the rows on hide so the next Init rebuilds them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIPlatformShop : UIBase
{
    public RectTransform mContent;
    public Image mRateIn;
    public Text mTextRate;

    public override void Init(object[] parameters)
    {
        base.Init(parameters);

        // Create the rows.
        int total = PlatformForm.mPlatformDict.Count;
        int currNum = 0;
        foreach (KeyValuePair<int, ItemInfo> kvp in PlatformForm.mPlatformDict)
        {
            GameObject cellPrefab = Resources.Load<GameObject>("Prefab/UI/UIPlatformShopItem");
            GameObject cell = GameObject.Instantiate<GameObject>(cellPrefab);
            // Reparenting keeps the world transform, so rotation and scale are reset to fit the
            // content.
            cell.transform.parent = mContent;
            cell.transform.localRotation = Quaternion.identity;
            cell.transform.localScale = Vector3.one;

            UIPlatformShopItem itemCell = cell.GetComponent<UIPlatformShopItem>();
            itemCell.Init(kvp.Value);

            if (itemCell.IsUnlock)
            {
                currNum++;
            }
        }

        // With 3 of 8 platforms unlocked the bar fills to 0.375 and the text reads 3/8.
        float rate = (currNum * 1.0f) / (total * 1.0f);
        mRateIn.fillAmount = rate;
        mTextRate.text = currNum + "/" + total;
    }

    public override void OnAppear()
    {
        base.OnAppear();
    }

    public override void OnDisAppear()
    {
        base.OnDisAppear();
        // Each Init appends a full set of rows, so these must be cleared first.
        for (int i = mContent.childCount - 1; i >= 0; i--)
        {
            Destroy(mContent.GetChild(i).gameObject);
        }
    }

    public void OnCloseShop()
    {
        // Closing hides the manager's shop instance and shows the start screen.
        UIPlatformShop platformUI = XSingleton<UIManager>.Instance.GetUI<UIPlatformShop>();
        platformUI.DisAppear();

        UIStart start = XSingleton<UIManager>.Instance.GetUI<UIStart>();
        start.Appear();
    }
}
