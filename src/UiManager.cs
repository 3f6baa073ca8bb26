/*
 * Connects level UI to the game manager. It forwards coin, customer-count and timer updates to
 * their widgets. It shows the level-target screen and pauses time once that screen is open. The
 * play button resumes time, hides the screen and starts the game, and the home button returns to
 * scene 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiManager : MonoBehaviour {

	[Header ("Managers")]
	public GameManager gameManager;

	[Header ("GameObjects")]
	public GameObject targetScreen;

	[Header ("UI Stuff")]
	public Text levelTextNumber;
	public Text totalCustomerText;
	public Text targetCustomerText;
	public Text totalTimeText;

	public Timer timer;
	public Coins coins;
	public CustomerUI customerUI;


	public void addCoins(int coinsForAdd){
		coins.addCoins (coinsForAdd);
	}

	public void setTotalCustomers(int customers){
		customerUI.setTotalcustomers (customers);
	}

	public void timeEndOfLevel(){

	}

	public void setTimerOfLevel(int timeOfLevel){
		timer.setTime (timeOfLevel);
	}

	public void updateCustomerCounter(int number){
		customerUI.updateCustomer (number);
	}

	public void showTargetScreen(){

		// Every value is read from gameManager when this runs, so those fields must be set before
		// it is called.
		levelTextNumber.text = gameManager.levelNumber.ToString ();
		totalCustomerText.text = gameManager.totalCustomers.ToString ();
		targetCustomerText.text = gameManager.targetCustomers.ToString ();
		totalTimeText.text = gameManager.timeOfLevel.ToString ();
			
		SoundManager._instance.popDownSound(1.0f);
		targetScreen.transform.parent.gameObject.SetActive (true);
		targetScreen.SetActive (true);
		LeanTween.scale (targetScreen, Vector3.one, 0.3f).setOnComplete (() => {
			// Time is paused only after the 0.3-second scale-in finishes.
			Time.timeScale = 0.0f;
		});

	}

	public void clickOnPlayButton(){
		// Time scale is restored before anything else, which undoes the pause set by
		// showTargetScreen. startGame is called only after the screen has shrunk and been hidden.
		Time.timeScale = 1.0f;
		SoundManager._instance.buttonSound(1.0f);
		SoundManager._instance.popUpSound (1.0f);
		LeanTween.scale (targetScreen, new Vector3 (0.3f, 0.3f, 0.3f), 0.3f).setOnComplete (() => {
			targetScreen.transform.parent.gameObject.SetActive (false);
			targetScreen.SetActive (false);
			gameManager.startGame ();


		});
	}

	public void clickOnHomeButton(){
		// Time.timeScale is global and stays the same across scene loads, so it is reset here to
		// keep scene 0 from loading paused.
		Time.timeScale = 1.0f;
		ConsoliGSSUtills.logScreen ("home Button Clicked");
		ConsoliGSSUtills.showAd (1);
		Application.LoadLevel (0);

	}

	public int totalCustomers(){


		// This always returns 0, whatever the level state.
		return 0;
	}

	public void stopTimeOfLevel(){
		timer.stopTime ();
	}
		
	public void levelTimeUp(){		
		// This hands the time-up event straight to gameManager.
		gameManager.levelTimeUp ();
	}

}
