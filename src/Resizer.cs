using UnityEngine;

public class Resizer : MonoBehaviour {

	public GameObject[] btn;
	private Vector3[] vbtn;
	public float w = 4f, h = 3f;
	private float k = 1.0f;
	private float cw, ch, ck;
	

	/// <summary>
	/// Scales each button's x by the screen aspect over the w:h design aspect. At 4:3 design on a
	/// 16:9 screen, x = 3 becomes 4.
	/// </summary>
	public void ResizeGUI () {
		k = w/h;

		cw = Screen.width;
		ch = Screen.height;
		ck = cw/ ch;

		for (int i = 0; i < btn.Length; i++) {
			btn [i].transform.position = new Vector3 (vbtn [i].x * ck / k, vbtn [i].y, vbtn [i].z);
		}
	}
	
	/// <summary>
	/// Positions are captured once, so repeated resizes scale from the originals instead of
	/// compounding.
	/// </summary>
	public void Awake() {
		vbtn = new Vector3[btn.Length];
		for (int i = 0; i < btn.Length; i++) {
			vbtn [i] = btn [i].transform.position;
		}
		ResizeGUI ();
	}

	public void Update () {
		if (Input.GetKeyDown (KeyCode.U)) {
			ResizeGUI ();
		}
	}

}
