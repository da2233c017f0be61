/// <summary>An animation's event: its name and its value (such as the time it fires at).</summary>
public class FVAnimationEvent
{
	public string Name { get; private set; }
	public float Value { get; private set; }

	public static FVAnimationEvent CreateEvent(string name, float value)
	{
		return new FVAnimationEvent { Name = name, Value = value };
	}
}
