/*
 * Shows a five-star rating row and routes the player by the chosen rating. Low ratings open a
 * feedback email and high ones open the app's store page. RateAsButton lights the first n stars.
 * OnDisable turns all five off, so the row starts empty each time it is shown again.
 */
using UnityEngine;

public class RateAs : MonoBehaviour {

	public GameObject[] starsOn, starsOff;
	/// <summary>
	/// Awake replaces this value with GetEmail's result, which is empty for unlisted companies.
	/// </summary>
	private string email = "support@publisher11.example";

    void OnDisable()
    {
        // Requires both arrays to hold at least five objects.
        for(int i = 0; i < 5; i++)
        {
            starsOn[i].SetActive(false);
            starsOff[i].SetActive(true);
        }
    }

	void Awake()
	{
		email = GetEmail();
	}
	
	/// <summary>
	/// Unlike BtnUrl, this only lowercases and trims the name, so a name with inner spaces never
	/// matches a label.
	/// </summary>
	string GetEmail (){

		string result = Application.companyName;
		result = result.ToLower().Trim();

		switch(result)
		{
		case "dorsatix":
			result = "support@publisher01.example";
			break;

		case "talnedex":
			result = "support@publisher09.example";
			break;

		case "talnelor":
			result = "support@publisher16.example";
			break;

		case "dalbevex":
			result = "support@publisher24.example";
			break;

		case "fensazo":
			result = "support@publisher19.example";
			break;
		
		case "zendevex":
			result = "support@publisher04.example";
			break;

		case "briberio":
			result = "support@publisher06.example";
			break;

		case "lanridor":
			result = "support@publisher11.example";
			break;

		case "norrotec":
			result = "support@publisher23.example";
			break;

		case "fenvivo":
			result = "support@publisher03.example";
			break;

		case "valdatix":
			result = "support@publisher05.example";
			break;

		case "galnonor":
			result = "support@publisher17.example";
			break;

		case "torsavia":
			result = "support@publisher22.example";
			break;

		case "branotor":
			result = "support@publisher30.example";
			break;

		case "ixsaro":
			result = "support@publisher28.example";
			break;

		case "melleto":
			result = "support@publisher15.example";
			break;

		case "calrolor":
			result = "support@publisher12.example";
			break;

		case "sydavel":
			result = "support@publisher02.example";
			break;

		default:

		result = "";
			break;	
		}
		Debug.Log ("Email: " + result);
		return result;
	}
	
    /// <summary>
    /// n is the number of stars picked, expected from 0 to 5. Example: n = 3 turns stars 0 to 2 on
    /// and 3 to 4 off, then opens the email, since 3 is below 4.
    /// </summary>
    public void RateAsButton(int n)
    {
        for (int i = 0; i < n; i++)
        {
            starsOn[i].SetActive(true);
            starsOff[i].SetActive(false);
        }
        for (int i = n; i < 5; i++)
        {
            starsOn[i].SetActive(false);
            starsOff[i].SetActive(true);
        }
        // This compares the raw company name case-sensitively, so only the exact "ValnoNix" takes
        // the Amazon branch.
        if (Application.companyName != "ValnoNix")
        {
            if (n < 4)
            {
                // Calls GetEmail again instead of reading the field set in Awake. The product name
                // and the rating go into the subject and body.
                Application.OpenURL("mailto:" + GetEmail() + "?subject=" + Application.productName + "&body=I rate this game at " + n);
            }
            else
            {

                Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
            }
        }
        else
        {
            Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=" + Application.bundleIdentifier);
        }
    }
	
}
