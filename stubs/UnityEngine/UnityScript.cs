// Stand-in for the UnityScript and Boo runtime libraries that the decompiled scripts call
// (UnityScript.Lang.Array, Boo.Lang.Runtime.RuntimeServices).
using System;
using System.Collections;

namespace UnityScript.Lang
{
    /// UnityScript's growable untyped array.
    public class Array : ArrayList
    {
        public int length { get { return Count; } }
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
            return Convert.ChangeType(value, toType);
        }
    }
}
