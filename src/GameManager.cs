/*
 * Holds the diamonds and the counters that GameHelper reads, and plays a level: StartTheGame lays
 * out the platforms, the role lands on the next one every two half-steps of GameHelper.GetRoleSpeed,
 * a miss offers the revive, the last platform passes the level, and Restart banks the score.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    //步数 自动跳步数
    public static int mSteps = 0;
    public static int mAutoJumpSteps = 0;
    //平台之间的距离
    public static float zDistance = 5f;
    //各类物品已生成的数量
    public static int mThornsCount = 0;
    public static int mPerfectCount = 0;
    public static int mDiamondCount = 0;
    public static int mMovePlatformCount = 0;
    public static int mSlowCount = 0;
    public static int mSpeedCount = 0;
    public static int mShieldCount = 0;
    public static int mBigSizeCount = 0;
    public static int mNextResizeItemStep = 0;

    public Text diamondText;
    public Camera mMainCamera;
    //落点离平台中心不超过宽度的一半才算站稳
    public float mPlatformWidth = 1.6f;
    //滑动一个像素角色移动的距离
    public float mSwipeScale = 0.01f;

    /// <summary>
    /// The role's x in the level's local space; OnLand compares it with the platform's
    /// localPosition.x, and drags and revives move it.
    /// </summary>
    public float mRoleX = 0f;
    public List<Platform> mPlatforms = new List<Platform>();

    /// <summary>
    /// mIsRunning spans a level from StartTheGame to OnRestart; mIsJumping only gates input and the
    /// landing timer, so a miss clears it while the level stays up.
    /// </summary>
    private bool mIsRunning = false;
    private bool mIsJumping = false;
    private float mJumpTime = 0f;
    private bool mIsTouching = false;
    private float mTouchX = 0f;
    private GameObject mLevelRoot;

    /// <summary>
    /// 钻石数, 即存档中的数量
    /// </summary>
    public int diamond
    {
        // Each read and write goes through Util to PlayerPrefs, so adding one reads the stored
        // total and writes it back plus one.
        get { return Util.GetDiamond(); }
        set { Util.SetDiamond(value); }
    }

    void Awake()
    {
        instance = this;
        Util.CountLoginDay();
        // Registered here and removed in OnDestroy, so events sent after this object is destroyed
        // do not reach it.
        XSingleton<EventManager>.Instance.AddListening(EventEnum.Revive, OnRevive);
        XSingleton<EventManager>.Instance.AddListening(EventEnum.Restart, OnRestart);
    }

    void OnDestroy()
    {
        XSingleton<EventManager>.Instance.RemoveListening(EventEnum.Revive, OnRevive);
        XSingleton<EventManager>.Instance.RemoveListening(EventEnum.Restart, OnRestart);
    }

    void Start()
    {
        XSingleton<UIManager>.Instance.GetUI<UIMain>().Appear();
        XSingleton<UIManager>.Instance.GetUI<UIStart>().Appear();
        diamondText.text = diamond.ToString();
    }

    public void ForceAdd1Diamond()
    {
        diamond += 1;
        diamondText.text = diamond.ToString();
    }

    public void StartTheGame()
    {
        if (mIsRunning)
        {
            return;
        }
        XSingleton<UIManager>.Instance.GetUI<UITeach>().DisAppear();
        XSingleton<UIManager>.Instance.GetUI<UIStart>().DisAppear();
        Util.AddPlayTimes();

        mSteps = 0;
        mAutoJumpSteps = 0;
        mThornsCount = mPerfectCount = mDiamondCount = mMovePlatformCount = 0;
        mSlowCount = mSpeedCount = mShieldCount = mBigSizeCount = 0;
        Platform.Index = 0;

        EventParams parm = new EventParams();
        parm.Add(true);
        XSingleton<EventManager>.Instance.SendListening(EventEnum.RefreshLevelUI, parm);

        //生成关卡: 每个平台按角色到达它时的步数随机位置和钻石
        mLevelRoot = new GameObject("Level");
        int count = GameHelper.GetNumberOfPlatform();
        for (int i = 0; i < count; i++)
        {
            // mSteps is set to each platform's index so the GameHelper calls see the step at which
            // the role reaches it; it returns to 0 before play.
            mSteps = i;
            GameObject go = new GameObject("Platform" + i);
            go.transform.parent = mLevelRoot.transform;
            // Platform i sits at z = i * zDistance, e.g. platform 3 at z 15 with the default 5, at
            // a random x between the GameHelper bounds.
            go.transform.localPosition = new Vector3(Random.Range(GameHelper.GetXOffMin(), GameHelper.GetXOffMax()), 0f, i * zDistance);
            Platform platform = go.AddComponent<Platform>();
            if (GameHelper.IsSpawnDiamond())
            {
                platform.mHasDiamond = true;
                mDiamondCount++;
            }
            mPlatforms.Add(platform);
            Platform.Index++;
        }
        mSteps = 0;

        mRoleX = 0f;
        mJumpTime = 0f;
        mIsRunning = true;
        mIsJumping = true;
    }

    void Update()
    {
        if (!mIsJumping)
        {
            return;
        }

        //左右滑动控制角色
        if (Input.GetMouseButton(0) && !UIEx.IsCursorOnUI())
        {
            if (mIsTouching)
            {
                mRoleX += (Input.mousePosition.x - mTouchX) * mSwipeScale;
            }
            mIsTouching = true;
            mTouchX = Input.mousePosition.x;
        }
        else
        {
            mIsTouching = false;
        }

        mJumpTime += Time.deltaTime;
        if (mJumpTime >= GameHelper.GetRoleSpeed(1) * 2f)
        {
            mJumpTime = 0f;
            OnLand();
        }
    }

    private void OnLand()
    {
        // mSteps indexes the platform being landed on; it stays below Count because reaching Count
        // stops jumping further down.
        Platform platform = mPlatforms[mSteps];
        // Half the width is the tolerance: at 1.6, a role at 0.5 over a platform at -0.2 is 0.7
        // off and stands; over -0.4 it is 0.9 off and misses.
        if (Mathf.Abs(mRoleX - platform.transform.localPosition.x) > mPlatformWidth * 0.5f)
        {
            //没踩中 弹出复活
            mIsJumping = false;
            XSingleton<UIManager>.Instance.GetUI<UIRevive>().Appear();
            return;
        }

        mSteps++;
        EventParams parm = new EventParams();
        // UpdateSteps carries the new mSteps as an int, the number of platforms stood on so far.
        parm.Add(mSteps);
        XSingleton<EventManager>.Instance.SendListening(EventEnum.UpdateSteps, parm);

        if (platform.mHasDiamond)
        {
            platform.mHasDiamond = false;
            ForceAdd1Diamond();
        }

        if (mSteps >= mPlatforms.Count)
        {
            //通关 进入下一关
            mIsJumping = false;
            GameHelper.SetLevelEndless(GameHelper.ENDLESS_LEVEL + 1);
            // With double rewards left today the passed-reward screen opens and the level is left
            // running for a later Restart event to end; otherwise it ends at once.
            if (Util.GetDoubleRewardCount() > 0)
            {
                XSingleton<UIManager>.Instance.GetUI<UIPassedReward>().Appear();
            }
            else
            {
                OnRestart(null);
            }
        }
    }

    private void OnRevive(EventParams parm)
    {
        if (!mIsRunning)
        {
            return;
        }
        // The first value must be an AdResult; any result but Finished ends the run.
        if (parm.Get<AdResult>(0) == AdResult.Finished)
        {
            //从没踩中的平台继续
            XSingleton<UIManager>.Instance.GetUI<UIRevive>().DisAppear();
            // mSteps was not advanced on the miss, so the role is put on that platform's x with a
            // full interval to land on it again.
            mRoleX = mPlatforms[mSteps].transform.localPosition.x;
            mJumpTime = 0f;
            mIsJumping = true;
        }
        else
        {
            OnRestart(null);
        }
    }

    private void OnRestart(EventParams parm)
    {
        // Ends each level once; the parameter is never read, so callers pass null.
        if (!mIsRunning)
        {
            return;
        }
        XSingleton<UIManager>.Instance.GetUI<UIRevive>().DisAppear();
        mIsRunning = false;
        mIsJumping = false;
        mPlatforms.Clear();
        Destroy(mLevelRoot);

        //结算: 本局步数计入总分, 超过最高分则显示新纪录
        int score = mSteps;
        Util.ForceSetTotalScore(Util.GetTotalScore() + score);
        diamondText.text = diamond.ToString();
        // A tie with the best score is not a record and shows the start screen.
        if (score > Util.GetBestScore())
        {
            Util.SetBestScore(score);
            UINewRecord uiNewRecord = XSingleton<UIManager>.Instance.GetUI<UINewRecord>();
            uiNewRecord.Init(new object[] { score });
            uiNewRecord.Appear();
        }
        else
        {
            XSingleton<UIManager>.Instance.GetUI<UIStart>().Appear();
        }
    }
}
