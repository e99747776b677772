using UnityEngine;

/// <summary>
/// 可升级的装饰, 升级时镜头移到cameraPositionZ
/// </summary>
public class DecorElementOrder : MonoBehaviour
{
    public float cameraPositionZ;
}
