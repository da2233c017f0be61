/// <summary>The game's experiment manager, reached through Instance.</summary>
public class EosManager : ExperimentManager
{
	public static EosManager Instance { get; private set; }

	protected override void Awake()
	{
		Instance = this;
		base.Awake();
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}
}
