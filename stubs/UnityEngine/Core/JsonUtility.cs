// Stand-in for the Unity engine (UnityEngine): JsonUtility, Unity's JSON (de)serializer.
// Works by reflection over the fields Unity serializes (public and [SerializeField] fields of
// serializable types, see SerializationRules), by declared type, base fields first.
// FromJson runs the parameterless constructor and then overwrites only the fields present in
// the text, so missing keys keep their constructor values; null collections and plain objects
// come out empty, as with Unity's serializer. The root must be a JSON object; invalid text throws
// ArgumentException. Engine object references are written as {"instanceID":n} and not read back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class JsonUtility
    {
        // ---- ToJson ----

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            Type t = obj.GetType();
            // Unity throws ArgumentException when given an engine object that is neither a
            // MonoBehaviour nor a ScriptableObject. This stub has no such check, so an engine
            // component or GameObject falls through to WriteObject, which writes its serialized
            // fields.
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum || t.IsArray || SerializationRules.IsList(t)) return "{}";
            var sb = new StringBuilder();
            WriteObject(sb, obj, prettyPrint, 0, 0);
            return sb.ToString();
        }

        static void WriteObject(StringBuilder sb, object obj, bool pretty, int indent, int depth)
        {
            FieldInfo[] fields = SerializationRules.SerializedFields(obj.GetType());
            if (fields.Length == 0)
            {
                sb.Append("{}");
                return;
            }
            sb.Append('{');
            for (int i = 0; i < fields.Length; i++)
            {
                if (i > 0) sb.Append(',');
                JsonText.NewLine(sb, pretty, indent + 1);
                JsonText.WriteString(sb, fields[i].Name);
                sb.Append(pretty ? ": " : ":");
                WriteValue(sb, fields[i].GetValue(obj), fields[i].FieldType, pretty, indent + 1, depth);
            }
            JsonText.NewLine(sb, pretty, indent);
            sb.Append('}');
        }

        static void WriteValue(StringBuilder sb, object value, Type type, bool pretty, int indent, int depth)
        {
            if (type == typeof(string)) JsonText.WriteString(sb, (string)value);
            else if (type == typeof(bool)) sb.Append((bool)value ? "true" : "false");
            else if (type == typeof(float)) sb.Append(JsonText.FormatFloat((float)value, true));
            else if (type == typeof(double)) sb.Append(JsonText.FormatFloat((double)value, false));
            else if (type == typeof(char)) sb.Append(((int)(char)value).ToString(CultureInfo.InvariantCulture));
            else if (type.IsEnum) sb.Append(Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            else if (type.IsPrimitive) sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            else if (typeof(Object).IsAssignableFrom(type))
            {
                int id = Object.IsAlive((Object)value) ? ((Object)value).GetInstanceID() : 0;
                sb.Append("{\"instanceID\":").Append(id.ToString(CultureInfo.InvariantCulture)).Append('}');
            }
            else if (SerializationRules.IsCollection(type))
            {
                Type elementType = SerializationRules.ElementType(type);
                var items = value as IList;
                if (items == null || items.Count == 0)
                {
                    sb.Append("[]");
                    return;
                }
                sb.Append('[');
                for (int i = 0; i < items.Count; i++)
                {
                    if (i > 0) sb.Append(',');
                    JsonText.NewLine(sb, pretty, indent + 1);
                    WriteValue(sb, items[i], elementType, pretty, indent + 1, depth);
                }
                JsonText.NewLine(sb, pretty, indent);
                sb.Append(']');
            }
            else
            {
                if (depth >= SerializationRules.MaxDepth)
                {
                    sb.Append("{}");
                    return;
                }
                object nested = value ?? SerializationRules.ReplacementForNull(type, depth);
                if (nested == null) sb.Append("{}");
                else WriteObject(sb, nested, pretty, indent, depth + 1);
            }
        }

        // ---- FromJson ----

        public static T FromJson<T>(string json)
        {
            object result = FromJson(json, typeof(T));
            return result == null ? default : (T)result;
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (type == null) throw new ArgumentNullException(nameof(type));
            if (type.IsAbstract || typeof(Object).IsAssignableFrom(type))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            Dictionary<string, object> root = ParseRoot(json);
            object obj = SerializationRules.CreateInstance(type);
            Populate(obj, root, 0);
            return obj;
        }

        static Dictionary<string, object> ParseRoot(string json)
        {
            if (!(JsonText.Parse(json) is Dictionary<string, object> root))
                throw new ArgumentException("JSON must represent an object type.");
            return root;
        }

        static void Populate(object obj, Dictionary<string, object> json, int depth)
        {
            foreach (FieldInfo f in SerializationRules.SerializedFields(obj.GetType()))
            {
                if (!json.TryGetValue(f.Name, out object node)) continue;
                if (Read(node, f.FieldType, f.GetValue(obj), depth, out object value)) f.SetValue(obj, value);
            }
            SerializationRules.FillNulls(obj, depth);
        }

        /// <summary>Converts a parsed JSON value to the field type; false leaves the field as it is.</summary>
        static bool Read(object node, Type type, object current, int depth, out object value)
        {
            value = null;
            if (type == typeof(string))
            {
                if (node is string s) value = s;
                else if (node is JsonText.Number n) value = n.Text;
                else if (node is bool b) value = b ? "true" : "false";
                else if (node == null) value = "";
                else return false;
                return true;
            }
            if (type == typeof(bool))
            {
                if (node is bool b) value = b;
                else if (node is JsonText.Number n && double.TryParse(n.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) value = d != 0;
                else if (node is string s && bool.TryParse(s, out bool p)) value = p;
                else return false;
                return true;
            }
            if (type.IsEnum)
            {
                if (node is JsonText.Number n && long.TryParse(n.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long l))
                    value = Enum.ToObject(type, l);
                else if (node is string s && Enum.TryParse(type, s, true, out object e)) value = e;
                else return false;
                return true;
            }
            if (type.IsPrimitive) return ReadNumber(node, type, out value);
            if (typeof(Object).IsAssignableFrom(type)) return false;
            if (SerializationRules.IsCollection(type))
            {
                if (node == null)
                {
                    value = SerializationRules.ReplacementForNull(type, depth);
                    return true;
                }
                if (!(node is List<object> items)) return false;
                Type elementType = SerializationRules.ElementType(type);
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
                foreach (object item in items)
                {
                    list.Add(Read(item, elementType, null, depth + 1, out object v) ? v : DefaultOf(elementType, depth + 1));
                }
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(elementType, list.Count);
                    list.CopyTo(array, 0);
                    value = array;
                }
                else value = list;
                return true;
            }
            if (!(node is Dictionary<string, object> fields) || depth >= SerializationRules.MaxDepth) return false;
            object target = current ?? SerializationRules.CreateInstance(type);
            Populate(target, fields, depth + 1);
            value = target;
            return true;
        }

        static object DefaultOf(Type t, int depth)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            return SerializationRules.ReplacementForNull(t, depth);
        }

        static bool ReadNumber(object node, Type type, out object value)
        {
            value = null;
            string text;
            if (node is JsonText.Number n) text = n.Text;
            else if (node is string s) text = s;
            else if (node is bool b) text = b ? "1" : "0";
            else return false;
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return false;
            try
            {
                if (type == typeof(float)) value = (float)d;
                else if (type == typeof(double)) value = d;
                else if (type == typeof(long) && long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long l)) value = l;
                else if (type == typeof(ulong) && ulong.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out ulong u)) value = u;
                else if (type == typeof(char)) value = (char)(int)d;
                else value = Convert.ChangeType(Math.Truncate(d), type, CultureInfo.InvariantCulture);
                return true;
            }
            catch (OverflowException)
            {
                return false;
            }
        }
    }
}
