// Stand-in for Boomlagoon JSON (Boomlagoon.JSON): JSONObject/JSONArray/JSONValue, parsed for real with System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace Boomlagoon.JSON
{
    public class JSONValue
    {
        public JSONValueType Type { get; }
        public string Str { get; }
        public double Number { get; }
        public JSONObject Obj { get; }
        public JSONArray Array { get; }
        public bool Boolean { get; }

        public JSONValue(JSONValueType type) { Type = type; }
        public JSONValue(string str) { Type = str == null ? JSONValueType.Null : JSONValueType.String; Str = str; }
        public JSONValue(double number) { Type = JSONValueType.Number; Number = number; }
        public JSONValue(JSONObject obj) { Type = obj == null ? JSONValueType.Null : JSONValueType.Object; Obj = obj; }
        public JSONValue(JSONArray array) { Type = array == null ? JSONValueType.Null : JSONValueType.Array; Array = array; }
        public JSONValue(bool boolean) { Type = JSONValueType.Boolean; Boolean = boolean; }

        public static implicit operator JSONValue(string str) => new JSONValue(str);
        public static implicit operator JSONValue(double number) => new JSONValue(number);
        public static implicit operator JSONValue(JSONObject obj) => new JSONValue(obj);
        public static implicit operator JSONValue(JSONArray array) => new JSONValue(array);
        public static implicit operator JSONValue(bool boolean) => new JSONValue(boolean);

        internal static JSONValue From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Object: return JSONObject.From(e);
                case JsonValueKind.Array: return JSONArray.From(e);
                default: return new JSONValue(JSONValueType.Null);
            }
        }

        internal static JsonElement? Read(string text)
        {
            try { using (var doc = JsonDocument.Parse(text ?? "")) return doc.RootElement.Clone(); }
            catch (JsonException) { return null; }
        }
    }

    public class JSONArray
    {
        readonly List<JSONValue> values = new List<JSONValue>();
        public void Add(JSONValue value) => values.Add(value);
        public JSONValue this[int index] { get => values[index]; set => values[index] = value; }
        public int Length => values.Count;

        // Null when the text is not a JSON array.
        public static JSONArray Parse(string jsonString)
        {
            var e = JSONValue.Read(jsonString);
            return e?.ValueKind == JsonValueKind.Array ? From(e.Value) : null;
        }

        internal static JSONArray From(JsonElement e)
        {
            var a = new JSONArray();
            foreach (var item in e.EnumerateArray()) a.Add(JSONValue.From(item));
            return a;
        }
    }

    /// <summary>
    /// ToString is not overridden here, so it gives the type name; Boomlagoon's JSON types turn
    /// themselves back into JSON text.
    /// </summary>
    public class JSONObject
    {
        readonly Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue>();
        public void Add(string key, JSONValue value) => values[key] = value;
        public JSONValue GetValue(string key) => values.TryGetValue(key, out var v) ? v : null;
        // A missing or mistyped key gives NaN / null.
        public string GetString(string key) => GetValue(key)?.Str;
        public double GetNumber(string key) { var v = GetValue(key); return v != null && v.Type == JSONValueType.Number ? v.Number : double.NaN; }
        public JSONArray GetArray(string key) => GetValue(key)?.Array;

        // Null when the text is not a JSON object.
        public static JSONObject Parse(string jsonString)
        {
            var e = JSONValue.Read(jsonString);
            return e?.ValueKind == JsonValueKind.Object ? From(e.Value) : null;
        }

        internal static JSONObject From(JsonElement e)
        {
            var o = new JSONObject();
            foreach (var p in e.EnumerateObject()) o.Add(p.Name, JSONValue.From(p.Value));
            return o;
        }
    }
}
