using System;
using System.Collections;

namespace CPLLib
{
	/// <summary>
	/// Summary description for CPLFileWriterFactory.
	/// </summary>
	public class CPLFileWriterFactory:ICPLFileWriterFactory
	{
		/// <summary>
		/// Maps a script-chosen key to its writer. A later request with the same key replaces the
		/// entry without closing the earlier writer.
		/// </summary>
		private Hashtable	m_writers = new Hashtable();

		/// <summary>
		/// Constructor
		/// </summary>
		public CPLFileWriterFactory()
		{ }
		/// <summary>
		/// Creates a new file writer and caches it under the given key, replacing any previous one
		/// </summary>
		/// <param name="args"></param>
		/// <returns></returns>
		public ICPLOutput NewFileWriter(ArrayList args)
		{
			// args[0] is the lookup key and args[1] is the file path. Both must be strings, and
			// the list must hold at least two items.
			string key = (string)args[0];
			CPLFileWriter writer = new CPLFileWriter((string)args[1]);
			if (m_writers.ContainsKey(key))
				 m_writers[key] = writer;
			else
				 m_writers.Add(key, writer);

			return writer;
		}
		/// <summary>
		/// Returns the cached writer for a key
		/// </summary>
		/// <param name="file"></param>
		/// <returns></returns>
		public CPLFileWriter FileWriter(String file)
		{
			// Returns null when no writer has been registered for the key.
			return (CPLFileWriter)m_writers[file];
		}
	}
}
