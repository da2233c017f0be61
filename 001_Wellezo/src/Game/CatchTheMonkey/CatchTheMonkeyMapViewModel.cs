/*
 * Loads the Catch the Monkey map once per view model and reports readiness through the
 * MapInitialized property. While the FTUE is active, a fake map is built and marked ready at once;
 * otherwise CatchTheMonkeyManager.GetMap is called with a callback that retries on failure.
 */
using System;

namespace Game.CatchTheMonkey
{
	public class CatchTheMonkeyMapViewModel : ViewModelBase
	{
		private bool _mapInitialized;
		private Action<bool> _callbackAction;

		public CatchTheMonkeyMapViewModel()
		{
		}

		public void Awake()
		{
			Initialize(null);
		}

		public override void Initialize(ViewModelBase parent, params object[] models)
		{
			if (IsInitialized == false)
			{
				// The callback is stored so each retry reuses it.
				_callbackAction = (success) => MapReceived(this, success);

				base.Initialize(parent, models);

				//load the map if the first Ftue is not active because in the first Ftue we load the fake map
				if(CatchTheMonkeyManager.IsFtueActive() )
				{
					CatchTheMonkeyManager.Instance.CreateFakeMap();
					MapReceived(this, true);
				}
				else
				{
					CatchTheMonkeyManager.Instance.GetMap(_callbackAction);
				}

			}
		}

		public string[] MapLayouts
		{
			get
			{
				// A new array of four layout paths is built on every read.
				string[] mapLayouts = new string[]{
					"UI-Prefabs-F2M/CatchTheMonkey/CTMMapLayout1",
					"UI-Prefabs-F2M/CatchTheMonkey/CTMMapLayout2",
					"UI-Prefabs-F2M/CatchTheMonkey/CTMMapLayout3",
					"UI-Prefabs-F2M/CatchTheMonkey/CTMMapLayout4"
				};
				return mapLayouts;
			}
		}

		private void MapReceived(CatchTheMonkeyMapViewModel viewModelObject, bool success)
		{
			if (viewModelObject == null)
			{
				return;
			}
			if (success)
			{
				_mapInitialized = true;
				NotifyPropertyChanged("MapInitialized");
			}
			else
			{
				// If the map wasn't retrieved successfully, try again.
				if (enabled && gameObject.activeInHierarchy)
				{
					CatchTheMonkeyManager.Instance.GetMap(_callbackAction);
				}
			}
		}

		public bool MapInitialized
		{
			get
			{
				return _mapInitialized;
			}
		}

		public long CurrentMapID
		{
			get
			{
				return CatchTheMonkeyManager.Instance.MyContext.mapId;
			}
		}
	}
}
