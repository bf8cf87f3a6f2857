using UnityEngine;

/// <summary>
/// Plays the game's sound effects; clips holds one clip per SoundName, in its order.
/// </summary>
public class GTSoundManager : MonoBehaviour {

	public enum SoundName { BTNClickSFX, PurchaseSFX }

	public static GTSoundManager instance_;
	public AudioSource audioSource;
	public AudioClip[] clips;

	void Awake () {
		instance_=this;
	}

	public void PlayMusic(SoundName cName)
	{
		audioSource.clip=clips[(int)cName];
		audioSource.Play();
	}
}
