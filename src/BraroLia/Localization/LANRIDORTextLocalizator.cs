using UnityEngine;
using UnityEngine.UI;
using BraroLia;

namespace BraroLia.Localization
{
	/// <summary>
	/// Shows TextKey on the Text beside it in the current language. A "%NAME%" part shows that
	/// variable's value, and parts joined with "+" show one after another.
	/// </summary>
	public class LANRIDORTextLocalizator : MonoBehaviour
	{
		[SerializeField] private string textKey;

		public string TextKey
		{
			get { return textKey; }
			set
			{
				textKey = value;
				Show ();
			}
		}

		void OnEnable()
		{
			LANRIDOREventManager.AddEventListener (LANRIDOREvent.UPDATE_GUI, Show);
			Show ();
		}

		void OnDisable()
		{
			LANRIDOREventManager.RemoveEventListener (LANRIDOREvent.UPDATE_GUI, Show);
		}

		private void Show()
		{
			if( textKey == null )
			{
				return;
			}

			string[] parts = textKey.Split ('+');
			for(int i = 0; i < parts.Length; i++)
			{
				bool isVariable = parts [i].Length > 1 && parts [i].StartsWith ("%") && parts [i].EndsWith ("%");
				parts [i] = isVariable ? LANRIDORVariables.Instance.GetVariable (parts [i]).ToString () : LANRIDORLocalization.Instance.GetText (parts [i]);
			}
			GetComponent<Text> ().text = string.Join (" ", parts);
		}
	}
}
