/*
 * Sells two power-ups for a waiting customer and runs the dialogue and shop flow around them.
 * refreshTime and stopTime check the saved coins and set powerUpNumber. Once the matching dialogue
 * has been seen, they apply the power-up at once; on first use or when coins are short, they open
 * the dialogue, scale it up and then pause with Time.timeScale 0. clickOnOK restores time and acts
 * on powerUpNumber, and clickOnNotOk and runGame shrink and hide the dialogue. Each power-up
 * subtracts its cost through Coins._instance and calls customer.stopTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Contains script of power up.
/// 1st power up is for refresh time again.
/// 2nd power up is for stop time.
/// </summary>
namespace FarmCashier
{
    public class PowerUp : MonoBehaviour
    {
        public static PowerUp _instance;

        public Customer customer;
        public int costOfRefreshTime;
        public int costOfCandy;

        public GameObject[] robotPositions;
        public Sprite[] candyImages;


        public ParticleSystem particles;
        public GameObject dialogue;
        public Text priceText;
        public Text totalText;
        /// <summary>
        /// Set by refreshTime and stopTime and read by clickOnOK: 1 means refresh, 2 means candy
        /// and 3 means open the shop; any other value only closes the dialogue.
        /// </summary>
        public int powerUpNumber;
        public GameObject shop;
        public bool isUsed;
        // Use this for initialization
        void Start()
        {
        }

        private void Awake()
        {
            // Only the first instance to wake becomes _instance.
            if (_instance == null)
            {
                _instance = this;
            }
        }

        public void refreshTime()
        {
            int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
            totalText.text = "You Have <color=blue>" + totalCoins.ToString() + "</color> coins";
            // A cost equal to the total counts as affordable, so 50 coins covers a cost of 50.
            if (costOfRefreshTime <= totalCoins)
            {
                priceText.text = "You can refresh the time of customer with this power up by <color=blue>" + costOfRefreshTime.ToString() + " </color> Coins. Do you Want use this?";

                // The refresh is applied without a dialogue only when the first-use flag is
                // already 1 and a customer is waiting.
                if (PlayerPrefs.GetInt(GameConstants.isRobotDialogueShown, 0) == 1 && customer.isCustomerWaiting)
                {
                    robotRefreshTime();
                }
                powerUpNumber = 1;
            }
            else
            {
                priceText.text = "You don't have enough coins. Do you want to get more coins?";
                powerUpNumber = 3;
                dialogue.transform.parent.gameObject.SetActive(true);
                dialogue.SetActive(true);
                // The pause starts only after the 0.3 s scale-up, because stopGame runs when the
                // tween completes.
                LeanTween.scale(dialogue, new Vector3(1.0f, 1.0f, 1.0f), 0.3f).setOnComplete(stopGame);
            }
            // The confirm dialogue opens on the first use ever only; the saved flag then buys at
            // once above.
            if (PlayerPrefs.GetInt(GameConstants.isRobotDialogueShown, 0) == 0)
            {
                isUsed = true;
                PlayerPrefs.SetInt(GameConstants.isRobotDialogueShown, 1);
                dialogue.transform.parent.gameObject.SetActive(true);
                dialogue.SetActive(true);
                LeanTween.scale(dialogue, new Vector3(1.0f, 1.0f, 1.0f), 0.3f).setOnComplete(stopGame);
            }
 
            
            SoundManager._instance.buttonSound(1.0f);

        }
        public void stopGame()
        {
            // Freezes scaled game time until a button handler sets timeScale back to 1.
            Time.timeScale = 0.0f;
        }

        public void stopTime()
        {
            int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
            if (costOfCandy <= totalCoins)
            {
                priceText.text = "You can stop the time of customer with this power up by " + costOfCandy.ToString() + " Coins. Do you Want use this?";
                // Once the candy dialogue has been seen and a customer is waiting, the candy is
                // bought at once without asking.
                powerUpNumber = 2;
                if (PlayerPrefs.GetInt(GameConstants.isCandyDialogueShown, 0) == 1 && customer.isCustomerWaiting)
                {
                    candyStopTime();
                }
            }
            else
            {
                priceText.text = "You don't have enough coins. Do you want to get more coins?";
                powerUpNumber = 3;
                dialogue.transform.parent.gameObject.SetActive(true);
                dialogue.SetActive(true);
                LeanTween.scale(dialogue, new Vector3(1.0f, 1.0f, 1.0f), 0.3f).setOnComplete(stopGame);
            }



            // The first call always opens the dialogue, even when coins are short.
            if (PlayerPrefs.GetInt(GameConstants.isCandyDialogueShown, 0) == 0)
            {
                PlayerPrefs.SetInt(GameConstants.isCandyDialogueShown, 1);
                dialogue.transform.parent.gameObject.SetActive(true);
                dialogue.SetActive(true);
                LeanTween.scale(dialogue, new Vector3(1.0f, 1.0f, 1.0f), 0.3f).setOnComplete(stopGame);
            }

            SoundManager._instance.buttonSound(1.0f);
        }

        public void clickOnOK()
        {
            SoundManager._instance.buttonSound(1.0f);

            // Time is restored first, which undoes the pause from stopGame before any power-up is
            // applied.
            Time.timeScale = 1.0f;
            if (powerUpNumber == 1)
            {
                int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
                // The coin and waiting checks are repeated at click time; if either fails, nothing
                // is charged and the dialogue just closes.
                if (costOfRefreshTime <= totalCoins && customer.isCustomerWaiting)
                {
                    robotRefreshTime();
                }
                runGame();
            }
            else if (powerUpNumber == 2)
            {
                int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
                if (costOfCandy <= totalCoins && customer.isCustomerWaiting)
                {
                    candyStopTime();

                }
                runGame();
            }
            else if (powerUpNumber == 3)
            {
                // The shop's parent is shown first, then the dialogue shrinks, the shop scales up,
                // and the game pauses again when that tween completes.
                shop.transform.parent.gameObject.SetActive(true);
                LeanTween.scale(dialogue, new Vector3(0.3f, 0.3f, 0.3f), 0.3f).setOnComplete(() =>
                {
                    dialogue.SetActive(false);
                    shop.SetActive(true);
                    LeanTween.scale(shop, new Vector3(1.0f, 1.0f, 1.0f), 0.3f).setOnComplete(stopGame);
                });
            }
            else
            {
                runGame();
            }

        }

        public void clickOnNotOk()
        {
            Time.timeScale = 1.0f;

            // The dialogue is closed in two tweens: this shrink, then runGame's own shrink and
            // hide.
            LeanTween.scale(dialogue, new Vector3(0.3f, 0.3f, 0.3f), 0.3f).setOnComplete(runGame);
        }

        public void runGame()
        {
            // Shrinks the dialogue to 0.3 scale, then hides it and its parent; reopening scales it
            // back to 1.
            LeanTween.scale(dialogue, new Vector3(0.3f, 0.3f, 0.3f), 0.3f).setOnComplete(() =>
            {
                dialogue.transform.parent.gameObject.SetActive(false);
                dialogue.SetActive(false);
            });
            
        }

        public void robotRefreshTime()
        {
            transform.GetComponent<Animation>().Play();
            Coins._instance.SubtractCoins(costOfRefreshTime);
            customer.stopTime();
            customer.customerStartedWaiting();
            // The particles are moved to the customer's position before they are enabled.
            particles.transform.position = customer.transform.position;
            particles.gameObject.SetActive(true);

        }

        public void candyStopTime()
        {
            // The candy uses the second child (index 1) for both its Animation and its Image; the
            // coroutine swaps that Image's sprite.
            Animation candyAnimation = transform.GetChild(1).GetComponent<Animation>();
            candyAnimation.Play();
            Coins._instance.SubtractCoins(costOfCandy);
            customer.stopTime();
            StartCoroutine(changeImageOfCandy());
        }

        /// <summary>
        /// Runs 30 steps of 0.08 s, about 2.4 s, showing a random candy image on each step.
        /// </summary>
        IEnumerator changeImageOfCandy()
        {
            int time = 30;
            while (true)
            {
                // The int overload of Random.Range excludes the upper bound, so the index runs
                // from 0 to Length-1; candyImages must hold at least one sprite.
                int randomImages = Random.Range(0, candyImages.Length);
                transform.GetChild(1).GetComponent<Image>().sprite = candyImages[randomImages];
                time--;
                // The counter drops before the check, so the 30th image is set with no wait after
                // it and the loop ends.
                if (time == 0)
                    break;
                yield return new WaitForSeconds(0.08f);
            }
        }

        public void clickOnCrossButtonOfShop()
        {
            Time.timeScale = 1.0f;
            SoundManager._instance.buttonSound(1.0f);

            // This shrinks the dialogue object, not the shop; when the tween completes, the shop
            // and its parent are hidden.
            LeanTween.scale(dialogue, new Vector3(0.3f, 0.3f, 0.3f), 0.3f).setOnComplete(() => {
                shop.transform.parent.gameObject.SetActive(false);
                shop.SetActive(false);
            });

            
        }
        // Update is called once per frame
        void Update()
        {

        }
    }

}
