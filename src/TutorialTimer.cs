/*
 * On a first run, while "Tutorial" in PlayerPrefs is 0, it waits 2 scaled seconds and then pauses
 * time and shows the panel. After 4 unscaled seconds gotIt appears, and HideTutorial can close the
 * panel, store the flag and resume time.
 */
using UnityEngine;

public class TutorialTimer : MonoBehaviour
{
	public GameObject tutorialPanel;
	public GameObject gotIt;

    float showTimer = -1;
    float hideTimer = -1;
    bool readyToHide;

    // Start is called before the first frame update
    void Start()
    {
        tutorialPanel.SetActive (false);
        readyToHide = false;
        if (PlayerPrefs.GetInt("Tutorial", 0) == 0) {
		    showTimer = 2;
        }
    }
    
    void ShowTutorial() {
		Time.timeScale = 0;
		tutorialPanel.SetActive(true);
		gotIt.SetActive(false);
		hideTimer = 4;
	}

    // Update is called once per frame
    void Update()
    {
		if (showTimer > 0) {
			showTimer -= Time.deltaTime;
			if (showTimer <= 0) {
				ShowTutorial();
			}
		}
		if (hideTimer > 0) {
			// Reapplied every frame to keep the game paused during the countdown.
			Time.timeScale = 0;
			// Unscaled, because scaled delta is zero while paused.
			hideTimer -= Time.unscaledDeltaTime;
			if (hideTimer <= 0) {
				gotIt.SetActive(true);
                readyToHide = true;
			}
		}
    }
    
    public void HideTutorial() {
        if (readyToHide) {
            PlayerPrefs.SetInt("Tutorial", 1);
            tutorialPanel.SetActive (false);
            Time.timeScale = 1;
        }
    }
}
