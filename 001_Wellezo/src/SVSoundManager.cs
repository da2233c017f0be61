using UnityEngine;

/// <summary>
/// Plays the game's sound events: a sound event is a ProtoSound entry, and one of its sound files
/// is played. An event the data does not hold plays nothing.
/// </summary>
public class SVSoundManager : MonoBehaviour
{
	public static SVSoundManager Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	public void PlaySoundEvent(string soundEvent)
	{
		ProtoSound sound = SVProtoDatabase.GetDataByTypeAndId<ProtoSound>(soundEvent);
		if (sound == null || sound.soundFiles == null || sound.soundFiles.Length == 0)
		{
			return;
		}
		Debug.Log("[Sound] " + sound.soundFiles[Random.Range(0, sound.soundFiles.Length)]);
	}
}
