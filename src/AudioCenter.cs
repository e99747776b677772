/*
 * Plays a sound effect by id when the saved sound setting is on: the id indexes SoundPaths, and
 * that prefab is loaded and spawned through SimplePool.
 */
using UnityEngine;

/// <summary>
/// 音效播放: 从对象池取出对应的SoundClip播放
/// </summary>
public class AudioCenter
{
    public const int SoundGetGift = 0;
    public const int SoundOpenGift = 1;
    public const int SoundNewRecrod = 2;

    //音效预制体路径, 下标为音效id
    public static readonly string[] SoundPaths = { "Prefab/Sound/SoundGetGift", "Prefab/Sound/SoundOpenGift", "Prefab/Sound/SoundNewRecrod" };

    public static void playSound(int soundId)
    {
        if (!Util.CanSound)
        {
            return;
        }
        SimplePool.Spawn(Resources.Load<GameObject>(SoundPaths[soundId]));
    }
}
