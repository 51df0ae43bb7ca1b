/*
 * Runs the match as a state machine over matchMoment. Ready switches to Started after 3 seconds;
 * Started counts the timer down and fills the sboccometro and sonnometro meters; Win and Lose show
 * an overlay and hand off to LoseAndWinManager. The meter values feed the post-process material
 * and SbratMeterInGameManager every frame. The RadioSelector channel sets the meter speeds, the
 * car's input delay and the driver status. Other scripts reach this class through the static
 * singleton.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using FMODUnity;

public class GameManager : MonoBehaviour
{
    private float matchTime = 100f;
    public static GameManager singleton;
    public GameObject player;

    [Range(0f, 1f)]
    public float sboccometro;
    public float sboccometroSpeed;
    [Range(0f, 1f)]
    public float sonnometro;
    public float sonnometroSpeed;

    // GAME DIFFICULTY
    [Space]
    public matchMoment match;
    public driverStatus status;

    public int uiTime;
    public bool atHome;
    public GameObject win;
    public GameObject lose;

    public bool tabletBusy;
    public bool radioBusy;

    RadioSelector radio;

    public Material postProcessMat;
    public UnityEngine.UI.Text timer;

    public CarControlSystem inputs;

    public GameObject sbratto;

    [EventRef]
    public string SbrattoSound;
    bool sbratOnce;

    private void Awake()
    {
        // The first instance becomes singleton; a later one destroys only this component, not its
        // GameObject.
        if (singleton == null)
            singleton = this;
        else
            Destroy(this);
        // This line runs even on a duplicate, and it needs player to be assigned.
        radio = player.GetComponent<RadioSelector>();
    }

    private void Start()
    {
        // Start runs after every Awake, so CityRandomizer has already built its module lists.
        GetComponent<CityRandomizer>().RandomizeEndPoint();
        GetComponent<CityRandomizer>().RandomizeNPCLocations();
        GetComponent<CityRandomizer>().RandomizeObstacles();
    }

    void Update()
    {
        // Immagine Sfocatura e stanchezza

        postProcessMat.SetFloat("_DrunkAmount", sboccometro);
        // One meter drives two shader properties.
        postProcessMat.SetFloat("_DubstepMeter", sboccometro);
        postProcessMat.SetFloat("_SleepAmount", sonnometro);
        timer.text = uiTime.ToString();

        // atHome forces Win every frame, whatever the current state.
        if (atHome)
            match = matchMoment.Win;

        switch (match)
        {
            case matchMoment.Ready:

                // Invoke is queued again every frame while in Ready, so several startplx calls can
                // land; each one only sets Started.
                Invoke("startplx", 3);
                // Shows the full 100 seconds while waiting.
                uiTime = Mathf.RoundToInt(matchTime);
                break;

            case matchMoment.Started:

                //IL TEMPO
                if (matchTime > 0)
                {
                    // Counts down in scaled time; e.g. at 60 fps about 0.0167 is subtracted per
                    // frame, for 100 seconds in all.
                    matchTime -= Time.deltaTime;
                    uiTime = Mathf.RoundToInt(matchTime);
                }
                else
                {
                    matchTime = 0;
                    // atHome was already turned into Win above, so reaching zero here ends in
                    // Lose.
                    if (atHome)
                        match = matchMoment.Win;
                    else
                    match = matchMoment.Lose;
                }

                //SBOCCO
                if (sboccometro < 1)
                {
                    // At speed 0.025 (the default radio branch) the meter goes from 0 to 1 in 40
                    // seconds.
                    sboccometro += Time.deltaTime * sboccometroSpeed;
                    SbratMeterInGameManager.Singleton.SbratValue = sboccometro;
                }
                else
                {
                    sboccometro = 1;
                    SbratMeterInGameManager.Singleton.SbratValue = sboccometro;

                    // The sound plays once per full meter, and 3 s later the meter resets and the
                    // overlay hides; stopSbrat clears the flag.
                    if (!sbratOnce)
                    {
                        RuntimeManager.PlayOneShot(SbrattoSound);
                        print("Sbratting Sound");
                        sbratOnce = true;
                        Invoke("stopSbrat", 3);
                    }

                    // The overlay stays active while the meter is pinned at 1, until stopSbrat
                    // runs.
                    sbratto.SetActive(true);
                }

                //SONNO

                if (sonnometro < 1)
                {
                    // At speed 0.025 (radio ID 1) it fills in 40 seconds, and this class never
                    // resets it.
                    sonnometro += Time.deltaTime * sonnometroSpeed;
                }
                else
                {
                    sonnometro = 1;
                }
                break;

            case matchMoment.Win:

                win.SetActive(true);
                // This is called every frame while in Win; LoseAndWinManager's doOnce flag makes
                // only the first call act.
                LoseAndWinManager.Singleton.WinMethod();
                break;

            case matchMoment.Lose:

                lose.SetActive(true);
                LoseAndWinManager.Singleton.LoseMethod();
                break;
        }

        // Speeds are set after the meters advance, so a channel change takes effect next frame. ID
        // 0 freezes both meters, ID 1 fills sleep fastest, and any other ID fills sboccometro
        // fastest. InputDelay only matters when the car's ActivateInputDelay is on.
        switch (radio.RadioID)
        {
            case 0:

                sonnometroSpeed = 0;
                sboccometroSpeed = 0f;
                inputs.InputDelay = .3f;
                status = driverStatus.Neutral;

                break;

            case 1:

                sonnometroSpeed = 0.025f;
                sboccometroSpeed = .005f;
                inputs.InputDelay = .15f;
                status = driverStatus.Sleep;

                break;

            default:

                sonnometroSpeed = 0.005f;
                sboccometroSpeed = .025f;
                inputs.InputDelay = .15f;
                status = driverStatus.Sick;

                break;
        }
    }

    public void PlayAgain()
    {
        // Reloads the active scene by name, restarting the match.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void startplx()
    {
        match = matchMoment.Started;
    }

    /// <summary>
    /// Invoked 3 s after the meter fills; clearing sbratOnce re-arms the one-time sound for the
    /// next fill.
    /// </summary>
    public void stopSbrat()
    {
        sbratOnce = false;
        sbratto.SetActive(false);
        sboccometro = 0;
    }
}
