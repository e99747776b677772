/*
 * Base for screens kept on UIManager's stack. Unity's Awake, Start and Update forward to
 * overridable hooks. Appear and DisAppear push or pop the screen and pause or resume whichever
 * screen is then on top. OnAppear and OnDisAppear set IsAppear, so Appear and DisAppear only act
 * when that flag differs.
 */
using UnityEngine;
using DG.Tweening;

public abstract class UIBase : MonoBehaviour
{
    public bool IsAniOnAppear = true;


    public bool IsAppear
    {
        get;
        private set;
    }

    void Awake()
    {
        OnAwake();
    }

    public virtual void OnAwake()
    {

    }

    void Start()
    {
        OnStart();
    }

    public virtual void OnStart()
    {

    }

    void Update()
    {
        OnUpdate();
    }

    public virtual void OnUpdate()
    {

    }

    public virtual void Init(object[] parameters)
    {

    }

    /// <summary>
    /// Pauses the current top screen before pushing this one; a second call while already shown
    /// does nothing.
    /// </summary>
    public virtual void Appear()
    {
        if (IsAppear)
            return;

        var uiManager = XSingleton<UIManager>.Instance;
        if(uiManager.UIStackCount != 0)
        {
            var top = uiManager.PeekUI();
            top.OnPause();
        }
        uiManager.PushUI(this);
        OnAppear();
    }

    /// <summary>
    /// Pops the top entry, which assumes this screen is on top, then resumes whatever is now on
    /// top; OnDisAppear only runs if the stack was non-empty.
    /// </summary>
    public virtual void DisAppear()
    {
        if (!IsAppear)
            return;

        var uiManager = XSingleton<UIManager>.Instance;
        if(uiManager.UIStackCount != 0)
        {
            uiManager.PopUI();
            OnDisAppear();
        }

        if (uiManager.UIStackCount != 0)
        {
            var top = uiManager.PeekUI();
            top.OnResume();
        }
    }

    public virtual void OnAppear()
    {
        IsAppear = true;
        gameObject.SetActive(true);
        if(IsAniOnAppear)
        {
            // Two 0.15 s tweens shrink the screen to 0.95 and grow it back to 1, giving a 0.3 s
            // pulse.
            transform.DOScale(0.95f, 0.15f).SetEase(Ease.OutExpo).OnComplete(() =>
            {
                transform.DOScale(1f, 0.15f).SetEase(Ease.InExpo).OnComplete(() =>
                {
                    transform.DOKill(false);
                });
            });
        }
    }

    public virtual void OnDisAppear()
    {
        gameObject.SetActive(false);
        IsAppear = false;
    }

    public virtual void OnPause()
    {
    }

    public virtual void OnResume()
    {
    }

    public void DestroySelf()
    {
        Object.Destroy(gameObject);
    }
}
