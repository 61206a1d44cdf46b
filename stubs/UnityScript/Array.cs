// Stand-in for UnityScript's Array (UnityScript.Lang.Array): a growing list of objects.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	/// <summary>
	/// A growing list of objects read and written by zero-based index.
	/// </summary>
	public class Array
	{
		List<object> items;

		public Array(params object[] items)
		{
			this.items = new List<object>(items);
		}

		public object this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public int length
		{
			get { return items.Count; }
		}

		public void push(object value)
		{
			items.Add(value);
		}

		public void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}

		public void Clear()
		{
			items.Clear();
		}
	}
}
