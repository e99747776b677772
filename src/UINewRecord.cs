/*
 * Shows the new record score passed to Init, plays the record sound on appear, and on close hands
 * control back to the start screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINewRecord : UIBase
{
    public Text mTextScore;

    public override void Init(object[] parameters)
    {
        base.Init(parameters);
        // parameters[0] must be an int score.
        int curScore = (int)parameters[0];
        mTextScore.text = curScore.ToString();
    }

    public override void OnAppear()
    {
        base.OnAppear();

        // 播放新纪录 音效
        AudioCenter.playSound(AudioCenter.SoundNewRecrod);
    }

    public override void OnDisAppear()
    {
        base.OnDisAppear();
    }

    public void OnCloseNewRecordUI()
    {
        DisAppear();
        UIStart ui = XSingleton<UIManager>.Instance.GetUI<UIStart>();
        ui.Appear();
    }

}
