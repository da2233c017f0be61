using UnityEngine;

using Debug=System.Diagnostics.Debug;

/**
Manager for allocating data/indices for characters that get UV Animations. UV Animation data for all characters on
a Material are packed in a single array. The size of the array(same as the indices limit) determines both the shader performance
and the max number of characters/UV Animation + LookatCamera combos on screen that are using the same Material.
Note that a character's Animation data in UV Animation is tightly packed since we assume all frames on a character are the same size.
*/
public class AnimateUVManager : MonoBehaviour
{
	private class MaterialBlock
	{
		public float[] offsetX;
		public float[] offsetY;
		public float[] offsetZ;
		public IndexAllocator allocator;
		public MaterialPropertyBlock matPropertyBlock;

		public MaterialBlock()
		{
			offsetX = new float[OFFSET_ARRAY_LENGTH];
			offsetY = new float[OFFSET_ARRAY_LENGTH];
			offsetZ = new float[OFFSET_ARRAY_LENGTH];

			allocator = new IndexAllocator(OFFSET_ARRAY_LENGTH);
			matPropertyBlock = new MaterialPropertyBlock();
		}
	}

	private const string OFFSET_X_PROPERY_NAME = "_UVOffsetX";
	private const string OFFSET_Y_PROPERY_NAME = "_UVOffsetY";
	private const string OFFSET_Z_PROPERY_NAME = "_UVOffsetZ";

	/// <summary>
	/// Must match the array size declared in the shader; also caps claimed slots per material.
	/// </summary>
	private const int OFFSET_ARRAY_LENGTH = 200;
	
	private static AnimateUVManager _instance;
	
	/// <summary>
	/// Keyed by the material's instance ID as an invariant string.
	/// </summary>
	private SODictionary<AnimateUVManager.MaterialBlock> materials = new SODictionary<AnimateUVManager.MaterialBlock>();
	
	public static AnimateUVManager Instance
	{
		get
		{
			return _instance;
		}
	}
	
	// Dynamically sets the UV Offset position for a given index.
	public void SetOffset(Material material, int index, Vector3 offset, Renderer r)
	{
		// Out-of-range indices are ignored silently.
		if(index <0 || index >= OFFSET_ARRAY_LENGTH)
		{
			return;
		}
		
		string key = WellezoConvert.ToStringInvariant(material.GetInstanceID());
		AnimateUVManager.MaterialBlock block;
		
		// Offsets for materials that never claimed indices are dropped.
		if(materials.TryGetValue(key, out block) && block != null)
		{	
			block.offsetX[index] = offset.x;
			block.offsetY[index] = offset.y;
			block.offsetZ[index] = offset.z;
			
				// The whole arrays are re-sent each call, so one change updates every character
				// sharing the material.
				block.matPropertyBlock.SetFloatArray(OFFSET_X_PROPERY_NAME, block.offsetX);
				block.matPropertyBlock.SetFloatArray(OFFSET_Y_PROPERY_NAME, block.offsetY);			
				block.matPropertyBlock.SetFloatArray(OFFSET_Z_PROPERY_NAME, block.offsetZ);	
				
				if (r != null)
				{
					r.SetPropertyBlock(block.matPropertyBlock);	
				}
		}
	}
	
	// Return a number of indicies for use in 'data packing', an array organized by indicies,
	// index at any given characters data skip.
	public int[] ClaimIndiciesOnMaterial(Material material, int numToClaim)
	{
		// Zero and null material both return null, same as an allocator that is full.
		if (numToClaim == 0)
		{
			return null;
		}
		
		if (material == null)
		{
			return null;
		}
		
		string key = WellezoConvert.ToStringInvariant(material.GetInstanceID());
		AnimateUVManager.MaterialBlock block;
		if(!materials.TryGetValue(key, out block) || block == null)
		{
			block = new AnimateUVManager.MaterialBlock();
			
			// burn first index
			block.allocator.ClaimIndicies(1);
			
			materials[key] = block;
		}
		
		return block.allocator.ClaimIndicies(numToClaim);
	}
	
	public void UnclaimIndiciesOnMaterial(Material material, int[] indicies)
	{
		if (material == null)
		{
			return;
		}
		
		string key = WellezoConvert.ToStringInvariant(material.GetInstanceID());
		AnimateUVManager.MaterialBlock block;
		if (materials.TryGetValue(key, out block) && block != null)
		{
			block.allocator.UnclaimIndicies(indicies);
		}
	}
	
	void Awake()
	{
		// Subclasses do not replace the singleton.
		if (this.GetType() == typeof(AnimateUVManager))
		{
			_instance = this;
		}
	}
	
	void OnDestroy()
	{
		// Clears the singleton even if another instance set it.
		_instance = null;
	}
}
