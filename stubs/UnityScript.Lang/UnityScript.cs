// Stand-in for the UnityScript language runtime (UnityScript.Lang) that the converted scripts call:
// the dynamic Array, parseInt/parseFloat and the enumerator helpers. Not that runtime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityScript.Lang
{
    /// <summary>
    /// Update ignores the value in this stub, unlike UnityScript, which writes it back into the
    /// element the enumerator is on.
    /// </summary>
    public class Array : IEnumerable
    {
        readonly List<object> items;
        public Array() { items = new List<object>(); }
        Array(IEnumerable<object> values) { items = values.ToList(); }

        public int length => items.Count;
        public object this[int i] { get => items[i]; set => items[i] = value; }
        public int push(object value) { items.Add(value); return items.Count; }
        public void Add(object value) => items.Add(value);
        public object pop() { object last = items[items.Count - 1]; items.RemoveAt(items.Count - 1); return last; }
        public void Clear() => items.Clear();
        public Array slice(int start, int end) => new Array(items.Skip(start).Take(end - start));
        public IEnumerator GetEnumerator() => items.GetEnumerator();
        public static implicit operator Array(int[] values) => new Array(values.Cast<object>());
    }

    public static class UnityBuiltins
    {
        // The longest leading integer; 0 where there is none.
        public static int parseInt(string s)
        {
            s = (s ?? "").Trim();
            int n = 0;
            while (n < s.Length && (char.IsDigit(s[n]) || (n == 0 && (s[n] == '-' || s[n] == '+')))) n++;
            return int.TryParse(s.Substring(0, n), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : 0;
        }
        public static int parseInt(float f) => (int)f;

        public static float parseFloat(string s) =>
            float.TryParse((s ?? "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : float.NaN;
    }
}

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object o) => ((IEnumerable)o).GetEnumerator();
        public static void Update(IEnumerator e, object value) { }
    }
}
