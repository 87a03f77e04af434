using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using UnityEngine;
using BraroLia;
using BraroLia.LANRIDORShop;

/// <summary>
/// Loads books by id: from the cloud when cloudUrl is set and answers, else from the local copy in
/// StreamingAssets. A book is one text: a "[sheet]" line opens a sheet, whose first row is the
/// header and whose first column names the rows.
/// </summary>
public class LANRIDORCloud : MonoBehaviour
{
    public string cloudUrl = "";
    public string[] bookIds = { "balance" };
    public string balanceBookId = "balance";

    static Dictionary<string, Dictionary<string, List<string[]>>> books = new Dictionary<string, Dictionary<string, List<string[]>>>();
    static Action<string, bool> onLoad;
    bool loaded;

    public static void AddOnLoadListener(Action<string, bool> listener)
    {
        onLoad += listener;
    }

    public static void RemoveOnLoadListener(Action<string, bool> listener)
    {
        onLoad -= listener;
    }

    /// <summary>
    /// Loads in the first frame after the scene's Start calls, as a download would.
    /// </summary>
    void Update()
    {
        if (loaded)
            return;
        loaded = true;

        foreach (var id in bookIds)
        {
            bool fromCloud = Download(id);
            if (!fromCloud)
                LoadLocal(id);

            // Skills load before characters, which read them.
            if (id == balanceBookId)
            {
                LANRIDORShopBalance.Instance.InitItemsBalance(ReadSheet<ItemBalanceSerialized>(id, "items"));
                LANRIDORShopBalance.Instance.InitSkillsBalance(ReadTable<int>(id, "skills"));
                LANRIDORShopBalance.Instance.InitCharactersBalance(ReadTable<int>(id, "characters"));
                LANRIDOREventManager.TriggerEvent(LANRIDOREvent.CLOUD_LOADED);
            }

            onLoad?.Invoke(id, fromCloud);
        }
    }

    bool Download(string id)
    {
        if (string.IsNullOrEmpty(cloudUrl))
            return false;
        try
        {
            using (var http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                books[id] = ParseBook(http.GetStringAsync(cloudUrl.TrimEnd('/') + "/" + id + ".csv").Result);
            return true;
        }
        catch (Exception e)
        {
            Debug.Log("Cloud: " + id + " not loaded: " + e.GetBaseException().Message);
            return false;
        }
    }

    /// <summary>
    /// Reads the book's local copy; a missing copy leaves the book with no data.
    /// </summary>
    public static void LoadLocal(string bookId)
    {
        string path = Path.Combine(Application.streamingAssetsPath, bookId + ".csv");
        books[bookId] = ParseBook(File.Exists(path) ? File.ReadAllText(path) : "");
    }

    static Dictionary<string, List<string[]>> ParseBook(string text)
    {
        var book = new Dictionary<string, List<string[]>>();
        List<string[]> sheet = null;
        foreach (var raw in text.Split('\n'))
        {
            string line = raw.Trim();
            if (line.StartsWith("[") && line.EndsWith("]"))
                book[line.Substring(1, line.Length - 2)] = sheet = new List<string[]>();
            else if (line != "" && sheet != null)
                sheet.Add(line.Split(','));
        }
        return book;
    }

    /// <summary>
    /// The sheet's header and rows, or null when the book or sheet has no data.
    /// </summary>
    static List<string[]> GetSheet(string bookId, string sheet)
    {
        Dictionary<string, List<string[]>> book;
        List<string[]> rows;
        return books.TryGetValue(bookId, out book) && book.TryGetValue(sheet, out rows) && rows.Count > 1 ? rows : null;
    }

    /// <summary>
    /// Each row as a T, every column put into T's public field of that name.
    /// </summary>
    public static T[] ReadSheet<T>(string bookId, string sheet) where T : new()
    {
        var rows = GetSheet(bookId, sheet);
        if (rows == null)
            return null;

        var result = new T[rows.Count - 1];
        for (int r = 1; r < rows.Count; r++)
        {
            result[r - 1] = new T();
            for (int i = 0; i < rows[r].Length && i < rows[0].Length; i++)
            {
                var field = typeof(T).GetField(rows[0][i]);
                if (field != null && rows[r][i] != "")
                    field.SetValue(result[r - 1], Parse(rows[r][i], field.FieldType));
            }
        }
        return result;
    }

    public static SheetTable<T> ReadTable<T>(string bookId, string sheet)
    {
        var rows = GetSheet(bookId, sheet);
        return rows == null ? null : new SheetTable<T>(rows);
    }

    /// <summary>
    /// A cell as the given type; for bool, "1" and "true" are true.
    /// </summary>
    public static object Parse(string cell, Type type)
    {
        if (type == typeof(bool))
            return cell == "1" || cell.ToLower() == "true";
        return Convert.ChangeType(cell, type, CultureInfo.InvariantCulture);
    }
}
