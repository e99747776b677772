/*
 * Static helpers for the endless platform game read progress counters from GameManager and tuning
 * values from GlobalForm to give jump timing, sideways offset limits and spawn decisions. Most
 * spawn checks share one pattern: a uniform roll in [0, 1] is compared with a chance that grows
 * with mSteps and shrinks with how many of that kind already spawned. Resize items are scheduled
 * instead, by GetNextResizeStep, which IsSpawnResize and IsMovingPlatform then read. The current
 * level is kept in PlayerPrefs, so it survives restarts.
 */
using System.Collections.Generic;
using UnityEngine;


public class GameHelper
{
	//hand + combox 图标动画阈值
	public static int ComboMax = 8;
	//自动跳 最大跳10步
	public static int AutoJumpStepMax = 10;
	//无广告的道具次数
	public static int NoAdsTimes = 6;

	/// <summary>
	/// Counter shared by every caller of GetPerfectMessage and never reset here.
	/// </summary>
	public static int CountOfStr = 0;
	public static List<string> perfectString = new List<string> { "很好", "棒极了", "完美", "漂亮", "难以置信" };

	//关卡多语言
	public static string m_StringLevel = "关卡 ";
	public static string m_StringPassed = "\n通关了！";


	public static string GetPerfectMessage()
	{
		// Incremented before indexing, so the first call returns index 1, not 0.
		CountOfStr++;
		return perfectString[CountOfStr % perfectString.Count];
	}

	/// <summary>
	/// Returns half the time of one step, zDistance / speed. For example, a speed of 10 and a
	/// zDistance of 5 give 0.5, so 0.25 is returned. Auto-jump overrides flag, and a flag below 1
	/// keeps Role_Speed_Min.
	/// </summary>
	public static float GetRoleSpeed(float flag)
	{
		//无尽
		float roleSpeed = GlobalForm.Role_Speed_Min;
		//在自动跳阶段 速度超快
		if (GameManager.mAutoJumpSteps > 0)
		{
			roleSpeed = GlobalForm.Role_Speed_Min * (1 + GameManager.mSteps / GlobalForm.Speed_Step * GlobalForm.Speed_Step_Coefficient);
			// Auto-jump is four times the normal scaled speed, still capped by Role_Speed_Max
			// below.
			roleSpeed *= 4;
			roleSpeed = Mathf.Min(roleSpeed, GlobalForm.Role_Speed_Max);
		}
		//普通模式
		else if (flag == 1)
		{
			roleSpeed = GlobalForm.Role_Speed_Min * (1 + GameManager.mSteps / GlobalForm.Speed_Step * GlobalForm.Speed_Step_Coefficient);
			roleSpeed = Mathf.Min(roleSpeed, GlobalForm.Role_Speed_Max);
		}
		//会心一击 加速
		else if (flag > 1)
		{
			roleSpeed = GlobalForm.Role_Speed_Min * (1 + GameManager.mSteps / GlobalForm.Speed_Step * GlobalForm.Speed_Step_Coefficient);
			roleSpeed *= flag;
			roleSpeed = Mathf.Min(roleSpeed, GlobalForm.Role_Speed_Max);
		}

		float stepTime = GameManager.zDistance / roleSpeed;
		return stepTime * 0.5f;
	}

	public static float GetXOffMin()
	{
		// Grows with mSteps, clamped at Platform_X_Value_Min so the range cannot pass that bound.
		float min = GlobalForm.Platform_X_Left_Offset_Min + GameManager.mSteps * GlobalForm.Platform_X_Left_Offset_Coefficient;
		min = Mathf.Max(min, GlobalForm.Platform_X_Value_Min);
		return min;
	}

	public static float GetXOffMax()
	{
		float max = GlobalForm.Platform_X_Right_Offset_Min + GameManager.mSteps * GlobalForm.Platform_X_Right_Offset_Coefficient;
		max = Mathf.Min(max, GlobalForm.Platform_X_Value_Max);
		return max;
	}

	public static bool IsSpawnThorns()
	{
		float n1 = UnityEngine.Random.Range(0f, 1f);
		// A chance at or below zero never spawns unless the roll is exactly 0; every thorn already
		// counted lowers the next chance.
		float n2 = GameManager.mSteps * GlobalForm.Obstacle_Refresh_Setp_Probability_Coefficient - GameManager.mThornsCount * GlobalForm.Obstacle_Refresh_Number_Probability_Coefficient;
		if (n1 <= n2)
		{
			return true;
		}
		return false;
	}

