/*
 * Drives the pause menu and the saved sound setting. Escape, callPause and callResume flip
 * gamePaused and show or hide pauseMenu, and Update maps that flag to Time.timeScale each frame: 0
 * when paused, 1 otherwise. The PlayerPrefs key "sound" holds 1 for on and 2 for off; Start loads
 * it into soundToggle, and setAudio saves it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class pauseSound : MonoBehaviour {
    public GameObject pauseMenu;
    public GameObject soundToggle;
    public bool gamePaused;

    // Use this for initialization
    void Start () {
        // A missing key reads as 0, so on a first run the else branch shows sound as on.
        if (PlayerPrefs.GetInt ("sound")>=1) {
            print ("Setting Audio-" + getAudio ());
            soundToggle.GetComponent<Toggle> ().isOn = getAudio ();
        } else {
            soundToggle.GetComponent<Toggle> ().isOn = true;
        }

        pauseMenu.SetActive (false);
    }
	
	// Update is called once per frame
	void Update () {
        if (gamePaused)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!gamePaused) { 
                pauseMenu.SetActive(true);
                gamePaused = true;
                print("Pause Window Showing");
            }
            else
            {
                pauseMenu.SetActive(false);
                gamePaused = false;
                print("Pause Window Hiding");
            }
        }
    }

    public void setAudio(GameObject check)
    {
        print("Setting Audio to "+(check.GetComponent<Toggle>().isOn));

        if(check.GetComponent<Toggle>().isOn == false)
        {
            AudioListener.pause = true;
            PlayerPrefs.SetInt("sound", 2);
        }
        else
        {
            AudioListener.pause = false;
            PlayerPrefs.SetInt("sound", 1);
        }
    }

    /// <summary>
    /// Returns true only for a stored 1. Any other value, including 0 or 2, also sets
    /// AudioListener.pause, so the print call in Start already mutes audio when the setting is off.
    /// </summary>
    public bool getAudio()
    {
        if(PlayerPrefs.GetInt("sound") == 1)
        {
            return true;
        }
        else
        {
            AudioListener.pause = true;
            return false;
        }
    }

    public void callResume()
    {
        pauseMenu.SetActive(false);
        gamePaused = false;
        print("Pause Window Hiding");
    }
    public void callPause()
    {
        pauseMenu.SetActive(true);
        gamePaused = true;
        print("Pause Window Showing");

    }

    public void callReset()
    {
        // Reset before loading because timeScale is global and would stay 0 if this is pressed
        // while paused.
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);        
    }

    public void callMainMenu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }
}
