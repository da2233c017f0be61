/*
 * Spawns a UI prefab at Start that follows Target, or this object when no target is set, with the
 * configured offsets and scale cap, and destroys that instance again when this component is
 * destroyed.
 */
using UnityEngine;

public class SVAttachUI : MonoBehaviour
{
    public GameObject UIPrefab;
    public float      UIOffsetX;
    public float      UIOffsetY;
    public Transform  Target;
    public float      MaxScale = 3;

    private GameObject _ui;

	// Use this for initialization
	private void Start()
    {
        _ui = CreateUI();
	}
	
    private void OnDestroy()
    {
        if (_ui != null)
        {
            Destroy(_ui);
            _ui = null;
        }
    }

    /// <summary>
    /// Reuses an SVUIFollowTarget already on the prefab or adds one, then parents the instance
    /// under the camera that renders the prefab's layer.
    /// </summary>
    private GameObject CreateUI()
    {
        GameObject g = (GameObject)Instantiate(UIPrefab, Vector3.zero, Quaternion.identity);
        SVUIFollowTarget followTarget = g.GetComponent<SVUIFollowTarget>();
        if (followTarget == null)
            followTarget = g.AddComponent<SVUIFollowTarget>();

        if (followTarget != null)
        {
            followTarget.Target = (Target != null) ? Target : gameObject.transform;
            followTarget.UIOffsetX = UIOffsetX;
            followTarget.UIOffsetY = UIOffsetY;
            followTarget.MaxScale = MaxScale;
        }

        g.transform.parent = NGUITools.FindCameraForLayer(g.layer).transform;
        return g;
    }

    /// <summary>
    /// Does nothing before Start has created the UI.
    /// </summary>
    public void SetShow(bool show)
    {
        if (_ui != null)
        {
            _ui.SetActive(show);
        }
    }
}
