/*
 * A DictionarySet that stores its elements as keys of a Hashtable.
 */
using System.Collections;

namespace Sytaria.Functions
{
	public class HashedSet : DictionarySet
    {

		public HashedSet()
		{
			InternalDictionary = new Hashtable();
		}

		public HashedSet(ICollection initialValues) : this()
		{
			AddAll(initialValues);
		}
	}
}
