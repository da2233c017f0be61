using UnityEngine;
/// <summary>
/// Tests if the string is a valid dialog path
/// <para>
/// Test Category: UI
/// </para>@Tags Validation
/// </summary>
public class DialogPathValidator : DataValidatorAttribute
{
	public DialogPathValidator()
	{
	}

	/// <summary>
	/// Builds a dotted path from the root to this object. Example: Canvas, then Panel, then Button
	/// gives "Canvas.Panel.Button".
	/// </summary>
	public static string FullyQualifiedName(GameObject gameObject)
	{
		string qualifiedName = null;

		for (var curGameObject = gameObject.transform; curGameObject != null; curGameObject = curGameObject.parent)
		{
			if (qualifiedName == null)
			{
				qualifiedName = curGameObject.gameObject.name;
			}
			else
				qualifiedName = curGameObject.gameObject.name + "." + qualifiedName;
		}

		return qualifiedName;
	}
}
