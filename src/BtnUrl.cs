/*
 * Opens publisher-specific web pages from UI buttons, chosen by the app's normalized company name.
 * Start computes that name once, and both OpenPolicy and OpenGameURL read it, so they rely on
 * Start having run. OpenPolicy prefers the policy URL returned by GBNHZinit and only falls back to
 * a built-in table. OpenGameURL opens either a developer listing or this app's own store page,
 * depending on isMoreGames.
 */
using UnityEngine;

public class BtnUrl : MonoBehaviour {

    /// <summary>
    /// Set in the Inspector. It selects which of OpenGameURL's two switches runs.
    /// </summary>
    public bool isMoreGames = false;
	/// <summary>
	/// Hidden from the Inspector because Start overwrites whatever is stored there.
	/// </summary>
	[HideInInspector]public string companyName = "";

	/// <summary>
	/// Runs when the component starts. A call to OpenPolicy or OpenGameURL before then compares
	/// against the empty initial name and reaches each switch's default.
	/// </summary>
	public void Start()
	{
        // Lowercased, trimmed and with inner spaces removed, so "Bel Devel" matches "zendevex".
        // Case labels in both switches must follow this form.
        companyName = Application.companyName.ToLower().Trim().Replace(" ", string.Empty);
    }

// Policy url

