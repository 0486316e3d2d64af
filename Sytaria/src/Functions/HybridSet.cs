/*
 * A DictionarySet backed by a HybridDictionary, optionally filled from a starting collection.
 */
using System.Collections;
using System.Collections.Specialized;

namespace Sytaria.Functions
{
	public class HybridSet : DictionarySet
    {

		public HybridSet()
		{
			InternalDictionary = new HybridDictionary();
		}

		public HybridSet(ICollection initialValues) : this()
		{
			AddAll(initialValues);
		}
	}
}
