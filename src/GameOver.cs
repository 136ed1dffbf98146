using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    [SerializeField] private Image blackPanel;
    [SerializeField] private Text gameOverText;
    [SerializeField] private Text scoreText;
    [SerializeField] private Text pressAnyKey;
    [SerializeField] private Score score;


    // Use this for initialization
    void Awake() 
    {
        // Zero duration hides everything at once, so the first fades start from invisible.
        blackPanel.CrossFadeAlpha(0, 0, true);
        gameOverText.CrossFadeAlpha(0, 0, true);
        scoreText.CrossFadeAlpha(0, 0, true);
        pressAnyKey.CrossFadeAlpha(0, 0, true);
    }

    public void EndGame() 
    {
        StartCoroutine(GameOverAnim());
    }

    IEnumerator GameOverAnim() 
    {
        blackPanel.CrossFadeAlpha(1, 1.5f, true);

        yield return new WaitForSeconds(1.5f);

        // Read after the fade; scoring has stopped by then, so the value is final.
        scoreText.text = "Score: " + score.ScoreValue.ToString();
        gameOverText.CrossFadeAlpha(1, 1, true);
        scoreText.CrossFadeAlpha(1, 1, true);

        yield return new WaitForSeconds(1);

        pressAnyKey.CrossFadeAlpha(1, 1, true);

        // anyKeyDown is true only in the frame a key is pressed, so a key still held from play
        // does not reload.
        while (!Input.anyKeyDown) 
        {
            yield return null;
        }

        SceneManager.LoadScene(0);
    }
}
