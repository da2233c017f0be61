/*
 * Drives one cell of the waterfall minigame grid. Its type, read from the parent's template array
 * in Initialize, sets the cell's visibility, collider and state. Update then runs a per-frame
 * state machine: active reward cells pulse in scale, a projectile hit sends non-reward cells
 * popping up-left and then falling, and reward cells go straight to fallen. A fallen cell plays a
 * splash or splat animation, grants a fruit item, sprays reward doobers if it is a reward cell,
 * empties itself and asks the parent to check for a new template.
 */
using UnityEngine;
using System.Linq;

public class WaterfallMinigame1CellViewModel : ViewModelBase {

	//backing fields
	protected WaterfallMinigame1CellType _cellType;

	//gets/sets:
	//	XAML/NGUI Object Mappings:
	public GameObject sprite;
	public UILabel debugText;

	//	Local Objects:
	bool falling = false;

	//	properties inherited from parent:
	WaterfallMinigame1ViewModel parentViewModel;
	//Basic Variables:
	public bool connected = true;
	public int index = -1;
	public bool colliderActive = true;
	/// <summary>
	/// Written only inside this class, by the CellType setter, Initialize, Update,
	/// collidedWithProjectile and setFalling.
	/// </summary>
	public WaterfallMinigame1CellCurrentState currentState { get; protected set; }
	protected const float pulseSpeed = 0.2f;
	protected float currrentRatio = 1.0f;
	protected const float maxRatio = 1.1f;
	protected const float minRatio = 1.0f;
	protected bool pulsatingToLargerSize = true;

	//dropping/popping members
	protected const float popSpeed = 50.0f;
	protected const float popDistance = 0.05f;
	protected Vector3 popTargetPosition;
	protected Vector3 dropTargetPosition;
	/// <summary>
	/// 1.0f marks the acceleration as not yet chosen. The first read replaces it with a random
	/// value between 10 and 15 and keeps it, so each cell falls with its own constant acceleration.
	/// </summary>
	protected float _dropAcceleration = 1.0f;
	protected float dropAcceleration{
		get{
			if(_dropAcceleration == 1.0f){
				_dropAcceleration = Random.Range(10.0f, 15.0f);
			}
			return _dropAcceleration;
		}
	}
	/// <summary>
	/// These flags make the pop and drop targets be computed once, from the position the cell has
	/// when it enters that state.
	/// </summary>
	protected bool dropTargetPositionSet = false;
	protected bool popTargetPositionSet = false;
	protected float dropSpeed = 0.0f;

	//Cell Helper Bools
	public bool isRoof{
		get{
			return CellType == WaterfallMinigame1CellType.roof;
				}
	}
	public bool isRewardCell{
		get{
			return CellType == WaterfallMinigame1CellType.LTAReward ||
				CellType == WaterfallMinigame1CellType.goldReward ||
				CellType == WaterfallMinigame1CellType.silverReward;
		}
	}
	public WaterfallMinigame1CellType CellType
	{
		get{
			return _cellType;
		}
		// The order matters: enable or destroy runs first, then the state is set. A roof cell
		// keeps its collider enabled but hides its sprite, and an empty cell hides both. Every
		// branch uses sprite and debugText, so they must be assigned before CellType is set.
		set
		{
			_cellType = value;
			if(_cellType == WaterfallMinigame1CellType.empty)
			{
				destroyThisGameObject();
				currentState = WaterfallMinigame1CellCurrentState.inactive;
			}
			else if(_cellType == WaterfallMinigame1CellType.roof)
			{
				enableThisGameObject();
				sprite.SetActive(false);
				currentState = WaterfallMinigame1CellCurrentState.inactive;
			}
			else if(isRewardCell)
			{
				enableThisGameObject();
				currentState = WaterfallMinigame1CellCurrentState.active;
				colliderActive = true;
				markAsRewardCell();
			}
			else if(_cellType == WaterfallMinigame1CellType.nonreward)
			{
				enableThisGameObject();
				currentState = WaterfallMinigame1CellCurrentState.active;
				sprite.SetActive(true);
			}
		}
	}

	#region methods

