/*
 * Calls each configured view-model function in array order during bind, then marks the bind
 * complete, which IsBindComplete reports.
 */
using UnityEngine;

public class UIFunctionBinder : UIBinderBase, IAsynchronousBinder
{
    [BindableProperty(BindableProperty.PropertyType.Function)]
    public string[] bindFunctions;

    private bool _bindComplete = false;

    protected override void OnBind()
    {
        foreach (string func in bindFunctions)
        {
            InvokeFunction(hostViewModel, func);
        }
        _bindComplete = true;
    }

    public bool IsBindComplete()
    {
        return _bindComplete;
    }
}
