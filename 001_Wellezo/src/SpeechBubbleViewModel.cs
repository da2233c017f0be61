/*
 * Holds a speech bubble's text for binding. The text is kept in a static field, so every instance
 * reads and writes the same value, and each set raises a change notice for BubbleTxt.
 */
using Com.Cymetec.ClientFramework;
using Com.Cymetec.ClientFramework.UI;
using UnityEngine;

public class SpeechBubbleViewModel : ViewModelBase
{
	public static string _bubbleTxt;
	private const int REQUIRED_ARGUMENT_COUNT = 1;

	public SpeechBubbleViewModel() 
	{}

	public override void Initialize(ViewModelBase parent, params object[] models) 
	{
		base.Initialize(parent, models);
	}

	void OnDestroy()
	{
	}

	private void OnBoostsChanged(Boost boost)
	{	
	}

	public string BubbleTxt
	{
		get { return _bubbleTxt;}
		set 
		{
			_bubbleTxt = value;
			NotifyPropertyChanged("BubbleTxt");
		}
	}


	public virtual void OnCloseClick()
	{
	}
}
