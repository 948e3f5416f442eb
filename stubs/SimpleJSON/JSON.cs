// Stand-in for SimpleJSON: parsing and reading JSON, handed on to System.Text.Json.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        /// <summary>Null or empty text gives an empty node.</summary>
        public static JSONNode Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
                return new JSONNode(default);
            using (JsonDocument document = JsonDocument.Parse(text))
            {
                return new JSONNode(document.RootElement.Clone());
            }
        }
    }

    public class JSONNode
    {
        private readonly JsonElement _element;

        internal JSONNode(JsonElement element)
        {
            _element = element;
        }

        /// <summary>A missing key gives an empty node.</summary>
        public JSONNode this[string key]
        {
            get
            {
                JsonElement child = default;
                if (_element.ValueKind == JsonValueKind.Object)
                    _element.TryGetProperty(key, out child);
                return new JSONNode(child);
            }
        }

        /// <summary>The text of a string, number or bool; "" otherwise.</summary>
        public string Value
        {
            get
            {
                switch (_element.ValueKind)
                {
                    case JsonValueKind.String:
                        return _element.GetString();
                    case JsonValueKind.Number:
                    case JsonValueKind.True:
                    case JsonValueKind.False:
                        return _element.GetRawText();
                    default:
                        return "";
                }
            }
        }

        /// <summary>A number or numeric string, cut to a whole number; 0 otherwise.</summary>
        public int AsInt
        {
            get
            {
                double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number);
                return (int)number;
            }
        }
    }
}
