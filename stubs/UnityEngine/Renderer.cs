// Stand-in for the Unity engine's Renderer and MaterialPropertyBlock: nothing is drawn; a renderer
// keeps its materials and the property block last set, and a block keeps the values set in it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] _materials = new Material[0];
		MaterialPropertyBlock _block;

		public bool enabled { get; set; } = true;

		/// <summary>A copy of the material slots; assigning sets them.</summary>
		public Material[] sharedMaterials
		{
			get { return (Material[])_materials.Clone(); }
			set { _materials = (Material[])(value ?? new Material[0]).Clone(); }
		}

		public void SetPropertyBlock(MaterialPropertyBlock properties) { _block = properties; }
	}

	public class MaterialPropertyBlock
	{
		readonly Dictionary<string, float[]> _floatArrays = new Dictionary<string, float[]>();

		public void SetFloatArray(string name, float[] values) { _floatArrays[name] = (float[])values.Clone(); }
	}
}
