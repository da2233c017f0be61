/*
 * Serializable record tying a numeric value and a comparison kind to a scene object.
 */
using UnityEngine;
using System;

[Serializable]
public class NumberObjectPair
{
    public double value;

    public enum CompareType
    {
        EQUALS = 0,
        GREATER,
        GREATER_EQUAL,
        LESS,
        LESS_EQUAL
    };

    public CompareType type;
    public GameObject gameObject;
}
