using System.Collections;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GARTATRO
{
    public static class JSONHelper
    {
        public static string ToJSON(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }

    /// <summary>
    /// Reads JSON text: an object gives a Hashtable, an array an ArrayList, a value itself.
    /// </summary>
    public class JsonReader
    {
        public object Read(string json)
        {
            return Convert(JToken.Parse(json));
        }

        private static object Convert(JToken token)
        {
            if (token is JObject)
            {
                Hashtable table = new Hashtable();
                foreach (JProperty p in ((JObject)token).Properties())
                {
                    table[p.Name] = Convert(p.Value);
                }
                return table;
            }
            if (token is JArray)
            {
                return new ArrayList(token.Select(Convert).ToList());
            }
            return ((JValue)token).Value;
        }
    }
}
