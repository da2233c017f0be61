using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The cruise schedule: the shipped cruises placed on the server's clock, giving the current,
/// last and next cruise, checked again every few seconds.
/// </summary>
public class CruiseShipDAO : IDisposable
{
	public static event Action DAOInitialized;
	public static event Action DAOUpdate;

	public bool Initialized { get; private set; }

	public CruiseShip CurrentCruise { get; private set; }

	public CruiseShip LastCruise { get; private set; }

	public CruiseShip NextCruise { get; private set; }

	public string CurrentCruiseID { get { return CurrentCruise == null ? string.Empty : CurrentCruise.Id; } }

	/// <summary>True once the last cruise has ended and none runs now.</summary>
	public bool isFinalized { get { return CurrentCruise == null && LastCruise != null; } }

	public void Initialize()
	{
		Refresh();
		Initialized = true;
		SVEngineNotifications.PeriodicUpdate3sec += Update;
		if (DAOInitialized != null)
		{
			DAOInitialized();
		}
	}

	public void Dispose()
	{
		SVEngineNotifications.PeriodicUpdate3sec -= Update;
	}

	private void Update()
	{
		Refresh();
		if (DAOUpdate != null)
		{
			DAOUpdate();
		}
	}

	private void Refresh()
	{
		long now = NetStatus.ServerTime;
		List<ProtoCruiseShip> cruises = SVProtoDatabase.GetDataByType<ProtoCruiseShip>(true).Values.OrderBy(c => c.startTimestamp).ToList();
		ProtoCruiseShip current = cruises.FirstOrDefault(c => c.startTimestamp <= now && now < c.startTimestamp + c.durationSeconds);
		ProtoCruiseShip last = cruises.LastOrDefault(c => c.startTimestamp + c.durationSeconds <= now);
		ProtoCruiseShip next = cruises.FirstOrDefault(c => c.startTimestamp > now);
		CurrentCruise = current == null ? null : CurrentCruise != null && CurrentCruise.Id == current.id ? CurrentCruise : new CruiseShip(current);
		LastCruise = last == null ? null : LastCruise != null && LastCruise.Id == last.id ? LastCruise : new CruiseShip(last);
		NextCruise = next == null ? null : new CruiseShip(next);
	}
}
