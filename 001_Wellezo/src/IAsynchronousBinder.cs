/// <summary>
/// Lets a caller poll whether an asynchronous bind has finished.
/// </summary>
public interface IAsynchronousBinder
{
	bool IsBindComplete();
}
