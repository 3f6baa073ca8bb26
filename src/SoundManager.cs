/*
 * Plays music and one-shot sound effects through two AudioSources held by one persistent instance,
 * which other classes reach through _instance. Music is gated by the musicStatus preference and
 * effects by soundStatus. Both default to 1 when unset, so audio is on until the player turns it
 * off. Most effects choose a random clip from an array, while the others play a single assigned
 * clip.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {


	[Header ("Managers")]
	public static SoundManager _instance=null;


	[Header ("Audio Sources")]
	public AudioSource soundAudioSource;
	/// <summary>
	/// Only this source is started and stopped by the music methods. Its clip is swapped by
	/// changeTrack.
	/// </summary>
	public AudioSource musicAudioSource;

	[Header ("Tracks")]
	public AudioClip[] gamePlayMusic;
	public AudioClip mainMenuMusic;
	public AudioClip levelSelectionMusic;

	[Header ("Game Complete Sounds")]
	public AudioClip[] levelComplete;
	public AudioClip[] levelFail;

	[Header ("Pop Ups")]
	public AudioClip[] popUp;
	public AudioClip[] popDown;

	[Header ("UI Sounds")]
	public AudioClip[] buttons;
	public AudioClip[] coinsAdd;
	public AudioClip coinsCount;
	public AudioClip coinsThrough;
	public AudioClip[] coinsSubtract;
	public AudioClip[] clock;
	public AudioClip[] customerEnter;
	public AudioClip[] customerLeave;
	public AudioClip[] sparckels;

	[Header ("Game Play Sounds")]
	public AudioClip itemCook;
	public AudioClip itemBurnt;
	public AudioClip[] trash;
	public AudioClip itemPick;
	public AudioClip boiling;
	public AudioClip frying;
	public AudioClip[] itemPlaced;
	public AudioClip itemTap;
	public AudioClip[] itemUnlock;
	public AudioClip wrongPick;
	public AudioClip pouring;
	public AudioClip ovenDoorOpen;
	public AudioClip ovenDoorClose;
	public AudioClip oven;
	public AudioClip saucePouring;
	public AudioClip itemThrow;
	public AudioClip truck;
	public AudioClip typing;
	public AudioClip calculator;


	/// <summary>
	/// The first instance claims _instance and is kept alive across loads; a second copy in a later
	/// scene is destroyed.
	/// </summary>
	void Awake(){
		if (_instance == null) {
			_instance = this;
		} else {
			Destroy (this.gameObject);
			return;
		}
		DontDestroyOnLoad (this.gameObject);
	}

	#region Music

	// =-=-=-=- For Music =-=-=-=-=
	public void playMusic(){
		// Only a stored value of exactly 1, or no value at all, lets music play. Any other stored
		// number keeps it silent.
		if (PlayerPrefs.GetInt (GameConstants.musicStatus, 1) == 1) {
			musicAudioSource.Play ();
		}
	}

	/// <summary>
	/// The clip is replaced even when music is off. It is then played only if musicStatus allows.
	/// </summary>
	public void changeTrack(AudioClip track){
		musicAudioSource.clip = track;
		playMusic ();
	}

	/// <summary>
	/// Stop runs whatever the music preference says.
	/// </summary>
	public void stopMusic(){
		musicAudioSource.Stop ();
	}
	#endregion

	#region Sounds

	// =-=-=-=-= For Sounds =-=-=-=-=
	public void levelCompleteSound(float volume){
		// The integer Random.Range excludes its upper bound, so the index runs from 0 to Length-1.
		// With three clips, for example, it picks 0, 1 or 2.
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			int randomIndex = Random.Range (0, levelComplete.Length);
			// The volume is a scale applied on top of the source's own volume. Every caller in
			// these files passes 1.0.
			soundAudioSource.PlayOneShot (levelComplete[randomIndex],volume);
		}
	}

	public void levelFailSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			int randomIndex = Random.Range (0, levelFail.Length);
			soundAudioSource.PlayOneShot (levelFail[randomIndex],volume);
		}
	}


	public void popUpSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			int randomIndex = Random.Range (0, popUp.Length);
			soundAudioSource.PlayOneShot (popUp[randomIndex],volume);
		}
	}


	public void popDownSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			int randomIndex = Random.Range (0, popDown.Length);
			soundAudioSource.PlayOneShot (popDown[randomIndex],volume);
		}
	}

	public void buttonSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			int randomIndex = Random.Range (0, buttons.Length);
			soundAudioSource.PlayOneShot (buttons[randomIndex],volume);
		}
	}

	public void coinsAddSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			int randomIndex = Random.Range (0, coinsAdd.Length);
			soundAudioSource.PlayOneShot (coinsAdd [randomIndex],volume);
		}
	}


	public void coinsSubtractSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			int randomIndex = Random.Range (0, coinsSubtract.Length);
			soundAudioSource.PlayOneShot (coinsSubtract [randomIndex],volume);
		}
	}


	public void clockSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			int randomIndex = Random.Range (0, clock.Length);
			soundAudioSource.PlayOneShot (clock [randomIndex],volume);
		}
	}


	public void customerEnterSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			int randomIndex = Random.Range (0, customerEnter.Length);
			soundAudioSource.PlayOneShot (customerEnter [randomIndex],volume);
		}
	}


	public void customerLeaveSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			int randomIndex = Random.Range (0, customerLeave.Length);
			soundAudioSource.PlayOneShot (customerLeave [randomIndex],volume);
		}
	}


	/// <summary>
	/// Unlike the array-based methods, this plays one fixed clip with no random choice.
	/// </summary>
	public void coinsCountSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			soundAudioSource.PlayOneShot (coinsCount, volume);
		}
	}

	public void sparcklesSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			int randomIndex = Random.Range (0, sparckels.Length);
			soundAudioSource.PlayOneShot (sparckels [randomIndex],volume);
		}
	}

	public void itemCookSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			soundAudioSource.PlayOneShot (itemCook, volume);
		}
	}

	public void itemBurntSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			soundAudioSource.PlayOneShot (itemBurnt, volume);
		}
	}

	public void itemPickSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			soundAudioSource.PlayOneShot (itemPick, volume);
		}
	}

	public void itemUnlockSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			int randomIndex = Random.Range (0, itemUnlock.Length);
			soundAudioSource.PlayOneShot (itemUnlock [randomIndex],volume);
		}
	}

	public void itemTapSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			soundAudioSource.PlayOneShot (itemTap, volume);
		}
	}

	/// <summary>
	/// This follows the same random-pick pattern as the sounds above, taken from the trash array.
	/// </summary>
	public void trashSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			int randomIndex = Random.Range (0, trash.Length);
			soundAudioSource.PlayOneShot (trash [randomIndex],volume);
		}
	}

	public void wrongPickSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			soundAudioSource.PlayOneShot (wrongPick, volume);
		}
	}

	public void pouringSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			soundAudioSource.PlayOneShot (pouring, volume);
		}
	}

	public void ovenDoorOpenSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			soundAudioSource.PlayOneShot (ovenDoorOpen, volume);
		}
	}

	public void ovenDoorCloseSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			soundAudioSource.PlayOneShot (ovenDoorClose, volume);
		}
	}

	public void ovenSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			soundAudioSource.PlayOneShot (oven, volume);
		}
	}

	public void saucePouringSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			soundAudioSource.PlayOneShot (saucePouring, volume);
		}
	}

	/// <summary>
	/// Chair calls this when a served item reaches its order slot.
	/// </summary>
	public void itemThrowSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			soundAudioSource.PlayOneShot (itemThrow,volume);
		}
	}
	/// <summary>
	/// A random clip is taken from itemPlaced. The array needs at least one entry.
	/// </summary>
	public void itemPlacedSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			int randomIndex = Random.Range (0, itemPlaced.Length);
			soundAudioSource.PlayOneShot (itemPlaced [randomIndex], volume);
		}
	}

	public void truckSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			soundAudioSource.PlayOneShot (truck,volume);
		}
	}


	public void fryingSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			soundAudioSource.PlayOneShot (frying, volume);
		}
	}

	public void boilingSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			soundAudioSource.PlayOneShot (boiling,volume);
		}
	}

	public void coinsThroughSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			soundAudioSource.PlayOneShot (coinsThrough,volume);
		}
	}

	public void typingSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			soundAudioSource.PlayOneShot (typing, volume);
		}
	}


	/// <summary>
	/// Like every effect method here, nothing plays once soundStatus is stored as anything other
	/// than 1.
	/// </summary>
	public void calculatorSound(float volume){
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			soundAudioSource.PlayOneShot (calculator,volume);
		}
	}
	#endregion

}
