/*
 * Starts and stops a round. Spawning and the score timer begin together, and ending stops the
 * score before spawning and then plays the game-over sequence.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
    [SerializeField] private ObjectsManager objectsManager;
    [SerializeField] private Score score;
    [SerializeField] private GameOver gameOver;

    public void StartGame() {
        objectsManager.StartObjectsManager();
        score.StartScoreCount();
    }

    public void EndGame() {
        score.StopScoreCount();
        objectsManager.StopObjectsManager();
        gameOver.EndGame();
    }
}
