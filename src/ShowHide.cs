using UnityEngine;

/// <summary>
/// Activates every btns object once any menu object is active; nothing here sets b back to false.
/// </summary>
public class ShowHide : MonoBehaviour {
public GameObject[] menu;
public GameObject[] btns;
public bool b = false;
	

	void Update () {
		foreach (GameObject m in menu) {
			if (m != null) {
				if (m.activeSelf) {
					b = true;
				}
			}
		}
		foreach(GameObject f in btns){
			f.SetActive (b);
		}

	}
}