	//public static methods:
	public static WaterfallMinigame1CellType convertIntToCellType(int x)
	{
		WaterfallMinigame1CellType output = WaterfallMinigame1CellType.empty;
		if(x == (int)WaterfallMinigame1CellType.roof)
		{
			output = WaterfallMinigame1CellType.roof;
		}
		if(x == (int)WaterfallMinigame1CellType.empty)
		{
			output = WaterfallMinigame1CellType.empty;
		}
		if(x == (int)WaterfallMinigame1CellType.nonreward)
		{
			output = WaterfallMinigame1CellType.nonreward;
		}
		if(x == (int)WaterfallMinigame1CellType.LTAReward)
		{
			output = WaterfallMinigame1CellType.LTAReward;
		}
		if(x == (int)WaterfallMinigame1CellType.goldReward)
		{
			output = WaterfallMinigame1CellType.goldReward;
		}
		if(x == (int)WaterfallMinigame1CellType.silverReward)
		{
			output = WaterfallMinigame1CellType.silverReward;
		}
		return output;
	}

	public override void Initialize (ViewModelBase parent, params object[] models)
	{
		base.Initialize (parent, models);
		parentViewModel = parent as WaterfallMinigame1ViewModel;
		currentState = WaterfallMinigame1CellCurrentState.inactive;
		// models[1] must be a boxed int, used as the index into the parent's currentTemplate. Any
		// other type makes the cast throw.
		index = (int)models[1];
		//Init from parent template array:
		if(parentViewModel != null && sprite != null)
		{
			CellType = convertIntToCellType(parentViewModel.currentTemplate[index]);
		}

		//init pulsating cells
		currrentRatio = Random.Range(minRatio, maxRatio);
		pulsatingToLargerSize = (Random.Range(0, 2) == 0);
	}

	//Local methods:
	System.Collections.IEnumerator deleteAnimationAfterDelay(float delay, GameObject go)
	{
		// Waits the given number of seconds, then removes the spawned animation object.
		yield return new WaitForSeconds(delay);
		NGUITools.Destroy(go);
	}

