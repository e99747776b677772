using UnityEngine;

/// <summary>
/// 跟随镜头, 升级装饰时暂停
/// </summary>
public class SmoothCamera2D : MonoBehaviour
{
    public static SmoothCamera2D instance;

    void Awake()
    {
        instance = this;
    }
}
