/*
 * On each bind, shows an MDS toaster for the duration set here.
 */
using UnityEngine;

public class ButtonMDSToasterBinder : UIBinderBase
{
	public float duration;

	protected override void OnBind ()
	{
		ToasterHelper.ShowMDSToaster(duration);
	}
}
