using UnityEngine;

/// <summary>
/// The back forty: its cells show the packages the web farm sent, and a tap on one unloads it into
/// the farm's storage; an empty cell looks for goods that arrived since.
/// </summary>
public class BackFortyDialog : MonoBehaviour
{
	private void Start()
	{
		Populate();
	}

	private void Populate()
	{
		BackFortySendCell[] cells = GetComponentsInChildren<BackFortySendCell>(true);
		var waiting = BackFortyManager.Instance.WaitingPackages;
		for (int i = 0; i < cells.Length; i++)
		{
			cells[i].Setup(this, i < waiting.Count ? waiting[i] : null, Unload);
		}
	}

	private void Unload(BackFortyPackage package, GameObject icon)
	{
		BackFortyManager.Instance.UnloadGoods(package);
		Populate();
	}

	public void PopulatePreSend(BackFortySendCell cell)
	{
		BackFortyManager.Instance.CheckForGoods();
		Populate();
	}
}
