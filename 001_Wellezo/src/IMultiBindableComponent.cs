using System.Collections;
using System.Collections.Generic;

/// <summary>
/// To allow a class to bind its properties to one or more
/// EntityComponent properties.
/// </summary>
public interface IMultiBindableComponent
{
	/// <summary>
	/// Binds the property to a valid component. It determines what and how
	/// to bind the property to = i. e. it may choose to bind the property for visibility
	/// in the case of bool values
	/// </summary>
	/// <param name="key">The key to use for looking up the correct method to bind the component with.</param>
	/// <param name="propertyValue"> The property to bind</param>
	void BindProperty(string key, object propertyValue);
	
	/// <summary>
	/// obtain a list of valid keys for binding.
	/// </summary>
	/// <returns>list of valid keys.</returns>
	IList<string> GetValidBindKeys();
}