	void Update()
	{
		// The states are checked with separate ifs rather than else-ifs, so a cell that reaches
		// its target can go from popping to falling to fallen within one frame.
		if (currentState != WaterfallMinigame1CellCurrentState.inactive)
		{
			if(currentState == WaterfallMinigame1CellCurrentState.active)
			{
				if(isRewardCell)
				{
					PulsateThis();
				}
			}
			
			if(currentState == WaterfallMinigame1CellCurrentState.popping)
			{
				if(!popTargetPositionSet)
				{
					// The target is popDistance left of and above the current position. The
					// two-argument Vector3 constructor sets z to 0.
					popTargetPosition = new Vector3(this.gameObject.transform.position.x - popDistance, this.gameObject.transform.position.y + popDistance);
					popTargetPositionSet = !popTargetPositionSet;
				}
				// Vector3.MoveTowards never overshoots, so the exact equality check below is
				// reached. At 50 units per second and 60 fps a step is about 0.83, larger than
				// 0.05, so the pop ends in one frame.
				this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position, popTargetPosition, popSpeed * Time.deltaTime);
				if(this.gameObject.transform.position == popTargetPosition)
				{
					currentState = WaterfallMinigame1CellCurrentState.falling;
				}
			}
			if(currentState == WaterfallMinigame1CellCurrentState.falling)
			{
				if(!dropTargetPositionSet)	
				{
					// The cell drops straight down to the y of the minigame's bottomBoundary.
					dropTargetPosition = new Vector3(this.gameObject.transform.position.x, WaterfallMinigame1ViewModel.Instance.bottomBoundary.transform.position.y);
					dropTargetPositionSet = !dropTargetPositionSet;
				}
				this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position, dropTargetPosition, dropSpeed * Time.deltaTime);
				// Speed starts at 0 (reset by enable and destroy), so the first frame does not
				// move the cell. For example, with acceleration 12 and a 0.02 s frame, the speed
				// is 0.24 after that frame.
				dropSpeed += dropAcceleration * Time.deltaTime;
				if(this.gameObject.transform.position == dropTargetPosition)
				{
					currentState = WaterfallMinigame1CellCurrentState.fallen;
				}
			}
			if(currentState == WaterfallMinigame1CellCurrentState.fallen)
			{
				if(isRewardCell)
				{
					SVSoundManager.Instance.PlaySoundEvent("sndWaterfallCollect");

					GameObject splatAnim = NGUITools.AddChild(this.gameObject, parentViewModel.animator.fruitSplatAnimation);
					splatAnim.transform.localScale = new Vector3(40, 40);
					splatAnim.SetActive(true);
					// The splat prefab's Animator is on its first child, while the splash prefab's
					// Animator is on its root. The current state's clip length is used as the
					// delay, so each instance is removed after one play.
					StartCoroutine(deleteAnimationAfterDelay(splatAnim.transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length, splatAnim));
				}
				else
				{
					GameObject splashAnim = NGUITools.AddChild(this.gameObject, parentViewModel.animator.splashAnimation);
					splashAnim.transform.localScale = new Vector3(40, 40);
					splashAnim.SetActive(true);
					StartCoroutine(deleteAnimationAfterDelay(splashAnim.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length, splashAnim));
				}

				// Each fallen cell grants one fruit item silently and adds one to the parent's
				// fruitsCollected.
				ItemReward reward = new ItemReward("Dummy_WaterfallV1_Fruits", 1);
				parentViewModel.fruitsCollected++;
				if (reward != null)
				{
					reward.GrantSilently(false, true, false);
				}

				if(isRewardCell)
				{
					// LTA rewards go through sprayAndGrantLTADoober, while gold and silver pass
					// their CellType. Both use the position before the cell is emptied.
					if(CellType == WaterfallMinigame1CellType.LTAReward)
					{
						parentViewModel.sprayAndGrantLTADoober(this.gameObject.transform.position);
					}
					else{
						parentViewModel.sprayRewardDoober(this.gameObject.transform.position, CellType);
					}
					CellType = WaterfallMinigame1CellType.empty;
				}
				else{
					CellType = WaterfallMinigame1CellType.empty;
				}

				currentState = WaterfallMinigame1CellCurrentState.inactive;

				// Called last, once this cell is emptied and inactive.
				parentViewModel.checkTransitionToNewTemplate();
			}
		}
	}

	/// <summary>
	/// Moves the scale back and forth between 1.0 and 1.1 at 0.2 per second, so each half cycle
	/// takes 0.5 s. Mathf.MoveTowards lands exactly on the bound, which lets the equality checks
	/// flip the direction. The whole localScale is overwritten.
	/// </summary>
	void PulsateThis()
	{
		if(pulsatingToLargerSize)
		{
			currrentRatio = Mathf.MoveTowards(currrentRatio, maxRatio, pulseSpeed * Time.deltaTime);
			this.gameObject.transform.localScale = Vector3.one * currrentRatio;
			if(currrentRatio == maxRatio)
			{
				pulsatingToLargerSize = !pulsatingToLargerSize;
			}
		}
		else{
			currrentRatio = Mathf.MoveTowards(currrentRatio, minRatio, pulseSpeed * Time.deltaTime);
			this.gameObject.transform.localScale = Vector3.one * currrentRatio;
			if(currrentRatio == minRatio)
			{
				pulsatingToLargerSize = !pulsatingToLargerSize;
			}
		}
	}
	//refreshes the UI bound to isRewardCell
	public void markAsRewardCell()
	{
		NotifyPropertyChanged("isRewardCell");
	}

	/// <summary>
	/// Expects a CircleCollider2D on the same object; without one, the enabled access throws.
	/// </summary>
	public void enableThisGameObject()
	{
		this.sprite.SetActive(true);
		dropSpeed = 0;
		this.debugText.gameObject.SetActive(false);
		this.colliderActive = true;
		this.gameObject.GetComponent<CircleCollider2D>().enabled = true;
	}

	public void destroyThisGameObject()
	{
		this.sprite.SetActive(false);
		dropSpeed = 0;
		this.debugText.gameObject.SetActive(false);
		this.colliderActive = false;
		this.gameObject.GetComponent<CircleCollider2D>().enabled = false;;
	}

	/// <summary>
	/// Reward cells skip the pop and fall and are collected at their current position on the next
	/// Update.
	/// </summary>
	public void collidedWithProjectile()
	{
		colliderActive = false;
		if(isRewardCell)
		{
			currentState = WaterfallMinigame1CellCurrentState.fallen;
		}
		else{
			currentState = WaterfallMinigame1CellCurrentState.popping;
		}
	}

	/// <summary>
	/// Only active cells start falling, and they skip the pop. Cells in any other state are left
	/// unchanged.
	/// </summary>
	public void setFalling()
	{
		if(currentState == WaterfallMinigame1CellCurrentState.active)
		{
			currentState = WaterfallMinigame1CellCurrentState.falling;
		}

	}

	#endregion methods
}
