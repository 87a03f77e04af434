using UnityEngine;
using System.Collections.Generic;

namespace BraroLia
{
	/// <summary>
	/// Named float values shown by the texts; saved ones live in PlayerPrefs under the same name.
	/// </summary>
	public class LANRIDORVariables : MonoBehaviour
	{
		public static LANRIDORVariables Instance { get; private set; }

		private Dictionary<string, float> variables = new Dictionary<string, float>();

		void Awake()
		{
			Instance = this;
		}

		void OnDestroy()
		{
			if( Instance == this )
			{
				Instance = null;
			}
		}

		public void SetVariable( string name, float value )
		{
			variables [name] = value;
		}

		public void SaveVariable( string name, float value )
		{
			SetVariable (name, value);
			PlayerPrefs.SetFloat (name, value);
		}

		public void LoadVariable( string name )
		{
			if( PlayerPrefs.HasKey( name ) )
			{
				SetVariable (name, PlayerPrefs.GetFloat (name));
			}
		}

		public bool HasVariable( string name )
		{
			return variables.ContainsKey (name);
		}

		/// <summary>
		/// A value never set in this run falls back to the saved one, 0 when none is saved.
		/// </summary>
		public float GetVariable( string name )
		{
			float value;
			return variables.TryGetValue (name, out value) ? value : PlayerPrefs.GetFloat (name);
		}

		public int GetInt( string name )
		{
			return (int)GetVariable (name);
		}
	}
}
