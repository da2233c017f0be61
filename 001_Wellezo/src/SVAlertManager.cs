using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The alerts that badges count: each has an id, a category and the class name of what raised it.
/// Every change raises AlertManagerUpdate so the badges refresh.
/// </summary>
public static class SVAlertManager
{
	private class Alert
	{
		public string Id;
		public string Category;
		public string ClassName;
	}

	private static readonly List<Alert> s_alerts = new List<Alert>();

	/// <summary>Adds the alert; an alert with the same id is replaced.</summary>
	public static void AddAlert(string id, string category, string className = null)
	{
		s_alerts.RemoveAll(a => a.Id == id);
		s_alerts.Add(new Alert { Id = id, Category = category, ClassName = className });
		SVEngineNotifications.RaiseAlertManagerUpdate();
	}

	public static bool AlertExistsForId(string id)
	{
		return s_alerts.Any(a => a.Id == id);
	}

	public static int NumAlertsForCategory(string category)
	{
		return s_alerts.Count(a => a.Category == category);
	}

	public static int NumAlertsForClassName(string className)
	{
		return s_alerts.Count(a => a.ClassName == className);
	}

	public static void RemoveAlertById(string id)
	{
		if (s_alerts.RemoveAll(a => a.Id == id) > 0)
		{
			SVEngineNotifications.RaiseAlertManagerUpdate();
		}
	}

	public static void RemoveAlertsByCategory(string category)
	{
		if (s_alerts.RemoveAll(a => a.Category == category) > 0)
		{
			SVEngineNotifications.RaiseAlertManagerUpdate();
		}
	}
}
