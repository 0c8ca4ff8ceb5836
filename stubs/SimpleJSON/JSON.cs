// Stand-in for SimpleJSON: JSON.Parse gives a node with the int and string indexers, Count and
// the string and int conversions, handing the work on to Newtonsoft.Json. Text that is not JSON
// parses to null; a missing element reads as null.
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JToken token;

        JSONNode(JToken token) { this.token = token; }

        internal static JSONNode Wrap(JToken token) { return token == null ? null : new JSONNode(token); }

        public JSONNode this[int index] { get { return token is JArray a && index < a.Count ? Wrap(a[index]) : null; } }

        public JSONNode this[string key] { get { return token is JObject o ? Wrap(o[key]) : null; } }

        public int Count { get { return token is JContainer c ? c.Count : 0; } }

        public static implicit operator string(JSONNode node)
        {
            if ((object)node == null || node.token.Type == JTokenType.Null) return null;
            if (node.token.Type == JTokenType.Float) return ((double)node.token).ToString("R", CultureInfo.InvariantCulture);
            return node.token is JValue v ? System.Convert.ToString(v.Value, CultureInfo.InvariantCulture) : node.token.ToString(Formatting.None);
        }

        public static implicit operator int(JSONNode node) { return int.Parse((string)node, CultureInfo.InvariantCulture); }

        public static bool operator ==(JSONNode a, object b) { return ReferenceEquals(a, b) || (object)a == null && b == null; }

        public static bool operator !=(JSONNode a, object b) { return !(a == b); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return token.GetHashCode(); }
    }

    public static class JSON
    {
        public static JSONNode Parse(string json)
        {
            try
            {
                return JSONNode.Wrap(JToken.Parse(json));
            }
            catch (JsonReaderException)
            {
                return null;
            }
        }
    }
}
