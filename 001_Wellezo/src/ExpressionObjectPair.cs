/*
 * Serializable pairing of a scene object with a bindable expression.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;

[Serializable]
[StructLayout(LayoutKind.Sequential)]
public class ExpressionObjectPair
{
    public GameObject gameObject;
    public BindableExpression expression;
}
