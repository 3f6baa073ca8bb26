/*
 * Moves this object from positions[0] to positions[1] with LeanTween and, alongside the move,
 * cycles the Image sprite through spriteToChange in a coroutine. Start calls playAnimation, which
 * starts both the move and the sprite coroutine. When the move completes, its callback calls
 * playAnimation again, so the two repeat. They keep repeating until stopAnimation cancels the
 * tween and stops the stored coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimationScript : MonoBehaviour
{
    public Transform[] positions;
    public Sprite[] spriteToChange;
    public float timeToReachPosition;
    public float timeTochangeimage;
    /// <summary>
    /// Holds the handle of the latest changeImage coroutine so stopAnimation can stop it.
    /// </summary>
    public Coroutine corutineOfAnimation;
    public int CounterOfImageAnimation;
    public bool isRandomImageAnimation;
    // Use this for initialization
    void Start()
    {
        playAnimation();
    }
    public void playAnimation()
    {
        startAnimation();
        if (spriteToChange.Length > 0)
        {
            corutineOfAnimation = StartCoroutine(changeImage());
        }
    }
    public void startAnimation()
    {
        // Needs at least two positions; with fewer, nothing moves and the loop is never
        // re-triggered. LeanTween.cancel drops any tween still running on this object before the
        // new move starts.
        if (positions.Length > 1)
        {
            gameObject.SetActive(false);
            transform.position = positions[0].position;
            gameObject.SetActive(true);
            LeanTween.cancel(gameObject);
            LeanTween.move(gameObject, positions[1].position, timeToReachPosition).setOnComplete(() =>
              {
                  playAnimation();
              });
        }
    }
    IEnumerator changeImage()
    {
        CounterOfImageAnimation = spriteToChange.Length;
        int Counter = 0;
        int randomNumber = 0;

        // With a single sprite the loop is skipped, so the image stays as it was; with none,
        // playAnimation never starts this coroutine.
        if (CounterOfImageAnimation > 1)
            while (true)
            {
                // In order mode, each pass shows spriteToChange[Counter + 1], then shows it again,
                // or shows sprite 0 once Counter hits the last index. With three sprites the
                // sequence is 1, 1, 2, 0, 1, 1, 2, 0, with at least timeTochangeimage seconds
                // between changes.
                if (isRandomImageAnimation == false)
                {
                    yield return new WaitForSeconds(timeTochangeimage);
                    Counter++;
                    transform.GetComponent<Image>().sprite = spriteToChange[Counter];
                    transform.GetComponent<Image>().SetNativeSize();
                    yield return new WaitForSeconds(timeTochangeimage);
                    if (Counter == CounterOfImageAnimation - 1)
                    {
                        Counter = 0;
                    }
                    transform.GetComponent<Image>().sprite = spriteToChange[Counter];
                    transform.GetComponent<Image>().SetNativeSize();
                    yield return new WaitForSeconds(timeTochangeimage);
                }
                else
                {
                    // Random.Range with ints excludes the upper bound, so any index from 0 to
                    // Length - 1 can come up, including the one already shown.
                    yield return new WaitForSeconds(timeTochangeimage);
                    randomNumber = Random.Range(0, spriteToChange.Length);
                    transform.GetComponent<Image>().sprite = spriteToChange[randomNumber];
                    transform.GetComponent<Image>().SetNativeSize();
                    yield return new WaitForSeconds(timeTochangeimage);
                    randomNumber = Random.Range(0, spriteToChange.Length);
                    transform.GetComponent<Image>().sprite = spriteToChange[randomNumber];
                    transform.GetComponent<Image>().SetNativeSize();
                    yield return new WaitForSeconds(timeTochangeimage);
                }
            }
    }
    public void stopAnimation()
    {
        LeanTween.cancel(gameObject);
        StopCoroutine(corutineOfAnimation);
    }
}
