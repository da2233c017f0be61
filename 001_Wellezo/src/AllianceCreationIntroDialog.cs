using UnityEngine;

/// <summary>The dialog that welcomes the player to the club they have just created.</summary>
public class AllianceCreationIntroDialog : MonoBehaviour
{
}
