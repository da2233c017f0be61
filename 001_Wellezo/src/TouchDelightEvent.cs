/// <summary>
/// Entity event for tap reactions; CreateEvent sets both Name and Value to the given string.
/// </summary>
public class TouchDelightEvent : EntityEvent
{
    public const string TOUCH_DELIGHT = "TapReactionEvent_TapDelight";

    public static TouchDelightEvent CreateEvent(string value)
    {
        return new TouchDelightEvent
        {
            Name = value,
            Value = value
        };
    }
}
