/*
 * Runs the main menu as a small state machine. ChangeStatus shows one of the main, settings, car
 * select, map select or loading panels and hides the rest. The flow runs from main to car select
 * to map select, then loads the Game scene. Every choice is written to PlayerPrefs under the keys
 * GameManager reads on its side ("Car", "Map", "Control", "AutoGas", "Sound"). Car and map buttons
 * are locked or opened by comparing the saved "Distance" total with fixed thresholds.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// When set, Start overwrites the saved distance with 140000, above every threshold, so all
    /// cars and the map unlock.
    /// </summary>
    public bool debugBool;

    [System.Serializable]
    public class MainPanel
    {
        public GameObject mainPanelprefab;
    }
    public MainPanel mainPanel;

    public GameObject exitPanel;


    [System.Serializable]
    public class SettingsPanel
    {
        public GameObject settingPanelPrefab;
        public Toggle soundToggle;
        public Toggle musicToggle;
        public Text qualityText;
        public Slider qualitySlider;
        public Toggle[] qualityToggles;
        public Text diffText;
        public Slider diffSlider;
        public Toggle[] diffToggles;
        public Toggle control1;
        public Toggle control2;
        public Toggle autoGas;

    }
    public SettingsPanel settingsPanel;


    [System.Serializable]
    public class ResultsPanel
    {
        public GameObject resultsPanelprefab;
    }
    public ResultsPanel resultsPanel;

    [System.Serializable]
    public class SelectCarPanel
    {
        public GameObject selectCarPanelprefab;
        public GameObject car1;
        public GameObject car1Lock;
        public Text car1LockText;
        public GameObject car2;
        public GameObject car2Lock;
        public Text car2LockText;
        public GameObject car3;
        public GameObject car3Lock;
        public Text car3LockText;

          
                
    }
    public SelectCarPanel selectCarPanel;


    [System.Serializable]
    public class SelectMapPanel
    {
        public GameObject selectMapPanelprefab;
        public GameObject map1;
        public GameObject map1Lock;
        public Text map1LockText;

    }
    public SelectMapPanel selectMapPanel;


    public GameObject loadingPanel;

    /*---------------------------------------------------------------*/

    #region private variables

    int prevStatus = 0;

    int distance;
    /// <summary>
    /// Unlock thresholds in the same units GameManager saves as "Distance": the three lockable cars
    /// open at 25000, 50000 and 75000, and the locked map at 100000.
    /// </summary>
    int lock1Car = 25000;
    int lock2Car = 50000;
    int lock3Car = 75000;
    int lock1Map = 100000;

    #endregion

    /*---------------------------------------------------------------*/

    void Start()
    {
        // Sound is on unless the preference is exactly 0, matching how Sound() writes it.
        AudioListener.volume = PlayerPrefs.GetInt("Sound", 1) == 1 ? 1f : 0f;
        // Time.timeScale is global and survives scene loads. GameManager leaves it at 0 when the
        // menu is reached from the pause or out-of-fuel panel, so it is restored here.
        Time.timeScale = 1f;


        ChangeStatus(0);
        if (debugBool == true)
        {
            PlayerPrefs.SetInt("Distance", 140000);
        }
        // Read once per menu visit, after the debug override, so the lock checks in ToSelectCar
        // and ToMapSelect use this cached value.
        distance = PlayerPrefs.GetInt("Distance",0);
    }

    void Update()
    {
        // Both checks read the same frame's state: from the main panel Escape opens the exit
        // panel, and from any other panel it returns to main and closes the others, including the
        // exit panel.
        if (mainPanel.mainPanelprefab.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            exitPanel.SetActive(true);
        }
        if (!mainPanel.mainPanelprefab.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            settingsPanel.settingPanelPrefab.SetActive(false);
            selectCarPanel.selectCarPanelprefab.SetActive(false);
            selectMapPanel.selectMapPanelprefab.SetActive(false);
            loadingPanel.SetActive(false);
            exitPanel.SetActive(false);
            mainPanel.mainPanelprefab.SetActive(true);
        }
    }

