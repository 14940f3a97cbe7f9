// Stand-in for the JSONObject class of the Unity socket.io plug-in, built on System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
	internal readonly JsonElement element;

	public JSONObject(Dictionary<string, string> fields)
	{
		element = JsonSerializer.SerializeToElement(fields);
	}

	public JSONObject(JsonElement value)
	{
		element = value.Clone();
	}

	public JSONObject(string json)
	{
		using (JsonDocument document = JsonDocument.Parse(json))
			element = document.RootElement.Clone();
	}

	// The named field of an object, or null when there is no such field.
	public JSONObject GetField(string name)
	{
		JsonElement value;
		if (element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out value))
			return new JSONObject(value);
		return null;
	}

	// JSON text; a string keeps its quotes around its unescaped text.
	public override string ToString()
	{
		if (element.ValueKind == JsonValueKind.String)
			return "\"" + element.GetString() + "\"";
		return element.GetRawText();
	}
}
