/*
 * Configures one level-select button and starts its level. LoadLevel saves levelNumber as
 * "levelCurrent" and loads build index 1, the same key and scene that GameManager uses. SetStars
 * draws a locked button for -1, or an opened one with n stars.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using BraroLia;
using BraroLia.Localization;

public class LevelButton : MonoBehaviour
{
	public int levelNumber;

	public Text textLevelNumber;
	public LANRIDORTextLocalizator title;

	public Sprite spriteButtonOpened;
	public Sprite spriteButtonLocked;
	
	public Image locker;

	public GameObject needInfo;
	public GameObject buyLevel;
	public GameObject starsBack;
	public GameObject[] starsOpened;	// Stars
	public GameObject[] starsLocked;	// Stars

	public bool[] needInfoFlags;
	public bool[] buyLevelFlags;

	// При запуске уровня
	public void LoadLevel ()
	{
		Time.timeScale = 1;
		PlayerPrefs.SetInt ( "levelCurrent" , levelNumber );
		Debug.Log("<color=yellow><b><i>Уровень "+levelNumber.ToString()+" загружен</i></b></color>");
		SceneManager.LoadScene (1);
	}

	// Раставка звёздочек и состояния кнопки на "заблокирована" если n == -1
	public void SetStars(int n)
	{
		if(n==-1)
		{	// True if locked
			starsBack.SetActive(false);
			
			needInfo.SetActive(false);
			buyLevel.SetActive(false);

			// The flag arrays are indexed by levelNumber - 1, so levels count from 1 and each
			// array needs an entry per level.
			if(needInfoFlags[levelNumber-1]) needInfo.SetActive(true);
			if(buyLevelFlags[levelNumber-1]) buyLevel.SetActive(true);

			this.GetComponent<Image>().sprite = spriteButtonLocked;

			for(int i = 0; i < 3; i++)
			{
				starsOpened[i].SetActive(false);
				starsLocked[i].SetActive(false);
			}

			// Disabling the Button component stops clicks on a locked level.
			this.GetComponent<Button>().enabled=false;	// locker
			this.textLevelNumber.text=string.Empty;
		}
		else
		{
			locker.GetComponent<Image>().enabled=false;
			needInfo.SetActive(false);
			buyLevel.SetActive(false);
			this.GetComponent<Image>().sprite = spriteButtonOpened;
			
			// For n = 2, opened stars 0 and 1 appear and their locked copies hide; opened star 2
			// hides, and locked star 2 keeps its current state.
			for(int i = 0; i <= n-1; i++)
			{
				starsLocked[i].SetActive(false);
			}
			for(int i = 0; i < n; i++)
			{
				starsOpened[i].SetActive(true);
			}
			for(int i = n; i < 3; i++)
			{
				starsOpened[i].SetActive(false);
			}

			this.textLevelNumber.text= levelNumber.ToString();
		}
	}
}
