using UnityEngine;

/// <summary>
/// Copies ColorChannel to the widget on this object every frame, replacing any other color changes.
/// </summary>
public class SVColorCopy : MonoBehaviour 
{
    public Color ColorChannel;

    private UIWidget _widget;

    // Use this for initialization
    void Start()
    {
        _widget = gameObject.GetComponent<UIWidget>();
    }

    // Update is called once per frame
    void Update()
    {
        _widget.color = ColorChannel;
    }
}
