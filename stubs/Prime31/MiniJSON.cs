// Stand-in for Prime31's MiniJSON (not its code): hands on to Newtonsoft.Json. Objects decode to
// Hashtable, arrays to ArrayList and numbers to double, as MiniJSON gives them.
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Prime31
{
	public static class MiniJSON
	{
		public static string jsonEncode(object json) { return JsonConvert.SerializeObject(json); }

		/// <summary>Null when the text is not JSON.</summary>
		public static object jsonDecode(string json)
		{
			try { return Convert(JToken.Parse(json)); }
			catch (JsonException) { return null; }
		}

		static object Convert(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					Hashtable table = new Hashtable();
					foreach (JProperty p in ((JObject)token).Properties()) table[p.Name] = Convert(p.Value);
					return table;
				case JTokenType.Array:
					ArrayList list = new ArrayList();
					foreach (JToken item in (JArray)token) list.Add(Convert(item));
					return list;
				case JTokenType.Integer:
				case JTokenType.Float:
					return token.Value<double>();
				case JTokenType.Null:
					return null;
				default:
					return ((JValue)token).Value;
			}
		}
	}
}
