// Stand-in for the runtime library of Unity's script compiler (UnityScript.Lang, not served by a
// package registry): the script Array.
using System.Collections.Generic;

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
