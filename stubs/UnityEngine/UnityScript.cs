// Stand-in for the UnityScript and Boo runtime libraries that the game's scripts call
// (UnityScript.Lang.Array, Boo.Lang.Runtime.RuntimeServices).
using System;
using System.Collections;
using System.Linq;

namespace UnityScript.Lang
{
    /// UnityScript's growable untyped array.
    public class Array : ArrayList
    {
        public Array() { }
        /// An array of `length` empty slots.
        public Array(int length) { for (int i = 0; i < length; i++) Add(null); }
        public Array(params object[] items) : base(items) { }
        public int length { get { return Count; } }
        /// Setting past the end grows the array, as in UnityScript.
        public override object this[int index]
        {
            get { return base[index]; }
            set { while (Count <= index) Add(null); base[index] = value; }
        }
        /// UnityScript turns a built-in array into an Array of its elements.
        public static explicit operator Array(System.Array items) { return new Array(items.Cast<object>().ToArray()); }
        /// A typed .NET array of the elements.
        public System.Array ToBuiltin(Type type)
        {
            System.Array result = System.Array.CreateInstance(type, Count);
            for (int i = 0; i < Count; i++) result.SetValue(Boo.Lang.Runtime.RuntimeServices.Coerce(this[i], type), i);
            return result;
        }
    }

    public static class Extensions
    {
        public static int get_length(System.Array array) { return array.Length; }
    }

    public static class UnityBuiltins
    {
        public static int parseInt(object value) { return Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture); }
    }

    /// How the UnityScript compiler walks a collection in a for-in loop.
    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object collection) { return ((IEnumerable)collection).GetEnumerator(); }
        /// Writes a changed loop variable back to a value-type collection; reference elements need nothing.
        public static void Update(IEnumerator enumerator, object value) { }
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string a, string b) { return a + b; }
        public static string op_Addition(string a, object b) { return a + b; }
        /// Converts a value to the asked type, as Boo's dynamic casts do.
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            return Convert.ChangeType(value, toType, System.Globalization.CultureInfo.InvariantCulture);
        }
        public static bool EqualityOperator(object a, object b)
        {
            if (a is UnityEngine.Object || b is UnityEngine.Object) return (a as UnityEngine.Object) == (b as UnityEngine.Object);
            return Equals(a, b) || (a != null && b != null && IsNumber(a) && IsNumber(b) && Convert.ToDouble(a) == Convert.ToDouble(b));
        }
        static bool IsNumber(object o) { return o is int || o is float || o is double || o is long || o is short || o is byte; }
        public static bool UnboxBoolean(object value) { return Convert.ToBoolean(value); }
        public static int UnboxInt32(object value) { return Convert.ToInt32(value); }
    }
}