	public static bool IsSpawnPerfect()
	{
		float n1 = UnityEngine.Random.Range(0f, 1f);
		float n2 = GameManager.mSteps * GlobalForm.Perfect_Refresh_Setp_Probability_Coefficient - GameManager.mPerfectCount * GlobalForm.Perfect_Refresh_Number_Probability_Coefficient;
		if (n1 <= n2)
		{
			return true;
		}
		return false;
	}

	public static bool IsSpawnDiamond()
	{
		float n1 = UnityEngine.Random.Range(0f, 1f);
		float n2 = GameManager.mSteps * GlobalForm.Crystal_Refresh_Setp_Probability_Coefficient - GameManager.mDiamondCount * GlobalForm.Crystal_Refresh_Number_Probability_Coefficient;
		if (n1 <= n2)
		{
			return true;
		}
		return false;
	}

	public static bool IsSpawnResize(int idx)
	{
		// Only the single index scheduled by GetNextResizeStep passes.
		if (idx == GameManager.mNextResizeItemStep)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 随机下一个缩放区域
	/// </summary>
	public static void GetNextResizeStep()
    {
        // The integer Random.Range excludes its max. With Platform.Index 30, Min 5 and Max 10, the
        // next resize lands on 35 to 39.
        int addCount = Random.Range(GlobalForm.Size_Reset_Random_Min, GlobalForm.Size_Reset_Random_Max);
        GameManager.mNextResizeItemStep =
            Platform.Index +
            addCount;
    }

	public static bool IsMovingPlatform()
	{
		float pro = Random.Range(0f, 1f);

		float n2 = GameManager.mSteps * GlobalForm.Move_Platform_Step_Probability_Coefficient - GameManager.mMovePlatformCount * GlobalForm.Move_Platform_Number_Probability_Coefficient;
		if (pro > n2)
		{
			return false;
		}
		// Keeps a moving platform off the step reserved for a resize item.
		if (Platform.Index == GameManager.mNextResizeItemStep)
		{
			return false;
		}
		return true;
	}

	//慢镜头
	public static  bool IsSpawnSlowItem()
	{
		float pro = Random.Range(0f, 1f);
		// No chance until mSteps passes 100. For example, 150 steps, Parm_1 0.002 and no slow
		// items spawned give 0.1; the clamp turns negatives into 0.
		float step = (GameManager.mSteps - 100) * GlobalForm.Slow_Item_Parm_1 - GameManager.mSlowCount * GlobalForm.Slow_Item_Parm_2;
        step = Mathf.Max(0f, step);
		if (pro <= step)
		{
			return true;
		}
		return false;
	}
	//加速
	public static bool IsSpawnSpeedUpItem()
	{
		float pro = Random.Range(0f, 1f);
		float step = (GameManager.mSteps - 100) * GlobalForm.Speed_Item_Parm_1 - GameManager.mSpeedCount * GlobalForm.Speed_Item_Parm_2;
		step = Mathf.Max(0f, step);
		if (pro <= step)
		{
			return true;
		}
		return false;
	}
	//护盾
	public static bool IsSpawnShieldItem()
	{
		float pro = Random.Range(0f, 1f);
		// Shields start after 20 steps and big-size items after 50, with the same clamp.
		float step = (GameManager.mSteps - 20) * GlobalForm.Shield_Item_Parm_1 - GameManager.mShieldCount * GlobalForm.Shield_Item_Parm_2;
        step = Mathf.Max(0f, step);
		if (pro <= step)
		{
			return true;
		}
		return false;
	}
	//大小圈
	public static bool IsSpawnBigSizeItem()
	{
		float pro = Random.Range(0f, 1f);
		float step = (GameManager.mSteps - 50) * GlobalForm.Big_Size_Item_Parm_1 - GameManager.mBigSizeCount * GlobalForm.Big_Size_Item_Parm_2;
		step = Mathf.Max(0f, step);
        if (pro <= step)
		{
			return true;
		}
		return false;
	}

	public static int GetNumberOfPlatform()
    {
        return GetNumberOfPlatform(ENDLESS_LEVEL);
    }

	public static int GetNumberOfPlatform(int level)
	{
		// Level 1 gives 30 platforms, and each further level adds 10.
		return 20 + level * 10;
	}

	/// <summary>
	/// 关卡
	/// </summary>
	public static int ENDLESS_LEVEL
	{
		get { 
			// Defaults to 1 when no level was saved; each set writes to disk at once with Save.
			return PlayerPrefs.GetInt ("ENDLESS_LEVEL", 1);
		}
		set { 
			PlayerPrefs.SetInt ("ENDLESS_LEVEL", value);
			PlayerPrefs.Save (); 
		}
	}

	public static void SetLevelEndless(int l)
	{
		ENDLESS_LEVEL = l;
	}

}
