/*
 * Turns JSON text into nested Hashtable and ArrayList values. JsonDecode parses the text with
 * JavaScriptSerializer, then ToCollections walks the result depth-first and replaces every object
 * and array, so callers need no serializer types.
 */
using System.Collections;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace Velnetix.Ehc.Core
{
    /// <summary>
    /// Reads JSON text into plain collections: objects as Hashtable, arrays as ArrayList, strings
    /// as string. Gives null for text that is not JSON.
    /// </summary>
    public static class JSONParser
    {
        public static object JsonDecode(string json)
        {
            // Null or empty text gives null without parsing.
            if (string.IsNullOrEmpty(json)) return null;
            try
            {
                return ToCollections(new JavaScriptSerializer().DeserializeObject(json));
            }
            catch (System.Exception)
            {
                // Any parse failure gives null, so a null result can mean bad text or a JSON null
                // literal.
                return null;
            }
        }

        private static object ToCollections(object value)
        {
            IDictionary<string, object> obj = value as IDictionary<string, object>;
            if (obj != null)
            {
                Hashtable table = new Hashtable();
                foreach (KeyValuePair<string, object> pair in obj)
                {
                    // Values convert recursively: {"a":[1,{"b":2}]} becomes a Hashtable whose "a"
                    // is an ArrayList holding 1 and a Hashtable.
                    table[pair.Key] = ToCollections(pair.Value);
                }
                return table;
            }
            object[] array = value as object[];
            if (array != null)
            {
                ArrayList list = new ArrayList();
                foreach (object item in array)
                {
                    list.Add(ToCollections(item));
                }
                return list;
            }
            // Strings, numbers, booleans and null come back as the serializer made them.
            return value;
        }
    }
}
