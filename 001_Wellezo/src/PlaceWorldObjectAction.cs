/*
 * Loads the prefab of the proto entry named by param1 and creates it at the ground point under a
 * screen position. It then enables all of its components and completes within Start.
 */
using UnityEngine;

[System.Reflection.Obfuscation(Exclude = true)]
[UnityEngine.Scripting.Preserve(AllMembers = true)]
public class PlaceWorldObjectAction : SVProtoActionController
{
	public string itemName;
	public int x;
	public int y;
	
	public PlaceWorldObjectAction(SVProtoAction data) : base(data)
	{
		this.itemName = data.param1;
		this.x = this.GetInt(data.param2);
		this.y = this.GetInt(data.param3);
	}
	
	public override void Start()
	{
		ProtoData protoData = SVProtoDatabase.GetDataByTypeAndId<ProtoData>(this.itemName);
		string prefabPath = (protoData as IProtoPrefab).prefab;
		// A null or empty prefab path skips the spawn, but the action still completes.
		if (prefabPath != null && prefabPath.Length > 0)
		{
			GameObject original = SVAssetManager.Load<GameObject>(prefabPath);
			// The screen point takes x from param2 and sits at half the screen height using
			// integer division; for example, a height of 1081 gives 540.
			GameObject go = SVEntitiesManager.CreateEntity(original, SVTouchManager.GroundPositionFromScreen(new Vector3((float)this.x, (float)(Screen.height / 2), 0f)), 1f);
			SVComponentUtil.EnableAllComponents(go);
		}
		this._isComplete = true;
	}
}
