using System.Collections.Generic;
using BraroLia;

namespace BraroLia.Localization
{
	/// <summary>
	/// One member per language column of the localization table.
	/// </summary>
	public enum Languages
	{
		English,
		Russian
	}

	/// <summary>
	/// The localization table, read from the "texts" sheet of the local "localization" book.
	/// </summary>
	public class LANRIDORLocalization
	{
		public List<string> languages;
		public Languages currentLanguage { get; private set; }

		private SheetTable<string> table;

		private static LANRIDORLocalization instance;

		private LANRIDORLocalization()
		{
			LANRIDORCloud.LoadLocal ("localization");
			table = LANRIDORCloud.ReadTable<string> ("localization", "texts");
			languages = table.columnNames;
		}

		public static LANRIDORLocalization Instance
		{
			get {
				if( instance == null )
				{
					instance = new LANRIDORLocalization();
				}

				return instance;
			}
		}

		/// <summary>
		/// Every shown LANRIDORTextLocalizator shows its key again in the new language.
		/// </summary>
		public void ChangeLanguage( Languages language )
		{
			currentLanguage = language;
			LANRIDOREventManager.TriggerEvent (LANRIDOREvent.UPDATE_GUI);
		}

		/// <summary>
		/// The key's text in the current language; the key itself when the table lacks it.
		/// </summary>
		public string GetText( string key )
		{
			var row = table.GetRow (key);
			string text;
			return row != null && row.TryGetValue (currentLanguage.ToString (), out text) ? text : key;
		}
	}
}
