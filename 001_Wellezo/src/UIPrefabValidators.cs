/*
 * A UI prefab validator stores a required flag and a component type; PrefabValidationUtility is an
 * empty MonoBehaviour.
 */
using Valteren.Util;
using System;
using UnityEngine;

public class ProtoUIPrefabValidator : DataValidatorAttribute
{
    public Type requiredComponent;
    /// <summary>
    /// The constructor sets this private field, not the inherited Required property.
    /// </summary>
    bool required = false;

    public ProtoUIPrefabValidator(bool required, Type requiredComponent)
    {
        this.required = required;
        this.requiredComponent = requiredComponent;
    }
}

public class PrefabValidationUtility : MonoBehaviour
{
}
