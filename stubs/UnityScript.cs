// Stand-in for UnityScript's runtime (UnityScript.Lang), which the decompiled scripts call:
// its growing Array.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        private readonly List<object> items = new List<object>();

        public int length { get { return items.Count; } }

        public object this[int index] { get { return items[index]; } set { items[index] = value; } }

        public int push(object value)
        {
            items.Add(value);
            return items.Count;
        }

        public int Push(object value)
        {
            return push(value);
        }

        public void Clear()
        {
            items.Clear();
        }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }
    }
}
