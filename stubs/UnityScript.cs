// Stand-in for the runtime libraries of Unity's script compilers (Boo.Lang and UnityScript.Lang,
// not served by a package registry): the boxing and string helpers and the script Array.
using System;
using System.Collections.Generic;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static int UnboxInt32(object value) => Convert.ToInt32(value);

        public static string op_Addition(string lhs, object rhs) => lhs + rhs;
    }
}

namespace UnityScript.Lang
{
    public class Array
    {
        private readonly List<object> items;

        public Array(params object[] items)
        {
            this.items = new List<object>(items);
        }

        public int length => items.Count;

        public object this[int index]
        {
            get => items[index];
            set => items[index] = value;
        }

        public void Remove(object value) => items.Remove(value);
    }
}
