// Stand-in for Prime31's MiniJSON extensions: decodes with System.Text.Json into MiniJSON's shapes (object ->
// Hashtable, array -> ArrayList, number -> double, string, bool, null). Text that is not JSON, or not of the asked
// shape, gives null.
using System.Collections;
using System.Text.Json;

public static class MiniJsonExtensions
{
	public static ArrayList arrayListFromJson(this string json)
	{
		return decode(json) as ArrayList;
	}

	public static Hashtable hashtableFromJson(this string json)
	{
		return decode(json) as Hashtable;
	}

	static object decode(string json)
	{
		if (string.IsNullOrEmpty(json))
			return null;
		try
		{
			using (JsonDocument document = JsonDocument.Parse(json))
				return convert(document.RootElement);
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static object convert(JsonElement element)
	{
		switch (element.ValueKind)
		{
		case JsonValueKind.Object:
			Hashtable table = new Hashtable();
			foreach (JsonProperty property in element.EnumerateObject())
				table[property.Name] = convert(property.Value);
			return table;
		case JsonValueKind.Array:
			ArrayList list = new ArrayList();
			foreach (JsonElement item in element.EnumerateArray())
				list.Add(convert(item));
			return list;
		case JsonValueKind.String:
			return element.GetString();
		case JsonValueKind.Number:
			return element.GetDouble();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		default:
			return null;
		}
	}
}
