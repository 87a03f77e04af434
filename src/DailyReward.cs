/*
 * Sets todayImage to the sprite of dayImages[currentDay]; GetCurrentDay first resets currentDay to
 * 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyReward : MonoBehaviour 
{
	public Image[] dayImages;
	public Image todayImage;
	public int currentDay = 0;

	private void GetCurrentDay()
	{
		currentDay = 0;
	}

	void Start () 
	{
		GetCurrentDay ();
		todayImage.sprite = dayImages [currentDay].sprite;
	}
}
