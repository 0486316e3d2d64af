using System.Collections;
using System.Collections.Generic;

namespace Sytaria.Rectification
{
	/// <summary>
	/// The study's ordered list of rectification requests, with a single-level undo that copies
	/// only the list itself (like the export and Rescut request lists).
	/// </summary>
	public class SDBRectificationRequests : IEnumerable
	{
		private List<SDBRectificationRequest> m_requests = new List<SDBRectificationRequest>();
		private List<SDBRectificationRequest> m_copyRequests = new List<SDBRectificationRequest>();
		private bool m_transaction = false;

		public void Add(SDBRectificationRequest request)
		{
			m_requests.Add(request);
		}

		public void Insert(int index, SDBRectificationRequest request)
		{
			m_requests.Insert(index, request);
		}

		public bool Remove(SDBRectificationRequest request)
		{
			return m_requests.Remove(request);
		}

		public IEnumerator GetEnumerator()
		{
			return m_requests.GetEnumerator();
		}

		/// <summary>
		/// The snapshot holds the same request objects, so Rollback restores membership and order,
		/// not edits made inside a request. Nested starts keep the first snapshot.
		/// </summary>
		public void StartTransaction()
		{
			if (!m_transaction)
			{
				m_copyRequests.AddRange(m_requests);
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
				m_requests.Clear();
				m_requests.AddRange(m_copyRequests);
				m_copyRequests.Clear();
				m_transaction = false;
			}
		}
	}
}
