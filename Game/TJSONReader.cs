using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;

/// <summary>
/// Reads a JSON table into rows keyed "0", "1"... Every row is a Dictionary&lt;string, object&gt;
/// whose cells are strings, as the table classes cast them; a nested object becomes another
/// dictionary and an array a List&lt;object&gt;. Entries that are not rows (the table's "version")
/// are kept under their own keys, so a table of n rows has n + 1 entries.
/// </summary>
public class TJSONReader
{
	private static TJSONReader me;

	public static TJSONReader Instance
	{
		get
		{
			if (me == null)
			{
				me = new TJSONReader();
			}
			return me;
		}
	}

	/// <summary>
	/// The table as the server sent it. There is no table server, so the copy that ships with the
	/// game is what the server has.
	/// </summary>
	public Dictionary<string, object> ReadJsonFile(string path)
	{
		return ReadJsonStreamingFile(path);
	}

	/// <summary>
	/// The copy that ships with the game: Resources/&lt;path&gt; as a text asset. A missing or empty
	/// file gives an empty table and logs an error.
	/// </summary>
	public Dictionary<string, object> ReadJsonStreamingFile(string path)
	{
		TextAsset text = Resources.Load(path) as TextAsset;
		if (text == null || string.IsNullOrEmpty(text.text))
		{
			Debug.LogError("json table not found: " + path);
			return new Dictionary<string, object>();
		}
		return ParseTable(text.text);
	}

	private Dictionary<string, object> ParseTable(string json)
	{
		return ToDictionary(JsonMapper.ToObject(json));
	}

	private Dictionary<string, object> ToDictionary(JsonData obj)
	{
		Dictionary<string, object> result = new Dictionary<string, object>();
		foreach (string key in obj.Keys)
		{
			result[key] = ToValue(obj[key]);
		}
		return result;
	}

	private object ToValue(JsonData value)
	{
		if (value == null)
		{
			return null;
		}
		switch (value.GetJsonType())
		{
		case JsonType.Object:
			return ToDictionary(value);
		case JsonType.Array:
			List<object> list = new List<object>();
			for (int i = 0; i < value.Count; i++)
			{
				list.Add(ToValue(value[i]));
			}
			return list;
		case JsonType.String:
			return (string)value;
		case JsonType.Int:
			return ((int)value).ToString(CultureInfo.InvariantCulture);
		case JsonType.Long:
			return ((long)value).ToString(CultureInfo.InvariantCulture);
		case JsonType.Double:
			return ((double)value).ToString(CultureInfo.InvariantCulture);
		case JsonType.Boolean:
			return ((bool)value) ? "true" : "false";
		default:
			return null;
		}
	}

	#region cells
	// Cells are strings. Lists are '|'-separated, pairs ','-separated; an empty cell is an empty list.

	public static int ToInt(object cell)
	{
		return int.Parse((string)cell, CultureInfo.InvariantCulture);
	}

	public static string[] ToStringArray(object cell)
	{
		string text = (string)cell;
		if (string.IsNullOrEmpty(text))
		{
			return new string[0];
		}
		return text.Split('|');
	}

	public static int[] ToIntArray(object cell)
	{
		return Array.ConvertAll<string, int>(ToStringArray(cell), delegate(string s) { return int.Parse(s, CultureInfo.InvariantCulture); });
	}

	/// <summary>
	/// "row,col|row,col" to points with x = row and y = col, as the level code reads them.
	/// </summary>
	public static Vector2[] ToVector2Array(object cell)
	{
		string[] pieces = ToStringArray(cell);
		Vector2[] result = new Vector2[pieces.Length];
		for (int i = 0; i < pieces.Length; i++)
		{
			string[] pair = pieces[i].Split(',');
			result[i] = new Vector2(float.Parse(pair[0], CultureInfo.InvariantCulture), float.Parse(pair[1], CultureInfo.InvariantCulture));
		}
		return result;
	}

	/// <summary>
	/// "a,b,c|d,e,f" to a rows x cols grid: rows split on '|', columns on ','. Cells not given stay 0.
	/// </summary>
	public static int[,] ToGrid(object cell, int rows, int cols)
	{
		int[,] grid = new int[rows, cols];
		string[] lines = ToStringArray(cell);
		for (int i = 0; i < lines.Length && i < rows; i++)
		{
			string[] values = lines[i].Split(',');
			for (int j = 0; j < values.Length && j < cols; j++)
			{
				grid[i, j] = int.Parse(values[j], CultureInfo.InvariantCulture);
			}
		}
		return grid;
	}

	/// <summary>
	/// An enum cell holds the member's name (or its number).
	/// </summary>
	public static T ToEnum<T>(object cell) where T : struct
	{
		return (T)Enum.Parse(typeof(T), (string)cell, false);
	}
	#endregion

	/// <summary>
	/// Of rows that each apply from a lowest value on, the one for value: the row with the highest
	/// lowest value not above it; a value below every row gets the row with the lowest one. Null
	/// when there are no rows.
	/// </summary>
	public static T RowFor<T>(IList<T> rows, Func<T, int> lowestValueOf, int value) where T : class
	{
		T found = null;
		T lowest = null;
		for (int i = 0; i < rows.Count; i++)
		{
			T row = rows[i];
			if (lowest == null || lowestValueOf(row) < lowestValueOf(lowest))
			{
				lowest = row;
			}
			if (lowestValueOf(row) <= value && (found == null || lowestValueOf(row) > lowestValueOf(found)))
			{
				found = row;
			}
		}
		return found != null ? found : lowest;
	}
}
