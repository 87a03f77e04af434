/*
 * Shifts objects horizontally so a layout designed for a w:h aspect keeps its spread on other
 * screens. Awake records the starting positions once, and ResizeGUI scales each recorded x by
 * screen aspect over design aspect. Pressing U reapplies it.
 */
using UnityEngine;

public class Resizer : MonoBehaviour {

	public GameObject[] btn;
	private Vector3[] startPositions;
	public float w = 4f, h = 3f;
	private float designAspect = 1.0f;
	private float screenWidth, screenHeight, screenAspect;
	

	public void ResizeGUI () {
		designAspect = w/h;

		screenWidth = Screen.width;
		screenHeight = Screen.height;
		screenAspect = screenWidth/ screenHeight;

		for (int i = 0; i < btn.Length; i++) {
			// Example: a 4:3 design (1.333) on a 16:9 screen (1.778) turns x = 3 into 4, while y
			// and z stay the same.
			btn [i].transform.position = new Vector3 (startPositions [i].x * screenAspect / designAspect, startPositions [i].y, startPositions [i].z);
		}
	}
	
	public void Awake() {
		startPositions = new Vector3[btn.Length];
		for (int i = 0; i < btn.Length; i++) {
			startPositions [i] = btn [i].transform.position;
		}
		ResizeGUI ();
	}

	public void Update () {
		if (Input.GetKeyDown (KeyCode.U)) {
			ResizeGUI ();
		}
	}

}
