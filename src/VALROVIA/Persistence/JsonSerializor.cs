/*
 * Converts objects to and from JSON strings with Json.NET, using the same settings on both sides
 * so that non-public members and the type names written by Serialize are read back by Deserialize.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Reflection;

namespace VALROVIA.Persistence
{
    public class JsonSerializor : ISerializor<string>
    {
        /// <summary>
        /// When true, the output is indented for readability; deserialization works the same either
        /// way.
        /// </summary>
        public bool IndentSerialization;

        public JsonSerializor()
        {

        }

        public string Serialize(object _obj)
        {
            JsonSerializerSettings setting = new JsonSerializerSettings();

            // this will tell json.net to search for all serialized members as well.
            DefaultContractResolver resolver = new DefaultContractResolver();
            resolver.DefaultMembersSearchFlags |= BindingFlags.NonPublic;
            setting.ContractResolver = resolver;

            // Auto writes a $type entry only when a value's runtime type differs from its declared
            // type, so polymorphic members round-trip.
            setting.TypeNameHandling = TypeNameHandling.Auto;

            Formatting formatting = IndentSerialization ? Formatting.Indented : Formatting.None;

            string serialized = JsonConvert.SerializeObject(_obj, formatting, setting);
            return serialized;
        }

        public U Deserialize<U>(string _serialData)
        {
            JsonSerializerSettings setting = new JsonSerializerSettings();

            DefaultContractResolver resolver = new DefaultContractResolver();
            resolver.DefaultMembersSearchFlags |= BindingFlags.NonPublic;
            setting.ContractResolver = resolver;

            setting.TypeNameHandling = TypeNameHandling.Auto;

            return JsonConvert.DeserializeObject<U>(_serialData, setting);
        }
    }
}
