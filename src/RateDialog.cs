/*
 * Decides on each launch whether to show a rate prompt, using two saved keys. "RateNumber" counts
 * launches. "RateDialog" holds the last answer: 0 for none, 1 for rated, 2 for no, 3 for later.
 * Awake also copies packageName and developerName into PlayerPrefs, where GameManager reads them
 * to build store and share links.
 */
using UnityEngine;

public class RateDialog : MonoBehaviour {

    public string packageName;    // Replace with your own package name
    public string developerName;  // Replace with your developer name at Google Store
 
    public GameObject RatePanel;

    void Awake()
    {
        var launchCount = PlayerPrefs.GetInt("RateNumber", 0);
         
        
        RatePanel.SetActive(false);
        // The prompt shows from the second launch onward while no answer is stored. On a first
        // launch the counter is 0, so the panel stays hidden and 1 is saved; on the next launch it
        // shows.
        if(PlayerPrefs.GetInt("RateNumber", 0) >= 1)
        {
            if (PlayerPrefs.GetInt("RateDialog", 0) == 0)
            {
                RatePanel.SetActive(true);
            }
        }
        else
        {
            RatePanel.SetActive(false);
        }
        
        launchCount++;
        
        PlayerPrefs.SetInt("RateNumber", launchCount);
        // Store the value of packageName in PlayerPrefs
        if (packageName != null)
            PlayerPrefs.SetString("packagename", packageName);
        else
            PlayerPrefs.SetString("packagename", " ");

        // Store the value of developerName in PlayerPrefs
        if (developerName != null)
            PlayerPrefs.SetString("developername", developerName);
        else
            PlayerPrefs.SetString("developername", " ");

        // A "Yes" answer hides the prompt for good, overriding any earlier branch.
        if (PlayerPrefs.GetInt("RateDialog", 0) == 1)
        {
            RatePanel.SetActive(false);
        }

        // After "No" the prompt returns once the counter reaches 10; the counter then restarts at
        // 1 and the answer is cleared, so the cycle can repeat.
        if (PlayerPrefs.GetInt("RateNumber", 0) >= 10 && PlayerPrefs.GetInt("RateDialog", 0) != 1)
        {
            if (PlayerPrefs.GetInt("RateDialog", 0) == 2)
            {
                RatePanel.SetActive(true);
                PlayerPrefs.SetInt("RateNumber", 1);
                PlayerPrefs.SetInt("RateDialog", 0);
            }
        }
        // After "Remind me later", the prompt returns sooner, once the counter reaches 4.
        if (PlayerPrefs.GetInt("RateNumber", 0) >= 4 && PlayerPrefs.GetInt("RateDialog", 0) != 1)
        {
            
            if (PlayerPrefs.GetInt("RateDialog", 0) == 3)
            {
                RatePanel.SetActive(true);
                PlayerPrefs.SetInt("RateNumber", 1);
                PlayerPrefs.SetInt("RateDialog", 0);
            }
        }
    }

    /// <summary>
    /// Opens the store page and stores 1, which every later launch checks to keep the prompt
    /// hidden.
    /// </summary>
    public void ClickYes()
    {
        // Replace with your link in Google Store
        RateUs();
        RatePanel.SetActive(false);
        PlayerPrefs.SetInt("RateDialog", 1);
    }
    public void ClickNo()
    {
        RatePanel.SetActive(false);
        PlayerPrefs.SetInt("RateDialog", 2);
    }
    public void ClickRemindMeLater()
    {
        RatePanel.SetActive(false);
        PlayerPrefs.SetInt("RateDialog", 3);
    }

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
}
