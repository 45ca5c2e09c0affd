/*
 * Runs one play session. Awake reads the saved map and car choices, shows one of two map objects,
 * spawns the car at a random spawn point and points the camera at it, then looks up the object
 * tagged Player for physics and speed data. Start freezes time behind the tap-to-start panel until
 * Resume runs. Each frame, Update adds the distance travelled, shows speed and gear, and drains a
 * fuel timer. When the timer runs out, Update opens the out-of-fuel panel, saves the distance and
 * stops time until Refuel or DoubleFuel. The saved "Distance" total is what MenuManager later
 * compares against its unlock thresholds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Awake fills this from the "packagename" key and developerName from "developername";
    /// RateDialog.Awake writes both keys, and Share, MoreGames and RateUs build their store links
    /// from them.
    /// </summary>
    private string packageName;    // Replace with your own package name
    private string developerName;  // Replace with your developer name at Google Store



    [System.Serializable]
    public class ControlPanel
    {
        public GameObject controlPanelPrefab;
        public GameObject arrowControl;
        public GameObject arrowControlAG;
        public GameObject tiltControl;
        public GameObject tiltControlAG;
        public Text distanceText;
        public Text speedText;
        public Text gearText;
        public Slider fuelSlider;
        public Text countDownText;
        public GameObject movePanel;
        public GameObject fadePanel;
    }
    /// <summary>
    /// The in-game HUD; SelectControl turns on exactly one of its four control objects when the
    /// saved Control value is 1 or 2.
    /// </summary>
    public ControlPanel controlPanel;


    [System.Serializable]
    public class PausePanel
    {
        public GameObject pausePanelPrefab;
        public GameObject refuelButton;
        public GameObject menuButton;
        public GameObject resumeButton;
        public Text titleText;

    }
    public PausePanel pausePanel;


    [System.Serializable]
    public class OutOfFuelPanel
    {
        public GameObject outOfFuelPanelPrefab;
        public GameObject refuelButton;
        public GameObject menuButton;
        public Text titleText;

    }
    public OutOfFuelPanel outOfFuelPanel;


    [System.Serializable]
    public class SuccessedTankPanel
    {
        public GameObject tankPanelPrefab;
        public Text titleText;
    }
    public SuccessedTankPanel tankPanel;


    [System.Serializable]
    public class FirstMap
    {
        public GameObject firstMapPrefab;
        public Transform [] spawnPoints;
    }
    public FirstMap firstMap;


    [System.Serializable]
    public class SecondMap
    {
        public GameObject secondMapPrefab;
        public Transform [] spawnPoints;
    }
    public SecondMap secondMap;



    public GameObject loadingPanel;

    public GameObject [] maps;
    public GameObject [] carPrefabs;
    public GameObject tapToStartPanel;
    public GameObject pauseButton;

    public CanvasController canvasController;
    
    /*-------------------------------------------------*/

    bool popUpOpen;
    #region private variables

    private GameObject player;
    private BikeControl bikeScript;
    private Rigidbody rb;
    private BikeCamera bikeCamera;
    private Vector3 lastVector;
    private float distance;
    /// <summary>
    /// Seconds of fuel left: Update subtracts Time.deltaTime, Refuel adds 150 and a finished
    /// rewarded video adds 250. Time.deltaTime is 0 while timeScale is 0, so fuel does not drain
    /// while a panel has paused the game.
    /// </summary>
    private float timeToReFuel = 150f;

    /// <summary>
    /// 0 selects the first map and any other saved value selects the second, in Awake and in
    /// Respawn alike.
    /// </summary>
    int mapNumber;
   

    #endregion
    /*-------------------------------------------------*/

    void Awake()
    {
        loadingPanel.SetActive(false);
        pausePanel.pausePanelPrefab.SetActive(false);
        controlPanel.controlPanelPrefab.SetActive(true);
        outOfFuelPanel.outOfFuelPanelPrefab.SetActive(false);
        tankPanel.tankPanelPrefab.SetActive(false);
        // Runs before the car is spawned, so the right control overlay is already active when the
        // HUD first shows.
        SelectControl();

        mapNumber = PlayerPrefs.GetInt("Map",0);

        // The integer overload of Random.Range excludes its upper bound, so this picks 0 to 3;
        // each map's spawnPoints array needs at least four entries.
        int randomPlace = Random.Range(0, 4);

        if ( mapNumber == 0) 
        {
            firstMap.firstMapPrefab.SetActive(true);
            secondMap.secondMapPrefab.SetActive(false);
            // The saved "Car" index, 0 to 3 from MenuManager.SelectCar, indexes carPrefabs
            // directly, so the array needs an entry for every index that can be saved.
            GameObject player1 = Instantiate(carPrefabs[PlayerPrefs.GetInt("Car",0)] , firstMap.spawnPoints [randomPlace].transform.position,firstMap.spawnPoints[randomPlace].transform.rotation);
            Camera.main.GetComponent<BikeCamera>().target = player1.transform; 
        }
        else
        {   
            firstMap.firstMapPrefab.SetActive(false);
            secondMap.secondMapPrefab.SetActive(true);
            GameObject player1 = Instantiate(carPrefabs[PlayerPrefs.GetInt("Car",0)] , secondMap.spawnPoints [randomPlace].transform.position , secondMap.spawnPoints[randomPlace].transform.rotation);
            Camera.main.GetComponent<BikeCamera>().target = player1.transform;
        }

        // Cached for ChangeCamera; the spawn branches above already set its target.
        bikeCamera = Camera.main.GetComponent<BikeCamera>();
        /*-------------------------------------------------*/

        
        packageName = PlayerPrefs.GetString("packagename","com.example.game"); // Replace with your own package name
        developerName = PlayerPrefs.GetString("developername","Sample Studio");  // Replace with your developer name on Google Store

        /*-------------------------------------------------*/

        player = GameObject.FindGameObjectWithTag("Player");
        rb = player.GetComponent<Rigidbody>();
        bikeScript = player.GetComponent<BikeControl>();
    }
    void ShowSpeedGear()
    {
        // The "N0" format rounds to a whole number with group separators, for example 1234.6 shows
        // as "1,235 km/h" under an English culture.
        controlPanel.speedText.text = bikeScript.speed.ToString("N0") + " km/h";

        // Gear 0 is shown as "R"; every other value is printed as is.
        if (bikeScript.currentGear != 0)
        {
            controlPanel.gearText.text = "Gear No: " + bikeScript.currentGear;
        }
        else
            controlPanel.gearText.text = "Gear No: R";
    }
    // Use this for initialization
    void Start()
    {
        tapToStartPanel.SetActive(true);
        // Holds physics, Invoke timers and fuel drain until Resume sets timeScale back to 1.
        Time.timeScale = 0;


        // Distance carries on from the saved total, so a saved 25000 plus a 300 m drive is written
        // back as 25300 on pause or when fuel runs out.
        distance = PlayerPrefs.GetInt("Distance", 0);
        lastVector = player.transform.position;
    }


    // Update is called once per frame
    void Update()
    {
        CalculateDistance(player.transform.position);
        controlPanel.distanceText.text = distance.ToString("N0") + " M";
        ShowSpeedGear();

        timeToReFuel -= Time.deltaTime;
        // popUpOpen keeps this branch from running again every frame while the panel is open.
        // Because timeScale is then 0, the timer stays at its small negative value until Refuel
        // adds to it.
        if (timeToReFuel <= 0 && !popUpOpen)
            {
                controlPanel.controlPanelPrefab.SetActive(false);
                outOfFuelPanel.outOfFuelPanelPrefab.SetActive(true);
                popUpOpen = true;
                PlayerPrefs.SetInt("Distance", (int)distance);
                AudioListener.volume = 0f;
                Time.timeScale = 0f;
            }
            else
        {
            // The slider takes the value truncated, so 149.7 seconds shows as 149.
            controlPanel.fuelSlider.value = (int)timeToReFuel;

            // From 3 seconds down, the countdown shows one decimal, for example 2.46 shows as
            // "2.5". The text stays until Refuel or DoubleFuel clears it.
            if (timeToReFuel <= 3f)
                controlPanel.countDownText.text = timeToReFuel.ToString("N1");                // show countdown text
        }
    }



    public void CalculateDistance(Vector3 current)
    {
        // Adds straight-line movement per frame; Respawn and Repair move lastVector with the bike,
        // so their jumps are not counted.
        distance += Vector3.Distance(current, lastVector);
        lastVector = current;

    }

    /// <summary>
    /// Saves distance before the menu can be reached from the pause panel, so the unlock checks see
    /// the latest progress.
    /// </summary>
    public void PauseGame()
    {
        controlPanel.controlPanelPrefab.SetActive(false);
        pausePanel.pausePanelPrefab.SetActive(true);

        AudioListener.volume = 0f;

        Time.timeScale = 0;
        PlayerPrefs.SetInt("Distance", (int)distance);
    }

    /// <summary>
    /// Shared exit from the tap-to-start, pause and tank panels; it hides all three and restores
    /// volume from the "Sound" preference (1 is on, anything else is muted).
    /// </summary>
    public void Resume()
    {
        tapToStartPanel.SetActive(false);
        pausePanel.pausePanelPrefab.SetActive(false);
        controlPanel.controlPanelPrefab.SetActive(true);
        tankPanel.tankPanelPrefab.SetActive(false);
        canvasController.ResetToDefault();


        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            AudioListener.volume = 1f;
        }
        else
        {
            AudioListener.volume = 0f;
        }

        Time.timeScale = 1;
    }

    public void BackToMenu()
    {
        loadingPanel.SetActive(true);
        // Shown before the load, with time possibly still at 0; MenuManager.Start resets timeScale
        // to 1.
        Ads.GetInstance().ShowInterstitialFirst();
        Application.LoadLevel("Menu");


    }

    /// <summary>
    /// Adds 150 to whatever is left, so a timer at -0.02 becomes 149.98. Time stays stopped because
    /// timeScale is not changed here; the tank panel stays up until Resume hides it and restarts
    /// time.
    /// </summary>
    public void Refuel()
    {
        timeToReFuel += 150f;
        Ads.GetInstance().ShowInterstitialFirst();
        popUpOpen = false;
        outOfFuelPanel.outOfFuelPanelPrefab.SetActive(false);
        tankPanel.tankPanelPrefab.SetActive(true);
        controlPanel.countDownText.text = string.Empty;
    } // now timeToRefuel has 2 possibility 150 or 250. If player refuel via rewarder , it will be 250

    /// <summary>
    /// A fully watched rewarded video adds 250 seconds. A skipped or failed video, or no ready ad,
    /// falls back to Refuel, which adds 150 and shows an interstitial.
    /// </summary>
    public void DoubleFuel()
    {
        // First, check if there is an ad ready. 
        if (Advertisement.IsReady())
            {
                Advertisement.Show("rewardedVideo", new ShowOptions
                {
                    resultCallback = result =>
                        {
                            if (result == ShowResult.Finished)
                            {
                                // add x2 refuel
                                timeToReFuel += 250f;
                                popUpOpen = false;
                                outOfFuelPanel.outOfFuelPanelPrefab.SetActive(false);
                                tankPanel.tankPanelPrefab.SetActive(true);
                                controlPanel.countDownText.text = string.Empty;
                            }
                            else
                            {
                                Refuel();
                            }
                        }
                });

                }
            else
            {
                // No video
                Refuel();
            }

    } //add x2 refuel

    public void Share() // Share with friends
    {
        MobileNative.ShareMessage("Download this FREE game: \nhttps://play.google.com/store/apps/details?id=" + packageName);
    }

    public void MoreGames()
    {
        Application.OpenURL("market://search?q=pub:" + developerName);
    }

    public void RateUs()
    {
        Application.OpenURL("market://details?id=" + packageName);
    }

    public void ChangeCamera()
    {
        bikeCamera.CameraSwitch();
    }
    /// <summary>
    /// Called by WaterTrigger when the bike body enters water; it mutes audio and shows the fade
    /// panel, and FadeAnimOff undoes both.
    /// </summary>
    public void FadeAnim()
    {
        AudioListener.volume = 0f;
        controlPanel.fadePanel.SetActive(true);
    }
    void FadeAnimOff()
    {
        controlPanel.fadePanel.SetActive(false); 
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            AudioListener.volume = 1f;
        }
        else
        {
            AudioListener.volume = 0f;
        }
    }



    public void Respawn()
    {
        Ads.GetInstance().ShowInterstitialFirst();

        controlPanel.fadePanel.GetComponent<Animator>().SetTrigger("respawnEnabled");
        // Invoke runs on scaled time, so FadeAnimOff fires 0.9 s of game time after the fade
        // trigger, matching the fade animation.
        Invoke("FadeAnimOff", 0.9f);


        // Same 0 to 3 range as the spawn in Awake, so every spawn point can be reused here.
        int placeNumber = Random.Range(0, 4);
       

        // Velocities are cleared first, so the bike arrives at the spawn point at rest.
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;


        if (mapNumber == 0)
        {
            rb.MovePosition(firstMap.spawnPoints[placeNumber].transform.position);
            // lastVector moves with the bike so that CalculateDistance does not count the teleport
            // as travelled distance.
            lastVector = firstMap.spawnPoints[placeNumber].transform.position;
            rb.MoveRotation(firstMap.spawnPoints[placeNumber].transform.rotation);
        }

        else
        {
            rb.MovePosition(secondMap.spawnPoints[placeNumber].transform.position);
            lastVector = secondMap.spawnPoints[placeNumber].transform.position;
            rb.MoveRotation(secondMap.spawnPoints[placeNumber].transform.rotation);
        }

    }
    /// <summary>
    /// Rights a flipped bike in place: it keeps only the yaw, lifts the bike 1.6 units, moves
    /// lastVector by the same amount and stops all motion.
    /// </summary>
    public void Repair()
    {
        Vector3 s = player.transform.localEulerAngles;
        Vector3 currentVector = player.transform.position;

        player.GetComponent<Rigidbody>().MoveRotation(Quaternion.Euler(0f, s.y,0f));
        player.GetComponent<Rigidbody>().MovePosition(currentVector + Vector3.up * 1.6f);
        lastVector = currentVector + Vector3.up * 1.6f;
        player.GetComponent<Rigidbody>().velocity = Vector3.zero;
        player.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;


    }

    /// <summary>
    /// Control 1 selects arrow buttons and Control 2 selects tilt; AutoGas 1 picks the auto-gas
    /// version of either. Any other Control value returns without touching the four objects,
    /// leaving their scene state.
    /// </summary>
    void SelectControl()
    {
        if (PlayerPrefs.GetInt("Control",1) == 1)
        {

            if (PlayerPrefs.GetInt("AutoGas",0) == 0)
            {
            
                controlPanel.arrowControl.SetActive(true);
                controlPanel.arrowControlAG.SetActive(false);
                controlPanel.tiltControl.SetActive(false);
                controlPanel.tiltControlAG.SetActive(false);
                return;

            }

            else
            {
            
                controlPanel.arrowControl.SetActive(false);
                controlPanel.arrowControlAG.SetActive(true);
                controlPanel.tiltControl.SetActive(false);
                controlPanel.tiltControlAG.SetActive(false);
                return;

            }

        
        }


        else if (PlayerPrefs.GetInt("Control",1) == 2)
        {

            if (PlayerPrefs.GetInt("AutoGas",0) == 0)
            {
            
                controlPanel.arrowControl.SetActive(false);
                controlPanel.arrowControlAG.SetActive(false);
                controlPanel.tiltControl.SetActive(true);
                controlPanel.tiltControlAG.SetActive(false);
                return;

            }

            else
            {
            
                controlPanel.arrowControl.SetActive(false);
                controlPanel.arrowControlAG.SetActive(false);
                controlPanel.tiltControl.SetActive(false);
                controlPanel.tiltControlAG.SetActive(true);
                return;

            }

        
        }

        return;

    }
}
