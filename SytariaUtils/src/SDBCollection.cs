/*
 * A base for list-like collections that exposes the non-generic IList but leaves storage to
 * subclasses. The indexer, IndexOf and Count route through the overridable GetValue/SetValue,
 * GetIndexOf and GetCount hooks. Every virtual member here does nothing or returns a default
 * (null, 0, false, read-only true), so a subclass must override the hooks before the collection
 * holds anything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace Sytaria.Utils
{
    public class SDBCollection : System.Collections.IList
    {
        /// <summary>
        /// Only stored and read through inTransaction; StartTransaction, Commit and Rollback leave
        /// it unchanged in this class.
        /// </summary>
        private bool m_transaction = false;
        public SDBCollection(): base()
        {
        }

        public bool inTransaction
        {
            set
            {
                m_transaction = value;
            }
            get
            {
                return m_transaction;
            }
        }

        public virtual void StartTransaction()
        {
        }

        public virtual void Commit()
        {
        }

        public virtual void Rollback()
        {
        }

        public virtual object GetValues()
        {
            return null;
        }
        public virtual void SetValues(object o)
        {
        }
        protected virtual object GetValue(int index)
        {
            return null;
        }
        protected virtual void SetValue(int index, object value)
        {
        }
        protected virtual int GetCount()
        {
            return 0;
        }
        /// <summary>
        /// Reports read-only by default; assigning throws NotImplementedException unless a subclass
        /// overrides the property.
        /// </summary>
        public virtual bool IsReadOnly
        {
            set
            {
                throw new NotImplementedException();
            }
            get
            {
                return true;
            }
        }

        /// <summary>
        /// No bounds check happens here; the valid index range and what happens outside it are
        /// decided by the GetValue/SetValue overrides.
        /// </summary>
        public object this[int index]
        {
            get
            {
                return GetValue(index);
            }
            set
            {
                SetValue(index, value);
            }
        }

        public virtual void RemoveAt(int index)
        {
        }

        public virtual void Insert(int index, object value)
        {
        }

        public virtual void Remove(object value)
        {
        }

        public virtual bool Contains(object value)
        {
            return false;
        }

        public virtual void Clear()
        {
        }

        /// <summary>
        /// Non-virtual, so IList.IndexOf always goes through GetIndexOf. The base returns 0 for any
        /// value, which reads as the first position rather than as the -1 not-found result.
        /// </summary>
        public int IndexOf(object value)
        {
            return GetIndexOf(value);
        }

        public virtual int GetIndexOf(object value)
        {
            return 0;
        }

        public virtual int Add(Object value)
        {
            return 0;
        }

        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        public int Count
        {
            get
            {
                return GetCount();
            }
        }

        public virtual void CopyTo(Array array, int index)
        {
        }

        /// <summary>
        /// Together with IsSynchronized returning false, this leaves no object for callers to lock
        /// on for synchronised access.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// A subclass must override this for foreach to work, because the base supplies no
        /// enumerator.
        /// </summary>
        public virtual IEnumerator GetEnumerator()
        {
            return null;
        }
    }
}
