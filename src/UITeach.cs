/*
 * Tutorial screen. While it is shown, a hand image slides 358 units right of its start x and back
 * every 1.5 s, and OK saves that the tutorial is done and starts the game.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UITeach : UIBase {

    public Image ImageHand;

    private float mHandPosX;


    public override void OnAwake()
    {
        base.OnAwake();
        // The start x is captured once, so each appearance restarts the hand from the same point.
        mHandPosX = ImageHand.rectTransform.localPosition.x;
    }

    public override void OnAppear()
    {
        base.OnAppear();

        ImageHand.rectTransform.DOKill(false);
        ImageHand.rectTransform.localPosition = new Vector3(mHandPosX, ImageHand.rectTransform.localPosition.y, ImageHand.rectTransform.localPosition.z);
        ImageHand.rectTransform.DOLocalMoveX(mHandPosX + 358f, 1.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }

    public override void OnDisAppear()
    {
        base.OnDisAppear();
        ImageHand.rectTransform.DOKill(false);
    }

    public void OnBtnOK()
    {
        Util.SaveTutorialFinished();
        GameManager.instance.StartTheGame();
    }
}
