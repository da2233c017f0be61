/*
 * Turns a drag on the wheel into a physical spin that ends on the prize slot. A Rigidbody2D with
 * angular drag and frozen position is added to the spun object, and the collider is enabled only
 * in the SPIN state. On release, the drag speed gives a torque; the wheel model is asked to spin,
 * and the won slot's wheel position picks a torque range from SpinSpans, from which the applied
 * torque is drawn.
 */
using Legacy.Wellezo.Dravalin.ZLocalization;
using System;
using UnityEngine;

public class WatchToEarnSpinner : MonoBehaviour {
	public GameObject objectToSpin;
	private DateTime _now;
	private double _totalTimeDragged;
	private float _totalDeltaYDragged;
	private Rigidbody2D rb;
	private const string SND_WHEEL_SPIN = "sndWheelSpin";
	
	public const float SLOT_ANGLE = 30f;
	public const float VELOCITY_SLOW_FOR_PRIZE = 200f; //after how many degrees per second to slow down in the wheel spinning
	
	/// <summary>
	/// Two torque ranges for each of the 12 wheel positions, indexed by position minus one. The
	/// ranges are filled in Awake so they exist before Start and any press.
	/// </summary>
	SpinSpan[][] SpinSpans = new SpinSpan[12][] ;
	
	private const float MAX_TORQUE = 2000f;
	private const float MIN_TORQUE = 400f;
	
	private void Awake()
	{
		// build spin spans
		SpinSpans[0] = new SpinSpan[2] {new SpinSpan(775, 795), new SpinSpan(1169, 1185)};
		SpinSpans[1] = new SpinSpan[2] {new SpinSpan(813, 830), new SpinSpan(1203, 1217)};
		SpinSpans[2] = new SpinSpan[2] {new SpinSpan(842, 860), new SpinSpan(1235, 1253)};
		SpinSpans[3] = new SpinSpan[2] {new SpinSpan(878, 892), new SpinSpan(1269, 1284)};
		SpinSpans[4] = new SpinSpan[2] {new SpinSpan(910, 926), new SpinSpan(1302, 1318)};
		SpinSpans[5] = new SpinSpan[2] {new SpinSpan(942, 960), new SpinSpan(1333, 1350)};
		SpinSpans[6] = new SpinSpan[2] {new SpinSpan(974, 992), new SpinSpan(1366, 1385)};
		SpinSpans[7] = new SpinSpan[2] {new SpinSpan(1009, 1025), new SpinSpan(1400, 1418)};
		SpinSpans[8] = new SpinSpan[2] {new SpinSpan(1040, 1058), new SpinSpan(1432, 1450)};
		SpinSpans[9] = new SpinSpan[2] {new SpinSpan(1076, 1088), new SpinSpan(1465, 1480)};
		SpinSpans[10] = new SpinSpan[2]{new SpinSpan(1106, 1124), new SpinSpan(1498, 1514)};
		SpinSpans[11] = new SpinSpan[2]{new SpinSpan(1140, 1156), new SpinSpan(1530, 1550)};
	}

	// Use this for initialization
	void Start () 
	{
		rb = objectToSpin.AddComponent<Rigidbody2D>();
		rb.mass = 1;
		rb.simulated = true;
		rb.drag = 0;
		rb.angularDrag = 1.25f;
		rb.gravityScale = 0;
		rb.sleepMode = RigidbodySleepMode2D.StartAwake;
		rb.interpolation = RigidbodyInterpolation2D.None;
		// Freezing position leaves rotation as the only motion, and angular drag is what brings
		// the wheel to a stop.
		rb.constraints = RigidbodyConstraints2D.FreezePosition;
		RewardWheelModel.ChangeStateEvent += OnChangeState;
		// Applies the current state once, because the subscription above only catches later
		// changes.
		OnChangeState(RewardWheelManager.Instance.CurrentGameWheel.CurrentState);
	}

	void OnDestroy()
	{
		RewardWheelModel.ChangeStateEvent -= OnChangeState;
	}

	// The spinner takes a flick only while the wheel can spin.
	void OnChangeState(RewardWheelModel.GameState state)
	{
		GetComponent<Collider>().enabled = state == RewardWheelModel.GameState.SPIN;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			_now = SVDateTime.Now;
			_totalTimeDragged = 0;
			_totalDeltaYDragged = 0;
		}
		else
		{
			TimeSpan duration = SVDateTime.Now - _now;
			_totalTimeDragged = duration.TotalMilliseconds;
			// Velocity is vertical drag distance per millisecond. Example: 300 units in 100 ms
			// gives 3, and the torque is then max(3 × 400, -1 × 2000) = 1200; a downward drag
			// gives a negative value floored at -2000.
			float velocity = _totalDeltaYDragged / Convert.ToSingle(_totalTimeDragged);
			float torqueNeeded = Math.Max((velocity) * MIN_TORQUE, Vector2.down.y * MAX_TORQUE);
			if (Math.Abs(torqueNeeded) < 0)
			{
				ToasterHelper.ShowGenericActionToaster(ZLoc.instance.T("Dialogs", "WatchToEarn_Game_SpinFaster"), ZLoc.instance.T("Dialogs", "Okay"), () => {}, 3);
			}
			else
			{
				RewardWheelManager.Instance.SpinCurrentGameWheel();
				SVEngineNotifications.RaiseSound(SND_WHEEL_SPIN);
				// The drag torque only chooses a range; the torque actually applied is drawn at
				// random from that range for the won slot.
				float slotTorque = GetTorqueForSlot (RewardWheelManager.Instance.CurrentGameWheel.PlacementLastSlotWon, torqueNeeded);
				// Multiplying by Vector2.down.y, which is -1, makes the applied torque negative,
				// so the wheel turns clockwise.
				rb.AddTorque(slotTorque * Vector2.down.y, ForceMode2D.Force);
			}
		}
	}
	
	void OnDrag(Vector2 delta)
	{
		_totalDeltaYDragged += delta.y;
	}
	
	/// <summary>
	/// The slot must be a 1-based wheel position from 1 to 12, as returned by PlacementLastSlotWon.
	/// </summary>
	float GetTorqueForSlot(int slot, float userInputTorque)
	{
		SpinSpan[] slotSpans = SpinSpans[slot - 1];
		int index = 0;
		for(int i = 0; i < slotSpans.Length; i++)
		{
			if (userInputTorque < slotSpans[i].FarRight)
				index = i;
		}
		
		if (index != 0 && slotSpans[index - 1].FarRight - userInputTorque < slotSpans[index].FarRight - userInputTorque)
			index--;
		
		return UnityEngine.Random.Range((float)slotSpans[index].FarLeft, (float)slotSpans[index].FarRight);
	}
}
