/*
 * Dialog whose Start only passes through to SocialGiftMFSDialog.Start.
 */
using UnityEngine;

public class SunshineSocialGiftMFSDialog : SocialGiftMFSDialog
{
	protected override void Start()
	{
		base.Start();
	}
}
