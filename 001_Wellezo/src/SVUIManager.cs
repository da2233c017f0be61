using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's screens: keeps the open dialogs (newest last) and the dialogs queued to open after
/// them, the HUD (built from its layout) and the toasters' and tooltips' layer. A dialog opens from its prefab (a prefab that
/// the game does not hold is a blank placeholder carrying the dialog's component), raising UIOpenDialog
/// with its id; closing it raises UICloseDialog once it is gone, and opens the next queued dialog.
/// The back key closes the newest dialog unless its handler refuses.
/// </summary>
public class SVUIManager : MonoBehaviour
{
	public const float DOOBER_GLOBAL_Z_DEPTH = -10f;

	/// <summary>The HUD's layout: the HUD and its widgets.</summary>
	public const string HudPrefab = "UI-Prefabs/HUD";

	/// <summary>A dialog waiting for the dialogs before it to close.</summary>
	public class QueuedDialog
	{
		public SVDialog Prefab;
		public Action<GameObject, object> OnOpen;
		public object Data;
	}

	private readonly List<SVDialog> _openDialogs = new List<SVDialog>();
	private readonly List<QueuedDialog> _queue = new List<QueuedDialog>();
	private static int s_touchDisabled;
	private GameObject _uiRoot;
	private UIAtlas _atlas;

	public static SVUIManager Instance { get; private set; }

	/// <summary>The HUD shown over the farm.</summary>
	public GameObject CurrentHud { get; private set; }

	/// <summary>Where dialogs, toasters and other UI elements are put.</summary>
	public Transform UIRoot { get { return _uiRoot.transform; } }

	/// <summary>Whether touches reach the UI (false while any caller has disabled them).</summary>
	public static bool UITouchEnabled { get { return s_touchDisabled == 0; } }

