/*
 * Reads a cost value from the host view model through the configured property at bind time. When
 * that value is not null, it starts tool interaction mode with the cost's key and amount, the
 * host's object, the highlight flag and the target.
 */
using UnityEngine;
using System.Collections.Generic;

public class MVToolInteractBinder : UIBinderBase
{
    public bool _shouldHighlightHostObject;
    public GameObject _target;

    [BindableProperty(BindableProperty.PropertyType.Property)]
    public string _costPairProperty;

    protected override void OnBind()
    {
        var costPair = Invoke(hostViewModel, _costPairProperty);
        if (costPair != null)
        {
            // If a dictionary turns out empty, this default pair (null key, zero amount) is what
            // gets passed on.
            var pair = new KeyValuePair<string, int>();
            if (costPair is Dictionary<string, int>)
            {
                var dict = costPair as Dictionary<string, int>;
                // Only the first entry in enumeration order is used; any others are ignored.
                foreach (var kvp in dict)
                {
                    pair = kvp;
                    break;
                }
            }
            else
            {
                pair = (KeyValuePair<string, int>)costPair;
            }
            
            ToolInteractController.Instance.EnterInteractionMode(
                pair.Key,
                pair.Value,
                hostViewModel.gameObject,
                _shouldHighlightHostObject,
                _target); 
        }
    }
}
