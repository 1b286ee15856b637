/*
 * Round-trips every writer/reader pair of GeneratedNetworkCode through a NetworkWriter and
 * NetworkReader. Reflection finds each public static method named _Write…_None and pairs it with
 * the _Read method of the same suffix that returns the written type. Each pair writes a value
 * built by Fill, reads it back from the bytes, and compares the two with Diff. Fill and Diff walk
 * the same public instance fields recursively. Mismatches are collected rather than thrown, so one
 * run reports every failing pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Unity;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class NetworkCodeTests
{
    // Every message body goes over the wire through a _WriteX_None / _ReadX_None pair of the
    // generated code: what one writes, the other must read back field by field.
    [Fact]
    public void EveryGeneratedWriterIsReadBackByItsReader()
    {
        MethodInfo[] methods = typeof(GeneratedNetworkCode).GetMethods(BindingFlags.Public | BindingFlags.Static);
        var failures = new List<string>();
        int pairs = 0;
        foreach (MethodInfo write in methods.Where(m => m.Name.StartsWith("_Write") && m.Name.EndsWith("_None")))
        {
            // Substring(6) drops "_Write", so "_WriteFoo_None" pairs with "_ReadFoo_None".
            MethodInfo read = methods.FirstOrDefault(m => m.Name == "_Read" + write.Name.Substring(6));
            // Parameter 0 is the NetworkWriter and parameter 1 the value; a pair whose reader
            // returns another type is skipped and not counted.
            Type type = write.GetParameters()[1].ParameterType;
            if (read == null || read.ReturnType != type) continue;
            pairs++;
            // The seed restarts for each pair, so every message's first field gets 1, its second
            // 2, and so on.
            int seed = 1;
            object value = Fill(type, ref seed);
            var writer = new NetworkWriter();
            write.Invoke(null, new[] { writer, value });
            var reader = new NetworkReader(writer.ToArray());
            object back = read.Invoke(null, new object[] { reader });
            string diff = Diff(type.Name, value, back);
            if (diff != null) failures.Add(write.Name + ": " + diff);
        }
        // Without this check, a name filter that matched nothing would pass with no failures.
        Assert.True(pairs > 0);
        Assert.Empty(failures);
    }

    // Values small enough for every cast the generated code makes (a packed int read back as a
    // byte keeps 0..255), and different from field to field, so a swap shows.
    static object Fill(Type t, ref int seed)
    {
        // n runs from 1 to 100 and then wraps, so no value is zero: seed 100 gives 100, and seed
        // 101 gives 1.
        int n = seed++ % 100 + 1;
        if (t == typeof(int)) return n;
        if (t == typeof(uint)) return (uint)n;
        if (t == typeof(long)) return (long)n * 1000;
        if (t == typeof(ulong)) return (ulong)n;
        if (t == typeof(short)) return (short)n;
        if (t == typeof(ushort)) return (ushort)n;
        if (t == typeof(byte)) return (byte)n;
        if (t == typeof(sbyte)) return (sbyte)n;
        if (t == typeof(bool)) return n % 2 == 0;
        if (t == typeof(float)) return n + 0.5f;
        if (t == typeof(double)) return n + 0.25;
        if (t == typeof(string)) return "s" + n;
        if (t == typeof(Vector2)) return new Vector2(n, n + 1);
        if (t == typeof(Vector3)) return new Vector3(n, n + 1, n + 2);
        if (t == typeof(Quaternion)) return new Quaternion(0, 0.6f, 0, 0.8f);
        if (t == typeof(Color32)) return new Color32((byte)n, 2, 3, 4);
        // The enum member is picked by index: n = 5 in a three-member enum gives index 2.
        if (t.IsEnum) return Enum.GetValues(t).GetValue(n % Enum.GetValues(t).Length);
        if (t.IsArray)
        {
            // Arrays and lists get two elements drawn from the shared seed, so the two elements
            // differ.
            Array a = Array.CreateInstance(t.GetElementType(), 2);
            for (int i = 0; i < 2; i++) a.SetValue(Fill(t.GetElementType(), ref seed), i);
            return a;
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            var list = (System.Collections.IList)Activator.CreateInstance(t);
            for (int i = 0; i < 2; i++) list.Add(Fill(t.GetGenericArguments()[0], ref seed));
            return list;
        }
        // Other types are built by their parameterless constructor; the ref seed gives each nested
        // field the next value.
        object o = Activator.CreateInstance(t);
        foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
            f.SetValue(o, Fill(f.FieldType, ref seed));
        return o;
    }

    static string Diff(string path, object a, object b)
    {
        if (a == null || b == null) return a == b ? null : path + " null";
        Type t = a.GetType();
        // Collections compare element by element and stop at the first difference, whose path
        // reads like "Msg.items[1]".
        if (a is System.Collections.IList la)
        {
            var lb = (System.Collections.IList)b;
            if (la.Count != lb.Count) return path + " count " + la.Count + " -> " + lb.Count;
            for (int i = 0; i < la.Count; i++)
            {
                string d = Diff(path + "[" + i + "]", la[i], lb[i]);
                if (d != null) return d;
            }
            return null;
        }
        // These types must come back exactly equal, floats and vectors included.
        if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.Namespace == "UnityEngine")
            return a.Equals(b) ? null : path + " " + a + " -> " + b;
        // Other types recurse into their public fields; the dotted path names the field that
        // differs.
        foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            string d = Diff(path + "." + f.Name, f.GetValue(a), f.GetValue(b));
            if (d != null) return d;
        }
        return null;
    }
}
