/*
 * Counts down whole seconds on a label in a coroutine started by setTime, and calls
 * uiMAnager.levelTimeUp when the count reaches zero. stopTime halts it through the saved Coroutine
 * handle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
    public UiManager uiMAnager;
    public int timer;
    public Text timeText;

    public Coroutine timerCoroutine;
   
    void Start() {

    }

    public void setTime(int time) {
        timer = time;
        timerCoroutine = StartCoroutine(startTimeCount());
    }

    IEnumerator startTimeCount() {
        while (true) {
            // The label is written before each wait, so setTime(3) shows 3, 2 and 1, and
            // levelTimeUp runs after 3 s.
            timeText.text = timer.ToString();
            yield return new WaitForSeconds(1);
            timer = timer - 1;
            if (timer <= 0)
                break;
           
        }
        uiMAnager.levelTimeUp();
    }

    public void stopTime() {
        StopCoroutine(timerCoroutine);
    }

    void Update() {

    }
}
