// Stand-in for LitJson (not the real library): JsonMapper.ToObject and JsonData, handing on to System.Text.Json.
using System.Linq;
using System.Text.Json;

namespace LitJson
{
    public static class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return new JsonData(doc.RootElement.Clone());
            }
        }
    }

    public class JsonData
    {
        private readonly JsonElement m_clsElement;

        internal JsonData(JsonElement element) { m_clsElement = element; }

        public JsonData this[string name] { get { return new JsonData(m_clsElement.GetProperty(name)); } }
        public JsonData this[int index] { get { return new JsonData(m_clsElement[index]); } }

        public int Count
        {
            get { return m_clsElement.ValueKind == JsonValueKind.Array ? m_clsElement.GetArrayLength() : m_clsElement.EnumerateObject().Count(); }
        }

        public static explicit operator string(JsonData data) { return data.m_clsElement.GetString(); }
        public static explicit operator int(JsonData data) { return data.m_clsElement.GetInt32(); }
        public static explicit operator bool(JsonData data) { return data.m_clsElement.GetBoolean(); }

        public override string ToString()
        {
            return m_clsElement.ValueKind == JsonValueKind.String ? m_clsElement.GetString() : m_clsElement.GetRawText();
        }
    }
}