/*---------------------------------------------------------------*/

    public void ExitGame()
    {
        Application.Quit();
        return;
    } //quit game

    public void ResetGame()
    {
        // Wipes every saved key, including distance, choices, settings and the rate prompt
        // counters, then reloads the first scene in the build.
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene(0);
        return;
    }// reset game

    void ToSelectCar()
    {
        // Each car is locked while distance is below its threshold. For example, at 30000 the
        // first car is open and the second shows "30000 /  50000" with its button disabled.
        if (distance < lock1Car) {
            selectCarPanel.car1Lock.SetActive(true);
            selectCarPanel.car1LockText.text = distance.ToString() + " /  " + lock1Car.ToString();
            selectCarPanel.car1.GetComponent<Button>().interactable = false;


         }
        else {
            selectCarPanel.car1Lock.SetActive(false);
            selectCarPanel.car1LockText.text = "Open";
            selectCarPanel.car1.GetComponent<Button>().interactable = true;
             }

        if (distance < lock2Car) {
            selectCarPanel.car2Lock.SetActive(true);
            selectCarPanel.car2LockText.text = distance.ToString() + " /  " + lock2Car.ToString();
            selectCarPanel.car2.GetComponent<Button>().interactable = false;
        }
        else {
            selectCarPanel.car2Lock.SetActive(false);
            selectCarPanel.car2LockText.text = "Open";
            selectCarPanel.car2.GetComponent<Button>().interactable = true;
             }

        if (distance < lock3Car) {
            selectCarPanel.car3Lock.SetActive(true);
            selectCarPanel.car3LockText.text = distance.ToString() + " /  " + lock3Car.ToString();
            selectCarPanel.car3.GetComponent<Button>().interactable = false;

        }
        else {
            selectCarPanel.car3Lock.SetActive(false);
            selectCarPanel.car3LockText.text = "Open";
            selectCarPanel.car3.GetComponent<Button>().interactable = true;
             }
            
    }// lock&open roads and cars

    void ToMapSelect()
    {
        // Same rule as the cars: the map stays locked and non-clickable until distance reaches
        // 100000.
        if (distance < lock1Map)
        {
            selectMapPanel.map1Lock.SetActive(true);
            selectMapPanel.map1LockText.text = distance.ToString() + " / " + lock1Map.ToString();
            selectMapPanel.map1.GetComponent<Button>().interactable = false;

        }
        else
        {
            selectMapPanel.map1Lock.SetActive(false);
            selectMapPanel.map1LockText.text = "Open";
            selectMapPanel.map1.GetComponent<Button>().interactable = true;
        }
    }// lock&open roads and cars


