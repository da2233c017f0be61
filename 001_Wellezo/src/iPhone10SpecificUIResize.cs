using UnityEngine;

/// <summary>
/// this script should be attached to a UI whose ui-root is iphone
/// it changes the scale of itself when it is run on iphone X
/// </summary>
public class iPhone10SpecificUIResize : MonoBehaviour {

    enum Platform { Phone, Tablet, iPx, All }
    enum Style { FullScreenConstrainedByWidth, FullScreenConstrainedByHeight, MultiplyByRatio }
    [SerializeField] private Platform _platform;
    [SerializeField] private Style _style = Style.FullScreenConstrainedByHeight;
    [SerializeField] private float _ratio = 1.0f;

    public float Ratio 
    {
        get { return _ratio; }
    }


    public bool IsTargetPlatform()
    {
        bool result = false;

        if (_platform == Platform.iPx)
        {
            // Only the iPx platform can match. Phone, Tablet and All always return false, so Start
            // never rescales for them.
            if (!string.IsNullOrEmpty(SystemInfo.deviceModel))
            {
                if (SystemInfo.deviceModel.Contains("iPhone10,3") ||
                    SystemInfo.deviceModel.Contains("iPhone10,6"))
                {
                    result = true;
                }
            }
        }

        return result;
    }

    // Use this for initialization
    void Start () 
    {
        if (!IsTargetPlatform())
            return;

        switch (_style)
        {
            case Style.FullScreenConstrainedByWidth:
                // Multiplies the existing localScale, so running Start again on the same object
                // would compound the factor.
                this.transform.localScale *= 1.325f;
                break;
            case Style.FullScreenConstrainedByHeight:
                // Screen.height / Screen.height is integer division and yields 1, so this case
                // leaves the scale unchanged.
                this.transform.localScale *= (float)(Screen.height / Screen.height);
                break;
            case Style.MultiplyByRatio:
                this.transform.localScale *= _ratio;
                break;
        }
    }

}
