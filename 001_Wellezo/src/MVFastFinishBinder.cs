using UnityEngine;

/// <summary>
/// MVVM wrapper for fast finish
/// </summary>
public class MVFastFinishBinder : UIBinderBase
{
	public FastFinish _fastFinish;

	[BindableProperty(BindableProperty.PropertyType.Property)]
	public string _fastFinishParams;

	// Optional: provide prefab path for fast finish prefab (for example with action button on the left)
	///////////////////////////////////////////////////////////////////////////////////////////////////
	[BindableProperty(BindableProperty.PropertyType.Property)]
	public string _optionalPrefabPath;

	protected override void OnBind()
	{
		var p = Invoke(hostViewModel, _fastFinishParams);
		// A null result from the params member skips both setup and the prompt.
		if (p != null)
		{
			// An object of a different type becomes null here and is still passed to Setup.
			FastFinishParams param = p as FastFinishParams;

			_fastFinish.Setup(param);

			// use prefab path if provided, otherwise use default
			//////////////////////////////////////////////////////////
			if (!string.IsNullOrEmpty(_optionalPrefabPath))
			{
				p = Invoke(hostViewModel, _optionalPrefabPath);
				// A prefab path that resolves to null or empty text falls back to the default
				// window.
				if (p != null && !string.IsNullOrEmpty(p.ToString()))
				{
					_fastFinish.ShowFastFinishPrompt(p.ToString());
					return;
				}
			}

			// use the default window
			//////////////////////////
			_fastFinish.ShowFastFinishPrompt("UIPrefabFolder/PickWindowFastFinish");
		}
	}
}
