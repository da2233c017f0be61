/// <summary>
/// Component that accepts a bound property value passed as an untyped object.
/// </summary>
public interface IBindableComponent
{
	void BindProperty(object propertyValue);
}
