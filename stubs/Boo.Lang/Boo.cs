// Stand-in for the Boo language runtime (Boo.Lang, Boo.Lang.Runtime) that the scripts converted
// from Boo call: generator base classes and the dynamic operators. Not the Boo runtime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Boo.Lang
{
    public abstract class GenericGenerator<T> : IEnumerable<T>
    {
        public abstract IEnumerator<T> GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // A state machine: MoveNext switches on _state; Yield sets the next state and the current value.
    public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
    {
        protected int _state;
        protected T _current;
        public T Current => _current;
        object IEnumerator.Current => _current;
        public abstract bool MoveNext();
        public void Reset() => _state = 0;
        public void Dispose() { }
        protected bool Yield(int state, T value) { _state = state; _current = value; return true; }
        protected bool YieldDefault(int state) { _state = state; _current = default; return true; }
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        static bool IsNumber(object o) => o is int || o is float || o is double || o is long || o is short || o is byte;
        static string Text(object o) => o is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : o?.ToString() ?? "";

        public static string op_Addition(string a, string b) => a + b;
        public static string op_Addition(string a, object b) => a + Text(b);
        public static string op_Addition(object a, string b) => Text(a) + b;
        public static object op_Addition(object a, object b)
        {
            if (a is string || b is string) return Text(a) + Text(b);
            if (IsNumber(a) && IsNumber(b))
            {
                if (a is int ia && b is int ib) return ia + ib;
                // Any numbers but two ints add as a float in this stub; the Boo runtime keeps long
                // and double sums in their own type.
                return Convert.ToSingle(a, CultureInfo.InvariantCulture) + Convert.ToSingle(b, CultureInfo.InvariantCulture);
            }
            throw new InvalidOperationException($"Cannot add {a?.GetType().Name} and {b?.GetType().Name}");
        }

        public static object Coerce(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
