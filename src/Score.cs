/*
 * Holds the score and adds 10 each second while running. IncreaseScore ignores calls while the
 * score is not running, so points from hits before the start or after the end are dropped.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Score : MonoBehaviour {
    [SerializeField] private UIManager uiManager;
    int score;

    public int ScoreValue { get { return score; } }

    bool running;

	public void StartScoreCount(){
        running = true;
        // Started by name so that StopScoreCount can stop it by the same name.
        StartCoroutine ("ScoreTimerCount");
    }

    public void StopScoreCount(){
        running = false;
        StopCoroutine ("ScoreTimerCount");
        Debug.Log("Stop score");
    }

	IEnumerator ScoreTimerCount() {
        while (running) {
            // +10 at once, then once a second until StopScoreCount.
            IncreaseScore(10);

            Debug.LogWarning("Score coroutine running!");
            yield return new WaitForSeconds (1);
        }
    }

    public void IncreaseScore(int amount) {
        if (running) {
            score += amount;
            uiManager.ChangeScoreText(score);
        }
    }
}
