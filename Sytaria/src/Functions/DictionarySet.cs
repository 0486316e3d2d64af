/*
 * Implements set algebra over the keys of a dictionary that the derived class supplies. The binary
 * operations never change this set: each clones it through Activator and then applies AddAll,
 * RetainAll, RemoveAll or a toggle loop to the copy. The operators cast the result back to
 * DictionarySet, which holds because Clone builds an instance of the same runtime type.
 */
using System;
using System.Collections;

namespace Sytaria.Functions
{
	/// <summary>
	/// Set whose members are the keys of an IDictionary that the derived class supplies.
	/// </summary>
	public abstract class DictionarySet : ISet
	{
		/// <summary>
		/// Only keys matter, so every entry shares this one value object.
		/// </summary>
		private static readonly object PlaceholderObject = new object();

		/// <summary>
		/// The derived class must assign this before any member is used; every member dereferences
		/// it.
		/// </summary>
		protected IDictionary InternalDictionary;

		public static DictionarySet operator |(DictionarySet s1, DictionarySet s2)
		{
			return (DictionarySet)s1.Union(s2);
		}

		public static DictionarySet operator &(DictionarySet s1, DictionarySet s2)
		{
			return (DictionarySet)s1.Intersect(s2);
		}

		public static DictionarySet operator -(DictionarySet s1, DictionarySet s2)
		{
			return (DictionarySet)s1.Minus(s2);
		}

		public static DictionarySet operator ^(DictionarySet s1, DictionarySet s2)
		{
			return (DictionarySet)s1.ExclusiveOr(s2);
		}

		/// <summary>
		/// A null argument is treated as the empty set.
		/// </summary>
		public ISet Union(ISet a)
		{
			ISet result = (ISet)Clone();
			if (a != null)
				result.AddAll(a);
			return result;
		}

		/// <summary>
		/// A null argument is treated as the empty set, so the result is empty.
		/// </summary>
		public ISet Intersect(ISet a)
		{
			ISet result = (ISet)Clone();
			if (a != null)
				result.RetainAll(a);
			else
				result.Clear();
			return result;
		}

		public ISet Minus(ISet a)
		{
			ISet result = (ISet)Clone();
			if (a != null)
				result.RemoveAll(a);
			return result;
		}

		/// <summary>
		/// Members of a that are present are removed and absent ones are added. For example, {1,2}
		/// ^ {2,3} removes 2 and adds 3, giving {1,3}.
		/// </summary>
		public ISet ExclusiveOr(ISet a)
		{
			ISet result = (ISet)Clone();
			if (a != null)
			{
				foreach (object o in a)
				{
					if (!result.Remove(o))
						result.Add(o);
				}
			}
			return result;
		}

		public bool Contains(object o)
		{
			return InternalDictionary.Contains(o);
		}

		public bool ContainsAll(ICollection c)
		{
			foreach (object o in c)
			{
				if (!Contains(o))
					return false;
			}
			return true;
		}

		public bool IsEmpty
		{
			get { return InternalDictionary.Count == 0; }
		}

		public bool Add(object o)
		{
			// The check turns a duplicate into a false return instead of the ArgumentException
			// that IDictionary.Add throws.
			if (InternalDictionary.Contains(o))
				return false;
			InternalDictionary.Add(o, PlaceholderObject);
			return true;
		}

		public bool AddAll(ICollection c)
		{
			bool changed = false;
			foreach (object o in c)
				changed |= Add(o);
			return changed;
		}

		public bool Remove(object o)
		{
			if (!InternalDictionary.Contains(o))
				return false;
			InternalDictionary.Remove(o);
			return true;
		}

		public bool RemoveAll(ICollection c)
		{
			bool changed = false;
			foreach (object o in c)
				changed |= Remove(o);
			return changed;
		}

		/// <summary>
		/// Keys to drop are collected first, because removing entries while enumerating Keys would
		/// invalidate the enumerator. ArrayList.Contains is a linear search, so the cost grows with
		/// the product of the two sizes.
		/// </summary>
		public bool RetainAll(ICollection c)
		{
			ArrayList keep = new ArrayList(c);
			ArrayList toRemove = new ArrayList();
			foreach (object o in InternalDictionary.Keys)
			{
				if (!keep.Contains(o))
					toRemove.Add(o);
			}
			return RemoveAll(toRemove);
		}

		public void Clear()
		{
			InternalDictionary.Clear();
		}

		/// <summary>
		/// A new set of the same class holding the same members.
		/// </summary>
		public object Clone()
		{
			// The derived type needs a public parameterless constructor, or CreateInstance throws
			// MissingMethodException.
			DictionarySet clone = (DictionarySet)Activator.CreateInstance(GetType());
			clone.AddAll(this);
			return clone;
		}

		public int Count
		{
			get { return InternalDictionary.Count; }
		}

		public bool IsSynchronized
		{
			get { return false; }
		}

		public object SyncRoot
		{
			get { return InternalDictionary.SyncRoot; }
		}

		public void CopyTo(Array array, int index)
		{
			InternalDictionary.Keys.CopyTo(array, index);
		}

		public IEnumerator GetEnumerator()
		{
			return InternalDictionary.Keys.GetEnumerator();
		}
	}
}
