/*
 * In Awake, replaces this renderer's shared materials slot by slot with materials loaded from the
 * paths in materialsList.
 */
using UnityEngine;

public class DynamicMaterialLoader : MonoBehaviour
{
	public string[] materialsList;

	private Renderer _rendererComponent;

	private void Awake()
	{
		_rendererComponent = GetComponent<Renderer>();
		if ((bool)_rendererComponent)
		{
			Material[] sharedMaterials = _rendererComponent.sharedMaterials;
			// Entry i maps to slot i; empty paths, failed loads and indices past the slot count
			// keep the existing material.
			for (int i = 0; i < materialsList.Length; i++)
			{
				string text = materialsList[i];
				if (!string.IsNullOrEmpty(text))
				{
					Material material = SVAssetManager.Load<Material>(text);
					if ((bool)material && i < sharedMaterials.Length)
					{
						sharedMaterials[i] = material;
					}
				}
			}
			// The getter returned a copy, so the edited array must be assigned back.
			_rendererComponent.sharedMaterials = sharedMaterials;
		}
	}
}
