/*
 * Validation attribute for ProtoUI data, with a helper that builds a GameObject's dotted hierarchy
 * path.
 */
using UnityEngine;
/// <summary>
/// <para>Validates a ProtoUI</para>
/// @Tags Validation
/// </summary>
public class ProtoUIValidator : DataValidatorAttribute
{
	public ProtoUIValidator()
	{
	}

	public static string FullyQualifiedName(GameObject gameObject)
	{
		string qualifiedName = null;

		// Walks from the object up to the root, prepending each parent: Button under Panel under
		// Canvas gives Canvas.Panel.Button.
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
