/*
 * Blinks a prompt until any key is pressed, then fades out the image, starts the game and hides
 * this object; Update only sets a flag that the coroutine polls.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StartScreen : MonoBehaviour {
    [SerializeField] Text text;
    [SerializeField] Image image;
    [SerializeField] GameController gameController;

    bool keyPressed = false;
    void Start() {
        
        StartCoroutine(BlinkText()); 
    }

    
    void Update() {
        if (Input.anyKey) {
            keyPressed = true;
        }
    }

    IEnumerator BlinkText() {
        // Checked once per two-second blink cycle, so a key press waits for the current cycle to
        // end.
        while (!keyPressed) {
            text.CrossFadeAlpha(1f, 1f, true);
            yield return new WaitForSeconds(1f);
            text.CrossFadeAlpha(0f, 1f, true);
            yield return new WaitForSeconds(1f);   
        }

        image.CrossFadeAlpha(0f, 0.5f, true);
        yield return new WaitForSeconds(0.5f);
        gameController.StartGame();
        StopCoroutine(BlinkText());
        gameObject.SetActive(false);
    }
}
