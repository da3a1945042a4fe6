// Stand-in for MiniJSON's Json (third-party code shipped with Futile): text to and from the shapes
// Dictionary<string,object>, List<object>, long, double, string, bool and null. System.Text.Json
// does the parsing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

public static class Json
{
	private static readonly JsonDocumentOptions ParseOptions = new JsonDocumentOptions
	{
		AllowTrailingCommas = true,
		CommentHandling = JsonCommentHandling.Skip
	};

	// Null when the text is null or not valid JSON
	public static object Deserialize(string json)
	{
		if (json == null) return null;
		try
		{
			using (JsonDocument document = JsonDocument.Parse(json, ParseOptions))
			{
				return Convert(document.RootElement);
			}
		}
		catch (JsonException)
		{
			return null;
		}
	}

	public static string Serialize(object obj)
	{
		StringBuilder builder = new StringBuilder();
		WriteValue(builder, obj);
		return builder.ToString();
	}

	private static object Convert(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject())
				{
					dict[property.Name] = Convert(property.Value);
				}
				return dict;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray())
				{
					list.Add(Convert(item));
				}
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				long integer;
				if (element.TryGetInt64(out integer)) return integer;
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}

	private static void WriteValue(StringBuilder builder, object value)
	{
		if (value == null)
		{
			builder.Append("null");
		}
		else if (value is string)
		{
			WriteString(builder, (string)value);
		}
		else if (value is bool)
		{
			builder.Append((bool)value ? "true" : "false");
		}
		else if (value is IDictionary)
		{
			WriteObject(builder, (IDictionary)value);
		}
		else if (value is IList)
		{
			WriteArray(builder, (IList)value);
		}
		else if (value is char)
		{
			WriteString(builder, value.ToString());
		}
		else if (value is float)
		{
			builder.Append(((float)value).ToString("R", CultureInfo.InvariantCulture));
		}
		else if (value is double || value is decimal)
		{
			builder.Append(System.Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
		}
		else if (value is int || value is long || value is short || value is sbyte
			|| value is uint || value is ulong || value is ushort || value is byte)
		{
			builder.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
		}
		else
		{
			WriteString(builder, value.ToString());
		}
	}

	private static void WriteObject(StringBuilder builder, IDictionary dict)
	{
		builder.Append('{');
		bool first = true;
		foreach (DictionaryEntry entry in dict)
		{
			if (!first) builder.Append(',');
			first = false;
			WriteString(builder, entry.Key.ToString());
			builder.Append(':');
			WriteValue(builder, entry.Value);
		}
		builder.Append('}');
	}

	private static void WriteArray(StringBuilder builder, IList list)
	{
		builder.Append('[');
		for (int i = 0; i < list.Count; i++)
		{
			if (i > 0) builder.Append(',');
			WriteValue(builder, list[i]);
		}
		builder.Append(']');
	}

	private static void WriteString(StringBuilder builder, string text)
	{
		builder.Append('"');
		foreach (char c in text)
		{
			switch (c)
			{
				case '"': builder.Append("\\\""); break;
				case '\\': builder.Append("\\\\"); break;
				case '\b': builder.Append("\\b"); break;
				case '\f': builder.Append("\\f"); break;
				case '\n': builder.Append("\\n"); break;
				case '\r': builder.Append("\\r"); break;
				case '\t': builder.Append("\\t"); break;
				default:
					if (c < ' ' || c > '~')
					{
						builder.Append("\\u");
						builder.Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
					}
					else
					{
						builder.Append(c);
					}
					break;
			}
		}
		builder.Append('"');
	}
}
