/*
 * Animates a storage amount in a toaster popup from a start value toward a target, then dismisses
 * the popup. Awake reads the limit once from GetLimit (0 here, meant to be overridden) and hooks
 * OnDeploy to the toaster's DeployComplete event. Start sets the label and bars to the start
 * state. When deploying finishes, a 0.5-second tween drives TweenedAmount, which refreshes the
 * label and the followup bar, and after delayBeforeDismiss the toaster closes. UpdateTweenValue
 * resets the values and replays the sequence right away.
 */
using Legacy.Wellezo.Dravalin.ZLocalization;

using UnityEngine;

public class StorageToaster : MonoBehaviour
{
    public UISlider preemptiveProgress;
    public UISlider followupProgress;
    public UILabel amountLabel;
    public float delayBeforeDismiss;
    protected int _startValue;
    protected int _targetValue;
    public SVToaster toaster;

    protected string _locKey = string.Empty;
    private int _itemLimit;
    private int _tweenedAmount;

    private ZTween.Sequence _tweener = ZTween.CreateSequence(true);

    public int TweenedAmount
    {
        get
        {
            return _tweenedAmount;
        }
        set
        {
            _tweenedAmount = value;
            if (amountLabel != null)
            {
                amountLabel.text = ZLoc.T2("Dialogs", _locKey, new object[] { "current", _tweenedAmount, "max", _itemLimit });
            }
            
            // The limit check avoids dividing by zero; for example, 30 of 120 gives a bar value of
            // 0.25.
            if (_itemLimit > 0 && followupProgress != null)
            {                
                followupProgress.value = (float)(_tweenedAmount) / ((float)_itemLimit);
            }
        }
    }

    protected virtual int GetLimit()
    {
        return 0;
    }

    public virtual void Setup(int start, int end)
    {
        _startValue = start;
        _targetValue = end;
    }

    private void Awake()
    {
        _itemLimit = GetLimit();
        toaster.DeployComplete += OnDeploy;
    }

    private void SetupTween()
    {
        TweenedAmount = _startValue;
        if (preemptiveProgress != null)
        {
            // The preemptive bar jumps straight to the target, while the followup bar starts at
            // the start value and catches up as the tween runs.
            preemptiveProgress.value = (_itemLimit == 0) ? 0 : (float)_targetValue / (float)_itemLimit;            
        }
        if (followupProgress != null)
        {
            followupProgress.value = (_itemLimit == 0) ? 0 : (float)_startValue / (float)_itemLimit;
        }
    }

    protected virtual void Start()
    {
        SetupTween();
    }

    private void OnDestroy()
    {
        toaster.DeployComplete -= OnDeploy;
    }

    public void UpdateTweenValue(int start, int end)
    {
        _startValue = start;
        _targetValue = end;
        
        SetupTween();
        OnDeploy();
    }

    private void OnDeploy()
    {        
        // Reset clears any earlier run, so replaying the sequence through UpdateTweenValue does
        // not stack a second tween or dismissal.
        _tweener.Reset();

        _tweener.Custom(gameObject, (float)_targetValue, 0.5f,
                        (GameObject go, object to) => (float)(TweenedAmount),
                        (GameObject go, object from, object to, ZTween.EaseFunction ease, float ratio) =>
                        {
                            // Unity's null check stops updates once this component has been
                            // destroyed during the tween.
                            if (this != null)
                            {
                                float s = (float)from;
                                float e = (float)to;
                                // The eased value is truncated to an int, so the label only shows
                                // whole amounts.
                                TweenedAmount = (int)(ease(s, e, ratio));
                            }
                        });
        _tweener.WaitFor(delayBeforeDismiss, OnTweenComplete);
    }

    private void OnTweenComplete(object data)
    {
        toaster.Dismiss();
    }
}
