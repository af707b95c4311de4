// Stand-in for the RalneTor JSON plug-in: a parsed node over System.Text.Json. A missing key gives
// null; text that is not JSON parses to null. Not its code.
using System.Text.Json;

namespace RalneTor
{
    public class JSONNode
    {
        private readonly JsonElement element;

        private JSONNode(JsonElement pElement)
        {
            element = pElement;
        }

        public JSONNode this[string aKey]
        {
            get
            {
                return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out var child) ? new JSONNode(child) : null;
            }
        }

        public string asText
        {
            get { return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText(); }
        }

        public static JSONNode CreateFromString(string aJSON)
        {
            try
            {
                return new JSONNode(JsonDocument.Parse(aJSON).RootElement.Clone());
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
