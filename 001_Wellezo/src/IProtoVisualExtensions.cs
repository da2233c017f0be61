/*
 * Extension methods that choose between the normal and alternate visual names of an IProtoVisual.
 * The alternate name is used only when altVisualExpression evaluates true, with false as the
 * fallback.
 */
using UnityEngine;

public static class IProtoVisualExtensions
{
    public static string GetVisual(this IProtoVisual visual)
    {
        return visual.altVisualExpression.EvaluateOrDefault(false) ? visual.altVisual : visual.visual;
    }

    public static string GetVisualUI(this IProtoVisual visual)
    {
        return visual.altVisualExpression.EvaluateOrDefault(false) ? visual.altVisualUI : visual.visualUI;
    }
}