	private void Awake()
	{
		Instance = this;
		_uiRoot = new GameObject("UIRoot");
		_uiRoot.transform.SetParent(transform, false);
		_atlas = _uiRoot.AddComponent<UIAtlas>();
		CurrentHud = UnityEngine.Object.Instantiate(SVAssetManager.Load<GameObject>(HudPrefab), _uiRoot.transform);
		CurrentHud.name = "HUD";
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
			s_touchDisabled = 0;
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnHardwareBackButtonPressed();
		}
	}

	/// <summary>
	/// The back key (Esc, or Android's back button) goes to the newest open dialog: its
	/// IHardwareBackButtonHandlers may refuse it or keep the dialog open; otherwise it closes.
	/// </summary>
	public void OnHardwareBackButtonPressed()
	{
		SVDialog dialog = GetOpenDialogs().LastOrDefault();
		if (dialog == null)
		{
			return;
		}
		var flags = new BackButtonFlags { BackButtonEnabled = true, CloseDialogInEngine = true };
		foreach (IHardwareBackButtonHandler handler in dialog.GetComponentsInChildren<IHardwareBackButtonHandler>(true))
		{
			handler.OnHardwareBackButtonPressed(ref flags);
		}
		if (flags.BackButtonEnabled && flags.CloseDialogInEngine)
		{
			CloseDialog(dialog.gameObject);
		}
	}

	public static void DisableUITouch()
	{
		if (s_touchDisabled++ == 0)
		{
			SVEngineNotifications.RaiseUIFrozen(true);
		}
	}

	public static void EnableUITouch()
	{
		if (s_touchDisabled > 0 && --s_touchDisabled == 0)
		{
			SVEngineNotifications.RaiseUIFrozen(false);
		}
	}

	public bool AnyOpenDialogs()
	{
		_openDialogs.RemoveAll(d => d == null);
		return _openDialogs.Count > 0;
	}

	public IEnumerable<SVDialog> GetOpenDialogs()
	{
		_openDialogs.RemoveAll(d => d == null);
		return _openDialogs.ToArray();
	}

	public QueuedDialog[] GetQueuedDialogs()
	{
		return _queue.ToArray();
	}

	/// <summary>The dialog prefab of that path, made a dialog if it is not one yet.</summary>
	public SVDialog GetCustomDialogPrefab(string name)
	{
		GameObject prefab = SVAssetManager.Load<GameObject>(name);
		if (prefab == null)
		{
			return null;
		}
		return prefab.GetComponent<SVDialog>() ?? prefab.AddComponent<SVDialog>();
	}

	/// <summary>
	/// The prefab of the dialog whose root carries a T: the one the UI data names for T, else the
	/// one named after T.
	/// </summary>
	public SVDialog GetCustomDialogPrefab<T>() where T : Component
	{
		string name = typeof(T).Name;
		foreach (ProtoUIManagerData data in SVProtoDatabase.GetDataByType<ProtoUIManagerData>(true).Values)
		{
			string path;
			if (data.prefabNameFromComponentType != null && data.prefabNameFromComponentType.TryGetValue(name, out path))
			{
				name = path;
				break;
			}
		}
		SVDialog prefab = GetCustomDialogPrefab(name);
		if (prefab.GetComponent<T>() == null)
		{
			prefab.gameObject.AddComponent<T>();
		}
		return prefab;
	}

	/// <summary>
	/// Opens a copy of the dialog prefab over the others, with its full-screen collider, so that it
	/// takes the touches under it; depth -1 puts it in front.
	/// </summary>
	public GameObject OpenDialog(SVDialog prefab, int depth = -1)
	{
		if (prefab == null)
		{
			return null;
		}
		GameObject dialog = UnityEngine.Object.Instantiate(prefab.gameObject, _uiRoot.transform);
		SVDialog svDialog = dialog.GetComponent<SVDialog>();
		svDialog.DialogId = prefab.name;
		svDialog.Depth = depth >= 0 ? depth : (_openDialogs.Count + 1) * 10;
		dialog.name = prefab.name;
		AddFullScreenCollider(svDialog);
		_openDialogs.Add(svDialog);
		SVEngineNotifications.RaiseUIOpenDialog(svDialog.DialogId);
		return dialog;
	}

	public GameObject OpenDialogByName(string name)
	{
		return OpenDialog(GetCustomDialogPrefab(name));
	}

	/// <summary>Opens the dialog whose root carries a T and gives that component.</summary>
	public T OpenCustomDialog<T>() where T : Component
	{
		GameObject dialog = OpenDialog(GetCustomDialogPrefab<T>());
		return dialog == null ? null : dialog.GetComponent<T>();
	}

	/// <summary>
	/// Opens the dialog now, or, when isQueued and a dialog is open, once the dialogs before it have
	/// closed; onOpen gets the opened dialog (null if it could not open) and the data.
	/// </summary>
	public void QueueOrOpenDialog(SVDialog prefab, bool isQueued, Action<GameObject, object> onOpen = null, object data = null)
	{
		if (isQueued && (AnyOpenDialogs() || _queue.Count > 0))
		{
			_queue.Add(new QueuedDialog { Prefab = prefab, OnOpen = onOpen, Data = data });
			return;
		}
		GameObject dialog = OpenDialog(prefab);
		onOpen?.Invoke(dialog, data);
	}

	public void QueueCustomDialog<T>(Action<GameObject, object> onOpen = null, object data = null) where T : Component
	{
		QueueOrOpenDialog(GetCustomDialogPrefab<T>(), true, onOpen, data);
	}

	public bool IsDialogTypeOpenOrQueued<T>() where T : Component
	{
		return GetOpenDialogByType<T>() != null || _queue.Any(q => q.Prefab != null && q.Prefab.GetComponent<T>() != null);
	}

	/// <summary>The newest open dialog that carries a T, or null.</summary>
	public T GetOpenDialogByType<T>() where T : Component
	{
		return GetOpenDialogs().Reverse().Select(d => d.GetComponentInChildren<T>(true)).FirstOrDefault(c => c != null);
	}

	/// <summary>
	/// Closes the dialog: its components hear OnDialogClosing, then it goes (at the end of the frame,
	/// or now with immediate), UICloseDialog is raised with its id, and the next queued dialog opens.
	/// </summary>
	public void CloseDialog(GameObject dialog, bool immediate = false)
	{
		SVDialog svDialog = dialog == null ? null : dialog.GetComponentInParent<SVDialog>();
		if (svDialog == null || !_openDialogs.Remove(svDialog))
		{
			return;
		}
		svDialog.RaiseClosing();
		if (immediate)
		{
			UnityEngine.Object.DestroyImmediate(svDialog.gameObject);
		}
		else
		{
			svDialog.gameObject.SetActive(false);
			UnityEngine.Object.Destroy(svDialog.gameObject);
		}
		SVEngineNotifications.RaiseUICloseDialog(svDialog.DialogId);
		OpenNextQueued();
	}

	public void CloseDialogsByType<T>() where T : Component
	{
		foreach (SVDialog dialog in GetOpenDialogs().Where(d => d.GetComponentInChildren<T>(true) != null))
		{
			CloseDialog(dialog.gameObject);
		}
	}

	/// <summary>Closes every open dialog and drops the queued ones.</summary>
	public void CloseAllDialogs()
	{
		_queue.Clear();
		foreach (SVDialog dialog in GetOpenDialogs().Reverse())
		{
			CloseDialog(dialog.gameObject);
		}
	}

	private void OpenNextQueued()
	{
		if (_queue.Count == 0 || AnyOpenDialogs())
		{
			return;
		}
		QueuedDialog next = _queue[0];
		_queue.RemoveAt(0);
		GameObject dialog = OpenDialog(next.Prefab);
		next.OnOpen?.Invoke(dialog, next.Data);
	}

	/// <summary>Puts a full-screen collider at the back of the dialog, so taps outside it land on the dialog.</summary>
	public void AddFullScreenCollider(SVDialog dialog)
	{
		var blocker = new GameObject("FullScreenCollider");
		blocker.transform.SetParent(dialog.transform, false);
		blocker.AddComponent<BoxCollider>().size = new Vector3(Screen.width, Screen.height, 1f);
	}

	/// <summary>A copy of the prefab on the UI layer, and its T (added when the prefab has none).</summary>
	public T CreateUIElement<T>(GameObject prefab) where T : Component
	{
		GameObject element = UnityEngine.Object.Instantiate(prefab, _uiRoot.transform);
		return element.GetComponent<T>() ?? element.AddComponent<T>();
	}

	/// <summary>The atlas that holds the sprite: the preferred one if given, else the UI's atlas.</summary>
	public UIAtlas GetAtlasForSpriteName(string spriteName, UIAtlas preferred = null)
	{
		UIAtlas atlas = preferred ?? _atlas;
		return atlas.GetSprite(spriteName) == null ? null : atlas;
	}

	/// <summary>A doober of the amount of the item at the position, flying after delay seconds.</summary>
	public GameObject CreateDooberForResource(string itemId, int amount, Vector3 position, float delay, bool wasBoosted = false)
	{
		GameObject doober = new GameObject("Doober_" + itemId);
		doober.transform.SetParent(_uiRoot.transform, false);
		doober.transform.position = position;
		SVDoober component = doober.AddComponent<SVDoober>();
		component.ItemId = itemId;
		component.Amount = amount;
		component.PauseTime = delay;
		ProtoInventoryItem item = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(itemId);
		UIHelper.SetIcon(item == null ? itemId : item.Icon, doober.AddComponent<UISprite>());
		return doober;
	}

	/// <summary>
	/// Sprays the amount of the item as dooberCount doobers (the amount shared out, the rest on the
	/// first), spread around the position and leaving one after another, interval seconds apart,
	/// from delay on; with grant false they only fly.
	/// </summary>
	public void SprayUIDoobersForResource(string itemId, int amount, int dooberCount, Vector3 position, float delay, bool disperseOnMap, int startIndex, Color textColor, bool destinationIsHud, bool grant, float spread, float interval)
	{
		int count = Math.Max(1, Math.Min(dooberCount, amount));
		for (int i = 0; i < count; i++)
		{
			int share = amount / count + (i == 0 ? amount % count : 0);
			float angle = (startIndex + i) * 2f * Mathf.PI / count;
			GameObject doober = CreateDooberForResource(itemId, share, position + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0f) * spread, delay + i * interval);
			SVDoober component = doober.GetComponent<SVDoober>();
			component.DisperseOnMap = disperseOnMap;
			component.DestinationIsHud = destinationIsHud;
			component.disableGrant = !grant;
			if (textColor != default(Color))
			{
				component.TextColor = textColor;
			}
		}
	}

	public void PerformActionWithDelay(float seconds, Action action)
	{
		StartCoroutine(DelayedAction(seconds, action));
	}

	private static IEnumerator DelayedAction(float seconds, Action action)
	{
		yield return new WaitForSeconds(seconds);
		action();
	}
}
