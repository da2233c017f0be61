using System;
using System.ComponentModel;
using System.Globalization;

/// <summary>
/// Tracks a stat when its widget is touched: the stat's taxonomy and value come from its tokens,
/// read from the view model where they name a property. It binds on a touch only, not on the view
/// model's changes.
/// </summary>
public abstract class UITouchTrackingBinder : UIBinderBase
{
	public StatTokenProperty counterToken;
	public StatTokenProperty kingdomToken;
	public StatTokenProperty phylumToken;
	public StatTokenProperty classToken;
	public StatTokenProperty familyToken;
	public StatTokenProperty genusToken;
	public StatTokenProperty value;

	protected override void Start()
	{
		AttachToViewModel();
	}

	protected override void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
	{
	}

	private void OnClick()
	{
		CheckAndBind();
	}

	/// <summary>The token's text: the property's value for a property token, else the text itself.</summary>
	protected string Invoke(StatTokenProperty token)
	{
		if (token == null)
		{
			return null;
		}
		return token.isProperty ? Convert.ToString(Invoke(hostViewModel, token.propertyValue), CultureInfo.InvariantCulture) : token.propertyValue;
	}
}
