/*
 * Shows the SbratValue level, 0 to 1 in the inspector, as the fill of SbratLevel. FinalSbrat is
 * shown only while the value is at or above 1. Other code can reach it through Singleton, which is
 * set to the most recently enabled instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class SbratMeterInGameManager : MonoBehaviour
{
    public static SbratMeterInGameManager Singleton;

    [Range(0f, 1f)]
    public float SbratValue;

    public Image SbratLevel;
    public Image FinalSbrat;

    private void OnEnable()
    {
        Singleton = this;
    }

    void Start()
    {
        
    }

    void Update()
    {

        // Both images are updated every frame. A value that drops back below 1 hides FinalSbrat
        // again.
        if (SbratValue >= 1)
        {
            FinalSbrat.gameObject.SetActive(true);
        }

        else
        {
            FinalSbrat.gameObject.SetActive(false);
        }

        SbratLevel.fillAmount = SbratValue;
    }
}
