/*
 * Keeps an ordered list of rescut model requests behind IList by passing each member straight to
 * an inner List. It adds a factory for new requests and a transaction over which requests the list
 * holds. StartTransaction copies the current request references, Commit drops the copy, and
 * Rollback puts the copied references back in their old order.
 */
using System.Collections;
using System.Collections.Generic;

using Sytaria.Study;

namespace Sytaria.Rescut
	{
	public abstract class SDBRescutModelRequests : IList<SDBRescutModelRequest>
		{
		#region Fields
		
		private List<SDBRescutModelRequest>		m_requests = new List<SDBRescutModelRequest>();
		/// <summary>
		/// Holds request references, not clones, so Rollback restores which requests are listed but
		/// not changes made inside them; each request has its own transaction for that.
		/// </summary>
		private List<SDBRescutModelRequest>		m_copyRequests = new List<SDBRescutModelRequest>();
		private bool							m_transaction = false;

		#endregion

		#region IList Members

		public int IndexOf(SDBRescutModelRequest item) {
			return m_requests.IndexOf (item);
			}

		public void Insert(int index, SDBRescutModelRequest item) {
			m_requests.Insert (index, item);
			}

		public void RemoveAt(int index) {
			m_requests.RemoveAt (index);
			}

		public SDBRescutModelRequest this[int index] {
			get {
				return m_requests [index];
				}
			set {
				m_requests [index] = value;
				}
			}
		/// <summary>
		/// Subclasses decide which concrete request type a new entry is.
		/// </summary>
		public abstract SDBRescutModelRequest NewRequest(SDBStudy study) ;

		#endregion

		#region ICollection Members

		public void Add(SDBRescutModelRequest item) {
			m_requests.Add (item);
			}

		public void Clear() {
			m_requests.Clear ();
			}

		public bool Contains(SDBRescutModelRequest item) {
			return m_requests.Contains (item);
			}

		public void CopyTo(SDBRescutModelRequest[] array, int arrayIndex) {
			m_requests.CopyTo (array, arrayIndex);
			}

		public bool Remove(SDBRescutModelRequest item) {
			return m_requests.Remove (item);
			}

		public int Count {
			get {
				return m_requests.Count;
				}
			}

		public bool IsReadOnly {
			get {
				return false;
				}
			}

		#endregion

		#region IEnumerable<SDBRescutModelRequest> Members

		IEnumerator<SDBRescutModelRequest>	IEnumerable<SDBRescutModelRequest>.GetEnumerator() {
			return m_requests.GetEnumerator ();
			}

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// The non-generic enumerator is the same List enumerator.
		/// </summary>
		public IEnumerator GetEnumerator() {
			return ((IEnumerable<SDBRescutModelRequest>)this).GetEnumerator ();
			}

		#endregion
		#region Clonage
		
		/// <summary>
		/// A nested call while a transaction is open is ignored, so the first snapshot is kept.
		/// </summary>
		public void StartTransaction () {
			if (!m_transaction) {
				foreach (SDBRescutModelRequest request in m_requests)
					m_copyRequests.Add (request);
				m_transaction = true;
				}
			}

		public void Commit () {
			if (m_transaction) {
				m_copyRequests.Clear ();
				m_transaction = false;
				}
			}

		public void Rollback () {
			if (m_transaction) {
				m_requests.Clear ();
				foreach (SDBRescutModelRequest request in m_copyRequests)
					m_requests.Add (request);
				m_copyRequests.Clear ();
				m_transaction = false;
				}
			}

		#endregion
		}
	}
