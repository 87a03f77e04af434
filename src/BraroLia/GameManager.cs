/*
 * Drives the in-level flow: pausing, winning, losing and moving between scenes by build index,
 * with progress kept in PlayerPrefs. Pause, Win and Lose freeze play by setting Time.timeScale to
 * 0. Every scene-loading button sets it back to 1 first, because the time scale is global and
 * survives a scene load. Win banks the level score, shows one to three stars and keeps the best
 * star count per level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using BraroLia;

namespace BraroLia
{
	public class GameManager : MonoBehaviour 
	{
		[Header ("Game Parameters")]
		public int scoresOnCurrentLevel;
		public int scores;
		public int crystals;
		public int xp;

		[Header ("GUI")]
		public GameObject popupPause; // PausePopup

		public GameObject popupWin;	// WinPopup
		public GameObject popupLose;	// LosePopup
		public GameObject popupShop;

		public GameObject[] starsEnabled;	// Stars
		public GameObject[] starsDisabled;	// Stars

		public Text textScores;			// Text

		[Header ("Main Camera")]
		public Camera cameraMain;
		public AudioListener cameraAudioListener;

		[Header ("Sounds")]
		public AudioSource soundEffects;
		public AudioSource music;

		[Header ("Create GBNHHZInit from Game")]
		[SerializeField] private GameObject gbnhzzInitPrefab;

		public void OpenGameUrl(string sUrl)
		{
			Application.OpenURL(sUrl);
		}

		public void ButtonRestart()
		{

			Time.timeScale=1.0f;
			SceneManager.LoadScene (1);
		}

		public void ButtonNextLevel()
		{
			// The logged number is levelCurrent plus one, even when the cap below keeps the level
			// unchanged.
			Debug.Log("<color=yellow><b>Уровень "+(PlayerPrefs.GetInt("levelCurrent")+1).ToString()+" загружен</b></color>");
			Time.timeScale=1.0f;

			// The level only advances while below levelMax; at the cap, build index 1 reloads the
			// same level.
			if(PlayerPrefs.GetInt("levelCurrent")<PlayerPrefs.GetInt("levelMax"))
			{
				PlayerPrefs.SetInt("levelCurrent",PlayerPrefs.GetInt("levelCurrent")+1);
			}

			SceneManager.LoadScene (1);
		}

		public void SoundPlay(string s)
		{
			GameObject.Find(s).GetComponent<AudioSource>().Play();
		}

		public void ButtonMainMenu()
		{
			Time.timeScale=1.0f;
			SceneManager.LoadScene (0);
		}

		public void ButtonPause(bool pauseOn)
		{
			if (pauseOn) 
			{
				Time.timeScale=0.0f;
				popupPause.SetActive(true);
			} 
			else
			{
				Time.timeScale=1.0f;
				popupPause.SetActive(false);
			}
		}

		public void Win()
		{
			Time.timeScale=0.0f;

			PlayerPrefs.SetInt("scores",PlayerPrefs.GetInt("scores")+scoresOnCurrentLevel);
			
			popupWin.SetActive(true);

			int starCount;
			// Thresholds are inclusive: 300 or more gives 3 stars, 200 to 299 gives 2, and
			// anything lower gives 1. For example, 250 lights stars 0 and 1 and greys out star 2.
			if(scoresOnCurrentLevel>=300)
			{
				starCount=3;
			}
			else 
			{
				if(scoresOnCurrentLevel>=200)
				{
					starCount=2;
				}
				else
				{
					starCount=1;
				}
			}

			for(int i=0;i<starCount;i++)
			{
				starsEnabled[i].SetActive(true);
				starsDisabled[i].SetActive(false);
			}

			for(int i=starCount;i<3;i++)
			{
				starsEnabled[i].SetActive(false);
				starsDisabled[i].SetActive(true);
			}

			if(PlayerPrefs.GetInt("levelStars"+PlayerPrefs.GetInt("levelCurrent").ToString())<starCount)
			{
				PlayerPrefs.SetInt("levelStars"+PlayerPrefs.GetInt("levelCurrent").ToString(),starCount);
			}
		}

		public void Lose()
		{
			Time.timeScale=0.0f;

			popupLose.SetActive(true);
		}

		void Awake()
		{
			scoresOnCurrentLevel=0;
			// The prefab is spawned only when no GBNHZinit is present, so reloading this scene
			// does not add a second one.
			if(FindObjectsOfType<GBNHZinit>().Length==0) Instantiate(gbnhzzInitPrefab);
			// A missing "sound" key reads as 0, so audio stays off until it is set to 1.
			cameraAudioListener.enabled = PlayerPrefs.GetInt ("sound") == 1;
		}
	}
}
