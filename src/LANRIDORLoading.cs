/*
 * Hides loadingPanel once GBNHZinit reports that loading is done, whatever its ok flag says.
 */
using UnityEngine;

public class LANRIDORLoading : MonoBehaviour {
	public GameObject loadingPanel;
	void Start () {
		GBNHZinit.AddOnLoadListener(OnLoad);
	}
	void OnDestroy()
	{
		GBNHZinit.RemoveOnLoadListener(OnLoad);
	}
	private void OnLoad(bool ok)
	{
		loadingPanel.SetActive(false);
	}
}
