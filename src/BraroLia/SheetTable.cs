using System.Collections.Generic;

namespace BraroLia
{
	/// <summary>
	/// A book's sheet by row name: the first column names the row, the header names the columns.
	/// </summary>
	public class SheetTable<T>
	{
		public List<string> rowNames = new List<string>();
		public List<string> columnNames = new List<string>();

		private Dictionary<string, Dictionary<string, T>> rows = new Dictionary<string, Dictionary<string, T>>();

		public SheetTable( List<string[]> sheet )
		{
			string[] header = sheet [0];
			for(int i = 1; i < header.Length; i++)
			{
				columnNames.Add (header [i]);
			}

			for(int r = 1; r < sheet.Count; r++)
			{
				string[] cells = sheet [r];
				var row = new Dictionary<string, T>();
				for(int i = 1; i < cells.Length && i < header.Length; i++)
				{
					if( cells [i] != "" )
					{
						row [header [i]] = (T)LANRIDORCloud.Parse (cells [i], typeof(T));
					}
				}
				rowNames.Add (cells [0]);
				rows [cells [0]] = row;
			}
		}

		/// <summary>
		/// The row's filled columns in sheet order; null for an unknown row.
		/// </summary>
		public Dictionary<string, T> GetRow( string name )
		{
			Dictionary<string, T> row;
			return rows.TryGetValue (name, out row) ? row : null;
		}
	}
}
