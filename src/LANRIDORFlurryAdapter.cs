/*
 * Forwards a string to LANRIDORFlurry.Instance.pSetEventStr from an attachable component.
 */
using UnityEngine;

public class LANRIDORFlurryAdapter : MonoBehaviour {

	public void pSetEventStr(string str)
	{
		LANRIDORFlurry.Instance.pSetEventStr (str);
	}
}
