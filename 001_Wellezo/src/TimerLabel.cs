/*
 * Shows the time left until an end Unix time in a localized label. Start reads the end time from a
 * game setting (evaluated with default 0) and hides the object when done; otherwise a caller uses
 * Setup. Setup enables the component only when the label and all three localization fields are
 * set, and Update checks the same rule each frame. Text is rebuilt only when the remaining seconds
 * change, and the component turns itself off at the end time.
 */
using Legacy.Wellezo.Dravalin.ZLocalization;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
/// <summary>
/// Counts down from the end time in hms format.
/// NOTE: If the gameSettingExpression parameter is supplied, no need to call Setup, it will be called at Start.
/// </summary>
public class TimerLabel : MonoBehaviour
{
    public int timeGranularity = 2;
    public string locPackage;
    public string locKey;
    public string locReplacementKey;
    public string gameSettingExpression;

    private UILabel _label;
    private long _endTime;
    private bool _hideWhenDone;
    private long _lastTimeLeft;

    private string _name
    {
        get
        {
            return UIHelper.FullyQualifiedName(gameObject);
        }
    }

    private void Awake()
    {
        _label = GetComponent<UILabel>();
    }

    private void Start()
    {
        if (!string.IsNullOrEmpty(gameSettingExpression))
        {
            var endTimeSetting = SVProtoDatabase.GetSetting(gameSettingExpression);
            if (endTimeSetting != null)
            {
                long endTime = endTimeSetting.expressionValue.EvaluateOrDefault(0);
                Setup(endTime, true);
            }
        }
    }

    public void Setup(long endTime, bool hideWhenDone = false)
    {
        _endTime = endTime;            
        _hideWhenDone = hideWhenDone;
        // -1 can never equal the clamped timeLeft, so the first Update always writes the label.
        _lastTimeLeft = -1;

        if (null == _label)
        {
            _label = GetComponent<UILabel>();
        }

        enabled = ValidateSettings();
    }

    private void Update()
    {
        if (!ValidateSettings())
        {
            return;
        }

        long now_unix = SVTime.CurrentUnix();
        // Clamped at 0, so a past end time shows zero instead of a negative count.
        long timeLeft = Mathf.Max(0, (int)(_endTime - now_unix));

        if (timeLeft != _lastTimeLeft)
        {
            var timeValue = SVTime.SecondsAsFormattedString((int)timeLeft, timeGranularity, "dhms%");
            // Falls back to "0s" when the formatter returns nothing, which may happen at zero
            // seconds.
            if (string.IsNullOrEmpty(timeValue))
            {
                timeValue = ("0s");
            }                            
            timeValue = timeValue.Trim();
            // locReplacementKey names the placeholder in the localized string that takes the time
            // text.
            _label.text = ZLoc.T2(locPackage, locKey, new object[] { locReplacementKey, timeValue } );
            
            // This runs after the final text is written. For example, with an end of 1000 and now
            // at 1005, timeLeft is 0, the label is updated, and then the timer stops.
            if (now_unix >= _endTime)
            {
                if (_hideWhenDone)
                {
                    gameObject.SetActive(false);
                }
                enabled = false;
            }           
        }

        _lastTimeLeft = timeLeft;
    }

    private bool ValidateSettings()
    {
        bool setupFailed = false;
        if (_label == null)
        {
            setupFailed = true;             
        }
        if (string.IsNullOrEmpty(locPackage))
        {
            setupFailed = true;            
        }
        if (string.IsNullOrEmpty(locKey))
        {
            setupFailed = true;            
        }
        if (string.IsNullOrEmpty(locReplacementKey))
        {
            setupFailed = true;           
        }
        return !setupFailed;
    }
}