/*---------------------------------------------------------------*/

    public void SelectCar(int num)
    {
        // Indexes 0 to 3 are saved; any other value leaves the previous "Car" choice in place. The
        // map panel opens either way.
        switch (num)
        {
            case 0:
                PlayerPrefs.SetInt("Car", 0);
                Debug.Log("Car : 0 Selected");
                break;
            case 1:
                PlayerPrefs.SetInt("Car", 1);
                Debug.Log("Car : 1 Selected");
                break;
            case 2:
                PlayerPrefs.SetInt("Car", 2);
                Debug.Log("Car : 2 Selected");
                break;
            case 3:
                PlayerPrefs.SetInt("Car", 3);
                Debug.Log("Car : 3 Selected");
                break;                
            default:
                break;
        }
        ChangeStatus(3);
    } // Save car &  change status to map select

    public void SelectMap(int num)
    {
        // GameManager treats 0 as the first map and any other saved value as the second; an
        // unknown num keeps the previous choice.
        switch (num)
        {
            case 0:
                PlayerPrefs.SetInt("Map", 0);
                Debug.Log("Map : 0 Selected");
                break;
            case 1:
                PlayerPrefs.SetInt("Map", 1);
                Debug.Log("Map : 1 Selected");
                break;            
            default:
                break;
        }
        // The loading panel is shown and audio is muted before the interstitial and the scene
        // load, so nothing plays behind them.
        ChangeStatus(4);
        AudioListener.volume = 0f;
        Ads.GetInstance().ShowInterstitialFirst();
        SceneManager.LoadScene("Game");
        

    } // save map & start game

    public void ChangeStatus(int num)
    {
        // Case 1 loads saved settings into the toggles before showing them, and cases 2 and 3
        // recompute lock states each time their panel opens. prevStatus is only set for cases 0 to
        // 2.
        switch (num)
        {

            /* 0    Main Menu panel
             * 1    Settings panel
             * 2    Select car panel
             * 3    Select map panel
             * 4    Loading Game Panel
             *  */

            case 0:
                prevStatus = num;
                mainPanel.mainPanelprefab.SetActive(true);
                settingsPanel.settingPanelPrefab.SetActive(false);
                selectCarPanel.selectCarPanelprefab.SetActive(false);
                selectMapPanel.selectMapPanelprefab.SetActive(false);
                loadingPanel.SetActive(false);
                break;
            case 1:
                SettingWarmUp();
                prevStatus = num;
                mainPanel.mainPanelprefab.SetActive(false);
                settingsPanel.settingPanelPrefab.SetActive(true);
                selectCarPanel.selectCarPanelprefab.SetActive(false);
                selectMapPanel.selectMapPanelprefab.SetActive(false);
                loadingPanel.SetActive(false);
                break;
            case 2:
                prevStatus = num;
                mainPanel.mainPanelprefab.SetActive(false);
                settingsPanel.settingPanelPrefab.SetActive(false);
                selectCarPanel.selectCarPanelprefab.SetActive(true);
                selectMapPanel.selectMapPanelprefab.SetActive(false);
                loadingPanel.SetActive(false);
                ToSelectCar();
                break;
            case 3:
                mainPanel.mainPanelprefab.SetActive(false);
                settingsPanel.settingPanelPrefab.SetActive(false);
                selectCarPanel.selectCarPanelprefab.SetActive(false);
                selectMapPanel.selectMapPanelprefab.SetActive(true);
                loadingPanel.SetActive(false);
                ToMapSelect();
                break;
            case 4:
                mainPanel.mainPanelprefab.SetActive(false);
                settingsPanel.settingPanelPrefab.SetActive(false);
                selectCarPanel.selectCarPanelprefab.SetActive(false);
                selectMapPanel.selectMapPanelprefab.SetActive(false);
                loadingPanel.SetActive(true);
                break;
            default:
                break;
        }
    }// Change status Fonksiyonu

    void SettingWarmUp() //load settings panel Before open this panel.
    {

        if (PlayerPrefs.GetInt("Sound", 1) == 0) settingsPanel.soundToggle.isOn = false;
        else settingsPanel.soundToggle.isOn = true; // on/off sound

        // Quality is stored as 1 to 4 and maps to toggle and quality level 0 to 3; a stored value
        // outside 1 to 4 leaves the toggles and level as they are.
        if (PlayerPrefs.GetInt("Quality", 1) == 1) QualityToggle(0);
        else if (PlayerPrefs.GetInt("Quality", 1) == 2) QualityToggle(1);
        else if (PlayerPrefs.GetInt("Quality", 1) == 3) QualityToggle(2);
        else if (PlayerPrefs.GetInt("Quality", 1) == 4) QualityToggle(3);

        // Any Control value other than 1 shows the second option as selected.
        if (PlayerPrefs.GetInt("Control", 1) == 1)
        {
            settingsPanel.control1.isOn = true;
            settingsPanel.control2.isOn = false;

        }
        else
        {
            settingsPanel.control1.isOn = false;
            settingsPanel.control2.isOn = true;

        }
        return;

    }
    
    /// <summary>
    /// Turns on toggle num, sets quality level num and stores num + 1, so the default stored value
    /// of 1 stands for level 0. qualityToggles needs at least four entries.
    /// </summary>
    public void QualityToggle(int num)
    {
        switch (num)
        {
            case 0:
                settingsPanel.qualityToggles[0].isOn = true;
                settingsPanel.qualityToggles[1].isOn = false;
                settingsPanel.qualityToggles[2].isOn = false;
                settingsPanel.qualityToggles[3].isOn = false;
                PlayerPrefs.SetInt("Quality", 1);
                QualitySettings.SetQualityLevel(0);
                Debug.Log("Quality : 0");
                break;
            case 1:
                settingsPanel.qualityToggles[0].isOn = false;
                settingsPanel.qualityToggles[1].isOn = true;
                settingsPanel.qualityToggles[2].isOn = false;
                settingsPanel.qualityToggles[3].isOn = false;
                PlayerPrefs.SetInt("Quality", 2);
                QualitySettings.SetQualityLevel(1);
                Debug.Log("Quality : 1");
                break;
            case 2:
                settingsPanel.qualityToggles[0].isOn = false;
                settingsPanel.qualityToggles[1].isOn = false;
                settingsPanel.qualityToggles[2].isOn = true;
                settingsPanel.qualityToggles[3].isOn = false;
                PlayerPrefs.SetInt("Quality", 3);
                QualitySettings.SetQualityLevel(2);
                Debug.Log("Quality : 2");
                break; 
            case 3:
                settingsPanel.qualityToggles[0].isOn = false;
                settingsPanel.qualityToggles[1].isOn = false;
                settingsPanel.qualityToggles[2].isOn = false;
                settingsPanel.qualityToggles[3].isOn = true;
                PlayerPrefs.SetInt("Quality", 4);
                QualitySettings.SetQualityLevel(3);
                Debug.Log("Quality : 3");
                break;
            default:
                break;
        }
        return;
    } //Quality change

    public void SelectControl1()
    {
        settingsPanel.control1.isOn = true;
        settingsPanel.control2.isOn = false;
        PlayerPrefs.SetInt("Control", 1);
        Debug.Log("Control : 1");
    }
    public void SelectControl2()
    {
        settingsPanel.control1.isOn = false;
        settingsPanel.control2.isOn = true;
        PlayerPrefs.SetInt("Control", 2);
        Debug.Log("Control : 2");
    }
    /// <summary>
    /// Saved as 1 or 0; GameManager.SelectControl reads it to choose the auto-gas variant of the
    /// chosen control.
    /// </summary>
    public void AutoGas(bool toggle)
    {
        if (toggle)
        {
            PlayerPrefs.SetInt("AutoGas", 1);
            Debug.Log("AutoGas : On");
        }
        else
        {
            PlayerPrefs.SetInt("AutoGas", 0);
            Debug.Log("AutoGas : Off");
        }
    }

/*---------------------------------------------------------------*/

    public void Sound(bool toggle) // Sound is open/off (bool)
    {
        // Saves the choice and applies it to the volume at once; GameManager restores volume from
        // this key after pausing or fading.
        if (toggle)
        {
            PlayerPrefs.SetInt("Sound", 1);
            AudioListener.volume = 1;
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
            AudioListener.volume = 0;
        }
    } // Sound is Open or Off
}
