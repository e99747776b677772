/// <summary>
/// 数值配置表
/// </summary>
public class GlobalForm
{
    //角色速度: 每Speed_Step步提高Speed_Step_Coefficient倍, 不超过最大值
    public static float Role_Speed_Min = 5f;
    /// <summary>
    /// These are mutable statics, not consts, so any code can change a value for the rest of the
    /// run; speed is bounded between 5 and 10.
    /// </summary>
    public static float Role_Speed_Max = 10f;
    public static float Speed_Step = 10f;
    public static float Speed_Step_Coefficient = 0.1f;

    //平台左右偏移范围, 随步数扩大, 不超出Value_Min和Value_Max
    public static float Platform_X_Left_Offset_Min = -1f;
    /// <summary>
    /// Left values mirror the right ones in sign, -1 against 1 and -0.05 against 0.05, inside -3 to
    /// 3.
    /// </summary>
    public static float Platform_X_Left_Offset_Coefficient = -0.05f;
    public static float Platform_X_Right_Offset_Min = 1f;
    public static float Platform_X_Right_Offset_Coefficient = 0.05f;
    public static float Platform_X_Value_Min = -3f;
    public static float Platform_X_Value_Max = 3f;

    //刷新概率: 步数系数 - 已刷出数量系数
    public static float Obstacle_Refresh_Setp_Probability_Coefficient = 0.01f;
    /// <summary>
    /// Every number coefficient is 0.1; crystals alone use a step coefficient of 0.02, twice the
    /// 0.01 of the other three.
    /// </summary>
    public static float Obstacle_Refresh_Number_Probability_Coefficient = 0.1f;
    public static float Perfect_Refresh_Setp_Probability_Coefficient = 0.01f;
    public static float Perfect_Refresh_Number_Probability_Coefficient = 0.1f;
    public static float Crystal_Refresh_Setp_Probability_Coefficient = 0.02f;
    public static float Crystal_Refresh_Number_Probability_Coefficient = 0.1f;
    public static float Move_Platform_Step_Probability_Coefficient = 0.01f;
    public static float Move_Platform_Number_Probability_Coefficient = 0.1f;

    //缩放区域间隔步数
    public static int Size_Reset_Random_Min = 5;
    public static int Size_Reset_Random_Max = 10;

    //道具刷新参数
    public static float Slow_Item_Parm_1 = 0.002f;
    /// <summary>
    /// Shield's first parameter is largest at 0.005, then big size at 0.004, slow and speed at
    /// 0.002; each second parameter is 0.1.
    /// </summary>
    public static float Slow_Item_Parm_2 = 0.1f;
    public static float Speed_Item_Parm_1 = 0.002f;
    public static float Speed_Item_Parm_2 = 0.1f;
    public static float Shield_Item_Parm_1 = 0.005f;
    public static float Shield_Item_Parm_2 = 0.1f;
    public static float Big_Size_Item_Parm_1 = 0.004f;
    public static float Big_Size_Item_Parm_2 = 0.1f;

    //复活倒计时(秒)
    public static int Revive_CD = 5;
}
