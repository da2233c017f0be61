/// <summary>
/// Proto item exposing a settable icon string.
/// </summary>
public interface IProtoItem
{
	string icon { get; set; }
}
