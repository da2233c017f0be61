/*
 * Carries only MOTD data and its host dialog, with no behaviour.
 */
using UnityEngine;

public class SimpleMOTD : MonoBehaviour, IMotdData
{
	public ProtoMotd MotdData { get; set; }
	public MotdMainDialog MotdMainDialog { get; set; }
}
