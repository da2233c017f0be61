/*
 * Keeps a dialog reference and disables this component as soon as it starts.
 */
using UnityEngine;

public class SVAnimateDialogOnTap : MonoBehaviour
{
    public SVDialog Dialog;

	private void Start()
    {
        enabled = false;
	}

    private void OnClick()
    {
    }
}
