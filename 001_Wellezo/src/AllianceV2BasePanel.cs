using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin.GuildsV2;
using UnityEngine;

/// <summary>A panel of the co-op screen: it knows the screen that holds it and shows a page of clubs at a time.</summary>
public class AllianceV2BasePanel : MonoBehaviour
{
	/// <summary>The co-op screen the panel sits in.</summary>
	public AllianceV2PanelManager Manager
	{
		get { return GetComponentInParent<AllianceV2PanelManager>(); }
	}

	/// <summary>Reads the panel's contents again.</summary>
	public virtual void Refresh()
	{
	}

	/// <summary>Hands a page of clubs the guilds service answered to the scroll panel; none when the service failed.</summary>
	protected void ProcessStreamingPanelResults(CallbackArgs result, List<AllianceInfo> alliances, int fetchOffset, int fetchLimit, SVStreamingScrollPanelDataManager.FetchDataCallback callback)
	{
		List<object> data = result.Result == Result.Success && alliances != null ? alliances.Cast<object>().ToList() : new List<object>();
		callback(fetchOffset, fetchLimit, data);
	}
}