    public void OpenPolicy ()
	{

        // Length is read directly, so this value must not be null.
        string policyUrl = GBNHZinit.GetUrlPolicy();


		// Only a value shorter than ten characters, such as an empty string, is replaced from the
		// table. A longer one is opened unchanged, even when the company has an entry below.
		if(policyUrl.Length < 10)
        {


		// Labels must be written in the normalized form Start produces; a label with capitals or
		// spaces can never match.
		switch(companyName)
		{		

		case "dorsatix":	
            policyUrl = "https://publisher01.example/privacy-policy";
		break;

		case "sydavel":	
            policyUrl = "http://publisher02.example/privacy-policy";
		break;

		case "fenvivo":
             policyUrl = "https://publisher03.example/privacy-policy";
		break;
	
		case "zendevex":
            policyUrl = "https://publisher04.example/privacy-policy";
		break;

		case "valdatix":
            policyUrl = "https://publisher05.example/privacy-policy";
		break;

		case "briberio":
            policyUrl = "https://publisher06.example/privacy-policy";
		break;

		case "galravo":
            policyUrl = "http://publisher07.example/privacy-policy";
		break;

			case "quasato":
            policyUrl = "https://publisher08.example/privacy-policy";
				break;

		case "talnedex":
            policyUrl = "http://publisher09.example/privacy-policy";
		break;

		case "evvenor":
            policyUrl = "https://publisher10.example/privacy-policy";
		break;

		case "lanridor":
            policyUrl = "http://publisher11.example/privacy-policy";
		break;

		case "calrolor":
            policyUrl = "https://publisher12.example/privacy-policy";
		break;

            case "dralevan":
                policyUrl = "https://publisher13.example/privacy-policy";
                break;
        

		case "melvevan":
            policyUrl = "https://publisher14.example/privacy-policy";
		break;

		case "melleto":
            policyUrl =  "https://publisher15.example/privacy-policy";
		break;

		case "talnelor":
            policyUrl = "http://publisher16.example/privacy-policy";
		break;

            case "galnonor":
                policyUrl = "https://publisher17.example/privacy-policy";
                break;
        
        case "lannovex":
            policyUrl = "https://publisher18.example/privacy-policy";
                break;
		
		case "fensazo":
            policyUrl = "http://publisher19.example/privacy-policy";
		break;

		case "branonex":
            policyUrl = "https://publisher20.example/privacy-policy";
		break;
			
			case "zenvidex":
            policyUrl = "http://publisher21.example/privacy-policy";
				break;

		case "torsavia":
            policyUrl = "https://publisher22.example/privacy-policy";
		break;
		
		case "norrotec":
            policyUrl = "https://publisher23.example/privacy-policy";
		break;
		
		case "dalbevex":
            policyUrl = "http://publisher24.example/privacy-policy";
		break;

		case "valreza":
            policyUrl = "https://publisher25.example/privacy-policy";
		break;

		case "calmevex":
            policyUrl = "https://publisher26.example/privacy-policy";
		break;

		case "obbeza":
            policyUrl = "http://publisher27.example/privacy-policy";
		break;

        case "ixsaro":
             policyUrl = "https://publisher28.example/privacy-policy";
		break;

        case "torrovik":
            policyUrl = "https://publisher14.example/privacy-policy";
        break;


		case "branotor":
            policyUrl = "https://publisher30.example/privacy-policy";
		break;

            // An unlisted company keeps the short value from GBNHZinit, and that value is what
            // gets opened.
            default:
			break;
        }
}
        // Opens whichever value the steps above left, whether from GBNHZinit or from the table.
        Application.OpenURL (policyUrl);
  	}


// Game Url
	public void OpenGameURL ()
	{
        // Both switches assign storeUrl on every path, so this initial value is never the one
        // opened.
        string storeUrl = "";

        // This opens the publisher's developer listing. quasato, melvevan and unlisted companies
        // get an empty string here.
        if(isMoreGames)
        {
		// Most cases point to Google Play developer pages, some by name and some by numeric dev
		// id. A few use Amazon or App Store search links instead.
		switch(companyName)
		{		

	// valnonix appears only in the store switches, so its policy button always opens GBNHZinit's
	// value.
	case "valnonix":
			storeUrl = "http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Publisher%2033&node=2350149011";
		break;

		case "dorsatix":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher01";
		break;

		case "sydavel":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher02";
		break;

		case "fenvivo":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher03";
		break;

		case "zendevex":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher04";
		break;

		case "valdatix":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher05";
		break;

		case "briberio":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher06";
		break;

		case "galravo":
				storeUrl = "https://play.google.com/store/apps/developer?id=Publisher07";
			break;
			case "quasato":
				storeUrl = "";
			break;

		case "talnedex":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher09";
		break;

		case "evvenor":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher10";
		break;

		case "lanridor":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher11";
		break;

		case "calrolor":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher12";
		break;

		case "dralevan":
				storeUrl = "https://play.google.com/store/apps/developer?id=Publisher13";
			break;

		case "melvevan":
			storeUrl = "";
		break;

		case "melleto":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher15";
		break;

		case "talnelor":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher16";
		break;
		
		case "galnonor":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher17";
		break;

		case "lannovex":
		storeUrl = "https://play.google.com/store/apps/developer?id=Publisher18";
			break;
			
		case "fensazo":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher19";
		break;

		case "branonex":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher20";
		break;

			    case "zenvidex":
                storeUrl = "https://play.google.com/store/apps/developer?id=Publisher21";
				break;

		case "torsavia":
			storeUrl = "https://play.google.com/store/apps/dev?id=1000000000000000022";
		break;
		
		case "norrotec":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher23";
		break;
		
		case "dalbevex":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher24";
		break;

		case "valreza":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher25";
		break;

		case "calmevex":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher26";
		break;

		case "obbeza":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher27";
		break;
		
		case "ixsaro":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher28";
		break;

		case "torrovik":
			storeUrl = "https://play.google.com/store/apps/developer?id=Publisher29";
		break;

		case "branotor":
			storeUrl = "https://play.google.com/store/apps/dev?id=1000000000000000030";
		break;

		        case "britevel":
                storeUrl = "https://search.itunes.apple.com/WebObjects/MZContentLink.woa/wa/link?mt=8&path=apps%2fpublisher31";
                break;

		        case "valdelor":
                storeUrl = "https://search.itunes.apple.com/WebObjects/MZContentLink.woa/wa/link?mt=8&path=apps%2fpublisher32";
        break;
			
			
			default:
                storeUrl = "";
				break;	
		}
        }
        else
        {
            // This opens this app's own page, using the bundle identifier as the package id: the
            // Amazon app store for valnonix, the market: scheme otherwise.
            switch(companyName)
            {		

                case "valnonix":	
                    // Appends the bundle identifier as the package id. For example,
                    // com.example.game gives that Amazon URL ending in p=com.example.game.
                    storeUrl = "http://www.amazon.com/gp/mas/dl/android?p="+Application.bundleIdentifier;
                    break;

                default:
                    storeUrl = "market://details?id="+Application.bundleIdentifier;
                    break;
            }

        }

        // Opens whatever the switches chose, including an empty string.
        Application.OpenURL (storeUrl);
  	}
}
