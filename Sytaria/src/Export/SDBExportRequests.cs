/*
 * Keeps the list of export requests behind the IList interface, passing every list operation
 * straight to an inner ArrayList. On top of that it offers a list-level transaction:
 * StartTransaction records which requests are present and in what order, Commit drops that record,
 * and Rollback puts the list back as it was.
 */
using System;
using System.Collections;
using Sytaria.Utils;

namespace Sytaria.Export
{
	public class SDBExportRequests : IList
	{
		private bool m_transaction = false;
		private ArrayList m_requests = new ArrayList();
		private ArrayList m_copyRequests = new ArrayList();

		public SDBExportRequests()
		{
		}

        #region IList Members

        public bool IsReadOnly
        {
            get { return m_requests.IsReadOnly; }
        }

        public object this[int index]
		{
			get { return m_requests[index]; }
			set { m_requests[index] = value; }
		}

		public void RemoveAt(int index)
		{
			m_requests.RemoveAt(index);
		}

		public void Insert(int index, object value)
		{
			m_requests.Insert(index,value);
		}

		public void Remove(object value)
		{
			m_requests.Remove(value);
		}

		public bool Contains(object value)
		{
			return m_requests.Contains(value);
		}

		public void Clear()
		{
			m_requests.Clear();
		}

		public int IndexOf(object value)
		{
			return m_requests.IndexOf(value);
		}

		public int Add(object value)
		{
			return m_requests.Add(value);
		}
        #endregion

        public bool IsFixedSize
        {
            get { return m_requests.IsFixedSize; }
        }

        #region ICollection Members

        public bool IsSynchronized
        {
            get { return m_requests.IsSynchronized; }
        }

        public int Count
        {
            get { return m_requests.Count; }
        }

        public void CopyTo(Array array, int index)
        {
            m_requests.CopyTo(array, index);
        }

        public object SyncRoot
        {
            get { return m_requests.SyncRoot; }
        }
        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return m_requests.GetEnumerator();
        }
        #endregion

        public void StartTransaction()
		{
			// A nested start while a transaction is open keeps the first snapshot.
			if (! m_transaction)
			{
				// Only the references are copied, so Rollback restores which requests are in the
				// list and their order, not changes made inside a request.
				foreach(SDBExportRequest request in m_requests) m_copyRequests.Add(request);
				m_transaction = true;
			}
		}

		public void Commit()
		{
			if (m_transaction)
			{
				m_copyRequests.Clear();
				m_transaction = false;
			}
		}

		public void Rollback()
		{
			if (m_transaction)
			{
				// The list is rebuilt from the snapshot, dropping any request added during the
				// transaction and bringing back removed ones.
				m_requests.Clear();
				foreach(SDBExportRequest request in m_copyRequests) m_requests.Add(request);
				m_copyRequests.Clear();
				m_transaction = false;
			}
		}
	}
}
