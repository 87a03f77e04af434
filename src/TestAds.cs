/*
 * Shows a loading panel while two sources report in, appends a status line from each to charText,
 * and hides the panel only after both callbacks have fired, in either order. OnEnable registers
 * OnAdsLoad with GBNHZinit and OnLoad with LANRIDORCloud, and OnDisable removes both. OnLoad reads
 * the "characters" sheet for bookId and lists every entry.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TestAds : MonoBehaviour {
    [SerializeField] private GameObject loadingPanel;
    [SerializeField] private Text charText;
    [SerializeField] private string bookId;

    /// <summary>
    /// Each callback sets its own flag and then checks the other's, so whichever arrives second
    /// hides the panel.
    /// </summary>
    private bool adsLoaded;
    private bool balanceLoaded;

    private void Start () {
        charText.text = "Загрузка данных..\n";
    }

    private void OnEnable () {
        loadingPanel.SetActive (true);
        GBNHZinit.AddOnLoadListener (OnAdsLoad);
        LANRIDORCloud.AddOnLoadListener (OnLoad);
    }

    private void OnDisable () {
        GBNHZinit.RemoveOnLoadListener (OnAdsLoad);
        LANRIDORCloud.RemoveOnLoadListener (OnLoad);
    }

    private void OnAdsLoad (bool ok) {
        charText.text += ok ? "Загружены данные по Crosspromo и Youtube\n" : "Не загружены данные по Crosspromo и Youtube\n";
        adsLoaded = true;
        if (balanceLoaded) {
            loadingPanel.SetActive (false);
        }
    }

    /// <summary>
    /// Ids other than bookId are ignored. When success is false, the text reports that the data
    /// came from the local file.
    /// </summary>
    private void OnLoad (string id, bool success) {
        if (id == bookId) {
            var characters = LANRIDORCloud.ReadSheet<CharInfo> (bookId, "characters");

            // A null sheet takes the no-data branch; success only picks the wording.
            if (characters != null) {
                charText.text += success ? "Облако доступно\nЗагружены данные из <b>облака</b>\n" : "<color=red>Облако недоступно</color>\nЗагружены данные из <b>файла</b>\n";
                for (int i = 0; i < characters.Length; i++) {
                    // An entry at index 0 with age 30 and health 75.5 appends "0 - <name> (30)"
                    // followed by 75.5 in red rich text.
                    charText.text += i + " - " + characters[i].name + " (" + characters[i].age + ") <color=red>" + characters[i].health + "</color>\n";
                }
            } else {
                charText.text += success ? "Облако доступно\nДанных нет\n" : "<color=red>Облако недоступно</color>\nДанных в файле нет\n";
            }

            // Only set for the matching id, so loads for other ids never close the panel.
            balanceLoaded = true;
            if (adsLoaded) {
                loadingPanel.SetActive (false);
            }
        }
    }

    public void Restart () {
        loadingPanel.SetActive (true);
        SceneManager.LoadScene (0);
    }

    public void Reward () {
        charText.text = "Reward\n";
    }

    [Serializable]
    public class CharInfo {
        public string name;
        public int age;
        public float health;
    }
}
