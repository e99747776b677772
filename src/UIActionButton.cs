/*
 * Slides one settings-menu button down when the set menu opens and back when it closes, and
 * toggles its state image on refresh according to Type. Start records the resting height and
 * subscribes to three events, which OnDestroy removes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIActionButton : MonoBehaviour
{
    public Image ImageState;
    public float YMoveDis;
    public ActionButtonType Type;

    private Transform mThisTransform;
    private float mSrcY;

    private void Start()
    {
        mThisTransform = transform;
        mSrcY = mThisTransform.localPosition.y;
        OnRefreshState(null);

        XSingleton<EventManager>.Instance.AddListening(EventEnum.OpenSetMenu, OnOpenSetMenu);
        XSingleton<EventManager>.Instance.AddListening(EventEnum.CloseSetMenu, OnCloseSetMenu);
        XSingleton<EventManager>.Instance.AddListening(EventEnum.RefreshSetMenu, OnRefreshState);
    }

    private void OnDestroy()
    {
        XSingleton<EventManager>.Instance.RemoveListening(EventEnum.OpenSetMenu, OnOpenSetMenu);
        XSingleton<EventManager>.Instance.RemoveListening(EventEnum.CloseSetMenu, OnCloseSetMenu);
        XSingleton<EventManager>.Instance.RemoveListening(EventEnum.RefreshSetMenu, OnRefreshState);
    }

    private void OnOpenSetMenu(EventParams parm)
    {
        // The target is computed from the saved mSrcY, not the current position, so repeated opens
        // do not stack; with mSrcY 100 and YMoveDis 150 the button tweens to -50 over 0.5 s.
        mThisTransform.DOLocalMoveY(mSrcY - YMoveDis, 0.5f).SetEase(Ease.OutCirc);
    }

    private void OnCloseSetMenu(EventParams parm)
    {
        mThisTransform.DOLocalMoveY(mSrcY, 0.5f).SetEase(Ease.OutCirc);
    }

    private void OnRefreshState(EventParams parm)
    {
        // Ads shows the image when HasAdsPay is true; Shake and Voice show it when their feature
        // is off; other types leave it as it is.
        switch (Type)
        {
            case ActionButtonType.Ads:
                ImageState.gameObject.SetActive(Util.HasAdsPay);
                break;
            case ActionButtonType.Shake:
                ImageState.gameObject.SetActive(!Util.CanVibrate);
                break;
            case ActionButtonType.Voice:
                ImageState.gameObject.SetActive(!Util.CanSound);
                break;
            default:
                break;
        }
    }
}
