/*
 * Dialog component with empty close and OK handlers and a constant of six.
 */
using UnityEngine;

public class ItemsCleanedUpDialog : MonoBehaviour
{
    public const int COINS_PER_DOOBER = 6;
    public void OnClickClose()
    {
    }

    public void OnClickOk()
    {
    }
}
