/*
 * Persistent singleton that tracks how many UPGRADABLES objects are unlocked, stores that level in
 * PlayerPrefs, and sells the next one for diamonds. Awake hides objects past the saved level.
 * DoUpgrade deducts the price, raises the level and raises the newly unlocked object into place.
 * Meanwhile the main camera moves to that object's configured depth and back, and isUpgrading
 * blocks further upgrades until the camera returns.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using DG.Tweening;

public class UpgradeManager : MonoBehaviour
{
    public static UpgradeManager instance;

    public List<GameObject> UPGRADABLES;

    private float price_first = 10;
    private float price_update = 10;
    private float price_mutl = 1;

    private int m_level;
    private int m_price;

    private GameObject lastActivated;

    public bool isUpgrading;

    public int level
    {
        get
        {
            // The level is re-read from PlayerPrefs on every access and capped at the list length;
            // the setter applies the same cap before saving.
            m_level = PlayerPrefs.GetInt("UpgradeManager_level", 0);
            return Mathf.Min(m_level, UPGRADABLES.Count());
        }
        set
        {
            m_level = value;
            var maxLevel = Mathf.Min(m_level, UPGRADABLES.Count());
            PlayerPrefs.SetInt("UpgradeManager_level", maxLevel);
        }
    }

    public int price
    {
        get
        {
            // Price grows linearly at 10 plus 10 per level, so level 0 costs 10 and level 2 costs
            // 30.
            float start = price_first;
            for (int i = 0; i < level; i++)
            {
                start += price_update * price_mutl;
            }
            m_price = (int)start;
            return m_price;
        }
    }

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);

        for (int i = level; i < UPGRADABLES.Count; i++)
        {
            UPGRADABLES[i].SetActive(false);
        }
    }

    public void ResetPositions()
    {
        foreach (GameObject g in UPGRADABLES)
        {
            g.transform.localPosition = Vector3.zero;
        }
    }

    private void UpdateListUpgradable()
    {
        // Uses the freshly raised level, so level 3 selects the third object, at index 2.
        lastActivated = UPGRADABLES[level - 1];

        ResetPositions();
    }

    public void DoUpgrade()
    {
        if (!CanUpgrade())
        {
            return;
        }

        if (isUpgrading)
        {
            return;
        }

        if (GameManager.instance == null)
        {
            return;
        }
        isUpgrading = true;

        GameManager.instance.diamond -= price;
        Util.SetDiamond(GameManager.instance.diamond);
        GameManager.instance.diamondText.text = GameManager.instance.diamond.ToString();

        level++;

        UpdateListUpgradable();

        //启用升级先不给镜头动画
        SmoothCamera2D.instance.enabled = false;
        // Camera following is turned off so this tween controls the camera until the return tween
        // turns it back on.
        GameManager.instance.mMainCamera.transform.DOMoveZ(lastActivated.GetComponent<DecorElementOrder>().cameraPositionZ, 1f);

        //停用用吊桥启用新的吊桥
        lastActivated.gameObject.SetActive(false);

        // The object is dropped 50 units and then tweened back to local y 0 over 2 s.
        lastActivated.transform.localPosition -= Vector3.up * 50f;
        lastActivated.gameObject.SetActive(true);

        //逐渐回位
        lastActivated.transform.DOLocalMoveY(0f, 2).OnComplete(() =>
        {
            isUpgrading = true;
            GameManager.instance.mMainCamera.transform.DOMoveZ(-9.08f, 1f).OnComplete(() =>
            {
                isUpgrading = false;
                SmoothCamera2D.instance.enabled = true;
            });
        });
    }

    public bool CanUpgrade()
    {
        return ((GameManager.instance.diamond >= price));
    }

    public bool sold_out
    {
        get
        {
            return level >= UPGRADABLES.Count();
        }
    }
}
