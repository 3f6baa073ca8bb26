/*
 * Runs tutorial hints: a pointer hand that taps on a target or drags between two objects, and a
 * character who slides in and types a message letter by letter. The loops are chained LeanTween
 * callbacks that restart themselves, so they keep going until offTutorial cancels the tweens or
 * the object is switched off. offTutorial tears everything down and sets tapTutorialFlag so the
 * tap hint is not shown again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Tutorial : MonoBehaviour
{
    /// <summary>
    /// Only the first Tutorial to wake is stored here; later ones leave it unchanged.
    /// </summary>
    public static Tutorial instance;
    public GameManager gameManager;
    [Header("GameObject")]
    public GameObject hand;
    public GameObject dummy;
    public GameObject toObject;
    public GameObject fromObject;
    public GameObject categoryForTutorial;
    public GameObject character;
    public GameObject[] characterPositions;
    public GameObject[] bgs;
    public GameObject okButton;
    public GameObject tapOkBtn;
    public GameObject tapTutorial;
    public Text textOfCharecter;
    [Header("UI Stuff")]    
    public Sprite[] handsImages;
    [Header("Other Variables")]
    public bool isTextTyped;
    public bool isCoroutineStarted;
    /// <summary>
    /// Stored in case of several tutorials.
    /// </summary>
    public int activeBg;
    public bool tapTutorialFlag;
    public Coroutine textCorutine;
    void Start()
    {
       
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    void OnDestroy()
    {
    }
    /// <summary>
    /// Shows the hand only when a target is given and the tutorial is active; otherwise nothing
    /// happens.
    /// </summary>
    public void MoveHandOnPositionAndClick(GameObject position)
    {
        if (position!=null && gameObject.activeSelf)
        {
            hand.SetActive(true);
            hand.transform.position = position.transform.position;
            startClicking(position);
        }
        
    }
    /// <summary>
    /// Uses a 0.3 s scale tween on dummy as a timer to switch between the two hand sprites and call
    /// itself again. Cancelling dummy first keeps repeated calls from stacking two loops, and the
    /// target position is read on each cycle so the hand follows a moving target.
    /// </summary>
    void startClicking(GameObject position)
    {
        hand.GetComponent<Image>().sprite = handsImages[0];
        LeanTween.cancel(dummy);
        LeanTween.scale(dummy, Vector3.one, 0.3f).setOnComplete(() => {
            
            if (position!=null)
            {
                hand.transform.position = position.transform.position;
            }
            
            hand.GetComponent<Image>().sprite = handsImages[1];
            LeanTween.scale(dummy, Vector3.one, 0.3f).setOnComplete(() => {
                startClicking(position);
            });
        });

    }
    public void draggingHand(GameObject from,GameObject to)
    {
        
        fromObject = from;
        toObject = to;
        hand.transform.position = fromObject.transform.position;
        startMovingHand();
    }
    /// <summary>
    /// Moves the hand to toObject in 0.5 s, hides it for the 0.5 s trip back and repeats; the loop
    /// stops once the tutorial is inactive when the next round begins, or when offTutorial cancels
    /// the hand's tweens.
    /// </summary>
    void startMovingHand()
    {
        if (gameObject.activeSelf)
        {
            
            
            hand.SetActive(true);
            hand.GetComponent<Image>().sprite = handsImages[0];
            LeanTween.move(hand, toObject.transform.position, 0.5f).setOnComplete(() => {
                hand.SetActive(false);
                LeanTween.move(hand, fromObject.transform.position, 0.5f).setOnComplete(() => {
                    
                        startMovingHand();
                    
                });
            });
        }
    }
    /// <summary>
    /// The character slides to characterPositions[0] before typing starts, so the text begins only
    /// after it arrives; bgNumber must be a valid index into bgs when shouldBGactive is true.
    /// </summary>
    public void typeWordOnDialogueOfCharacter(string text,int bgNumber,bool shouldBGactive)
    {
        if (gameObject.activeSelf)
        {
            if (shouldBGactive) bgs[bgNumber].SetActive(true);
            isCoroutineStarted = true;
            LeanTween.move(character, characterPositions[0].transform.position, 0.5f).setOnComplete(() =>
            {
                textCorutine=StartCoroutine(typeText(text));
            });
           
        }
    }
    public void offTutorial()
    {
        gameManager.zoomInImage.SetActive(false);
        tapTutorialFlag = true;
        LeanTween.cancel(hand);
        LeanTween.cancel(dummy);
        LeanTween.cancel(character);
        okButton.SetActive(false);
        hand.SetActive(false);
        // The typing coroutine is stopped only while it is still running; once typing is finished
        // it has already ended.
        if (!isTextTyped && isCoroutineStarted && textCorutine != null)
        {
            StopCoroutine(textCorutine);           
        }
        // The integer form of Random.Range excludes its upper bound, so the character leaves to
        // position 1 or 2 and never to the entry spot at 0.
        int random = UnityEngine.Random.Range(1, 3);
        LeanTween.move(character, characterPositions[random].transform.position, 0.5f).setOnComplete(() => {
            for (int i = 0; i < bgs.Length; i++)
            {
                bgs[i].SetActive(false);
            }
            character.SetActive(false);
        });
        isCoroutineStarted = false;
    }
    /// <summary>
    /// Adds one character every 0.05 s, so a 40-character message takes about 2 s; isTextTyped is
    /// true only after the last character.
    /// </summary>
    IEnumerator typeText(string textOfCharacter)
    {
        okButton.SetActive(true);
        this.textOfCharecter.enabled = true;
        string typedText = string.Empty;
        this.textOfCharecter.text = string.Empty;
        isTextTyped = false;
        char[] textToType = textOfCharacter.ToCharArray();
        for (int i = 0; i < textToType.Length; i++)
        {
            // The character is switched on again for each letter, because offTutorial's exit tween
            // switches it off.
            character.SetActive(true);
            SoundManager._instance.calculatorSound(0.3f);            
            typedText += textToType[i];
            this.textOfCharecter.text = typedText;
            yield return new WaitForSeconds(0.05f);
        }
        isTextTyped = true;
    }
    public void clickOnOnButton(GameObject objectToOff)
    {
        SoundManager._instance.buttonSound(1);

        objectToOff.SetActive(false);
    }
    public void showTapTutorial()
    {
        // Once offTutorial has run, this flag keeps the tap hint from appearing.
        if (!tapTutorialFlag)
        {
            tapTutorial.SetActive(true);
            tapOkBtn.SetActive(true);
        }
    }
    public void tapTutorialOkBtnClick()
    {
        tapTutorial.SetActive(false);
        tapOkBtn.SetActive(false);
    }
}
