using UnityEngine;

/// <summary>
/// Opens a fixed YouTube channel URL when a button calls OpenUrlYouTube.
/// </summary>
public class ButtonYouTube : MonoBehaviour {


	public void OpenUrlYouTube ()
	{
        Application.OpenURL("https://www.youtube.com/channel/YOUTUBE_CHANNEL_ID?sub_confirmation=1");
	}
}
