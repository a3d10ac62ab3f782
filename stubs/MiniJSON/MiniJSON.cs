// Stands in for MiniJSON (the JsonDecode call), written over Newtonsoft.Json.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class MiniJSON
{
    /// <summary>
    /// The parsed value, or null when the text does not parse or is a JSON null.
    /// </summary>
    public static object JsonDecode(string json)
    {
        try
        {
            JsonTextReader reader = new JsonTextReader(new StringReader(json));
            reader.DateParseHandling = DateParseHandling.None;

            JToken token = JToken.ReadFrom(reader);
            return (token.Type == JTokenType.Null) ? null : token;
        }
        catch (JsonException)
        {
            return null;
        }
    }
}
