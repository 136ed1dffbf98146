/*
 * Writes the score and atom life as text and sets the energy bar's fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {
    [SerializeField] Text scoreText;
    [SerializeField] Text atomLifeText;
    [SerializeField] Image energyBar;

    public void ChangeScoreText(int value) => scoreText.text = value.ToString();
    public void ChangeAtomLife(int value) => atomLifeText.text = value.ToString();
    /// <summary>
    /// Fill is the ratio of value to maxValue, e.g. 30 of 120 gives 0.25.
    /// </summary>
    public void ChangeEnergyBarValue(float value, float maxValue) => energyBar.fillAmount = value / maxValue;

}
