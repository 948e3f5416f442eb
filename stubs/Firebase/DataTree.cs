// Stand-in for the Firebase Realtime Database SDK: reading, copying and changing its tree of plain values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Firebase.Database
{
    internal static class DataTree
    {
        internal static string[] Split(string path)
        {
            return path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>Whole numbers become long, others double; nulls in objects are left out, as Firebase stores none.</summary>
        internal static object FromJson(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    return element.EnumerateObject().Where(p => p.Value.ValueKind != JsonValueKind.Null)
                        .ToDictionary(p => p.Name, p => FromJson(p.Value));
                case JsonValueKind.Array:
                    return element.EnumerateArray().Select(FromJson).ToList();
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    return element.TryGetInt64(out long whole) ? (object)whole : element.GetDouble();
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return element.GetBoolean();
                default:
                    return null;
            }
        }

        /// <summary>A caller's value in the tree's types, by way of JSON.</summary>
        internal static object Normalize(object value)
        {
            return value == null ? null : FromJson(JsonSerializer.SerializeToElement(value));
        }

        internal static object Copy(object node)
        {
            if (node is Dictionary<string, object> map)
                return map.ToDictionary(entry => entry.Key, entry => Copy(entry.Value));
            if (node is List<object> list)
                return list.Select(Copy).ToList();
            return node;
        }

        internal static object Find(object node, string[] path)
        {
            foreach (string key in path)
            {
                if (node is Dictionary<string, object> map)
                    node = map.GetValueOrDefault(key);
                else if (node is List<object> list && int.TryParse(key, out int index) && index >= 0 && index < list.Count)
                    node = list[index];
                else
                    return null;
            }
            return node;
        }

        /// <summary>The node with path[from..] set to value (a value that is no object or list on the way is replaced); null removes.</summary>
        internal static object Set(object node, string[] path, int from, object value)
        {
            if (from == path.Length)
                return value;
            if (node is List<object> list && int.TryParse(path[from], out int index) && index >= 0 && index < list.Count)
            {
                list[index] = Set(list[index], path, from + 1, value);
                return list;
            }
            var map = node as Dictionary<string, object> ?? new Dictionary<string, object>();
            object updated = Set(map.GetValueOrDefault(path[from]), path, from + 1, value);
            if (updated == null)
                map.Remove(path[from]);
            else
                map[path[from]] = updated;
            return map.Count == 0 ? null : map;
        }
    }
}
