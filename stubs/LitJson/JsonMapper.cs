// Stand-in for LitJson (not served by NuGet here): the members the scripts call, handing the parsing
// and writing on to System.Text.Json.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace LitJson
{
    public class JsonData
    {
        readonly JsonNode node;
        internal JsonData(JsonNode node) { this.node = node; }

        /// <summary>
        /// A missing name gives a JsonData around null here instead of throwing, unlike LitJson,
        /// which throws KeyNotFoundException. The failure only comes when that value is read.
        /// </summary>
        public JsonData this[string name] { get { return new JsonData(node.AsObject()[name]); } }
        public JsonData this[int index] { get { return new JsonData(node.AsArray()[index]); } }
        public int Count { get { return node is JsonArray array ? array.Count : node.AsObject().Count; } }
        public ICollection<string> Keys { get { return node.AsObject().Select(p => p.Key).ToList(); } }

        public static explicit operator int(JsonData data) { return (int)data.node.GetValue<double>(); }
        public static explicit operator double(JsonData data) { return data.node.GetValue<double>(); }
        public static explicit operator string(JsonData data) { return data.node.GetValue<string>(); }
    }

    public static class JsonMapper
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static JsonData ToObject(string json) { return new JsonData(JsonNode.Parse(json)); }
        public static T ToObject<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
    }

    public class JsonWriter
    {
        readonly MemoryStream stream = new MemoryStream();
        readonly Utf8JsonWriter writer;
        public JsonWriter() { writer = new Utf8JsonWriter(stream, new JsonWriterOptions { SkipValidation = true }); }
        public void WritePropertyName(string name) { writer.WritePropertyName(name); }
        public void Write(string value) { writer.WriteStringValue(value); }
        public void Write(int value) { writer.WriteNumberValue(value); }
        public override string ToString() { writer.Flush(); return Encoding.UTF8.GetString(stream.ToArray()); }
    }
}
