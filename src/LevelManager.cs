/*
 * Drives the level-select and loading screens. playAnimationsOfLevel refreshes every Level button.
 * LoadingScreen, called from Level.selectLevel, runs the loading animation once and then loads
 * scene index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour {
    [Header ("GameObjects")]
    public GameObject loadingScreen;
    public GameObject pizza;
    public Transform pizzaPosition;
    public Text loadingText;
    public GameObject previousLevelsPanel;
    public GameObject nextLevelsPanel;
    public GameObject previousButton;
    public GameObject nextButton;
    public Sprite[] loadingItemsSprite;
    public Transform[] imagePositions;
    public Image[] loadingItemsImage;
    [Header ("Scripts")]
    public Level[] level;
    [Header("Other Variables")]
    public bool isPressed;
    

	// Use this for initialization
	void Start () {
	
	}

    public void playAnimationsOfLevel() {
        for(int i = 0; i < level.Length; i++)
        {
            // Once level 21 is unlocked, the second page of levels is shown instead of the first;
            // the check gives the same result on every pass.
            if(PlayerPrefs.GetInt(GameConstants.levelNumber + 21, 0) == 1)
            {
                nextButton.SetActive(false);
                previousLevelsPanel.SetActive(false);
                nextLevelsPanel.SetActive(true);
                previousButton.SetActive(true);
            }
            level[i].playAnimations();
        }
	}
    public void LoadingScreen()
    {
        // isPressed is never cleared here, so only the first selection starts loading.
        if (!isPressed)
        {
            isPressed = true;
            loadingScreen.SetActive(true);
            StartCoroutine(startLoading());
        }
    }
    IEnumerator startLoading()
    {
        yield return new WaitForSeconds(2);
        int counter = 0;
        SoundManager._instance.popDownSound(1f);
        // The pizza tween runs alongside the text loop below and plays its animation on arrival.
        LeanTween.move(pizza, pizzaPosition.position, 0.3f).setOnComplete(() =>
        {

             pizza.GetComponent<Animation>().Play();
        });
        while (true)
        {
            // Eight passes of five 0.2-second steps take 8 seconds on top of the first 2, so the
            // scene loads about 10 seconds after the tap. The item images get new random sprites
            // at the start of each pass.
            if (counter < 8)
            {
                for (int i = 0; i < loadingItemsImage.Length; i++)
                {
                    loadingItemsImage[i].sprite = loadingItemsSprite[Random.Range(0, loadingItemsSprite.Length)];
                }
                loadingText.text = "Loading";
                yield return new WaitForSeconds(0.2f);
                loadingText.text = "Loading.";
                yield return new WaitForSeconds(0.2f);
                loadingText.text = "Loading..";
                yield return new WaitForSeconds(0.2f);
                loadingText.text = "Loading...";
                yield return new WaitForSeconds(0.2f);
                loadingText.text = "Loading....";
                yield return new WaitForSeconds(0.2f);
            }
            else
            {
                break;
            }
            counter++;
        }
        SceneManager.LoadScene(1);
    }
}
