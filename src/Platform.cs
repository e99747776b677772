using UnityEngine;

/// <summary>
/// 关卡中的一个平台
/// </summary>
public class Platform : MonoBehaviour
{
    //已生成的平台数
    public static int Index = 0;

    //平台上是否有钻石
    public bool mHasDiamond;
}
