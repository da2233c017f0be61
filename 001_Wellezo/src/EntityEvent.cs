/*
 * Holds an event name, an optional string value and the sending GameObject, both defaulting to
 * null.
 */
using UnityEngine;

public class EntityEvent
{
	public EntityEvent() { }

	public EntityEvent(string name, string value = null, GameObject sender = null)
	{
		Name = name;
		Value = value;
		Sender = sender;
	}

	public string Name { get; set; }
	public string Value { get; set; }
	public GameObject Sender { get; set; }
}
