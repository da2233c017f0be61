/*
 * Button action that, after the base notification, calls the OnActivateMethod delegate and then
 * the Clicked event, both with this component.
 */
using UnityEngine;

public class SVButtonCallDelegate : SVButtonAction
{
    public delegate void OnActivate(SVButtonCallDelegate dispatchingComponent);
    
    // preferred: event style
    public event OnActivate Clicked;

    // old style, use Clicked instead
    public OnActivate OnActivateMethod;

    protected override void PerformAction()
    {
        base.PerformAction();
        if (OnActivateMethod != null)
            OnActivateMethod(this);

        if (Clicked != null)
            Clicked(this);
    }


}
