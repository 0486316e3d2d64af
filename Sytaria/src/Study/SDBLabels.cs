/*
 * Keeps the ordered labels of one variable and their 1-based numbers: every add, insert,
 * duplicate, remove, swap and sort writes number as position plus one. Check validates the labels
 * that are not editions, and only if no duplicate is found does it rebuild the simple-label
 * lookups and the coefficients flag. valueHasFormat and GetIndices parse each label's value string
 * with SDBFormatValuesList and cache the answer for each value. Transactions keep the list
 * membership here and leave each label to snapshot its own fields.
 */
using System;
using System.Collections;
using System.Xml;
using Sytaria.Misc;
using Sytaria.Utils;

namespace Sytaria.Study
{
	public class SDBLabels : ICollection
	{
		private ArrayList			m_labels			= new ArrayList();
		/// <summary>
		/// Rebuilt together by BuildSimpleLabelsList. The table is keyed by int for SIMPLE and
		/// MULTIPLE, and by quote-stripped text for other types.
		/// </summary>
		private ArrayList			m_simpleLabels		= new ArrayList();
        private Hashtable m_simpleLabelsHT = new Hashtable();

		/// <summary>
		/// Filled by Check with the labels that are not editions, keyed the same way.
		/// </summary>
		private Hashtable			m_simpleEditableLabels	= new Hashtable();
		/// <summary>
		/// Together with m_valueHasFormat, this caches results for each value. Only Check clears
		/// these caches, so they can go stale after the labels change.
		/// </summary>
		private Hashtable			m_indices			= new Hashtable();
		/// <summary>
		/// Snapshot of the label list while a transaction is open; null otherwise.
		/// </summary>
		private ArrayList			m_labelsCopy;
		private bool				m_coefficients, m_coefficientsCopy;
		private Hashtable			m_valueHasFormat	= new Hashtable();
		private string				m_key; // Variable to which the labels are attached
		private EVariableType		m_type;	// type of the variables to which the labels are attached

        #region Class Operations

        private class StringComparer : IComparer
        {
            #region IComparer Membres

            public int Compare(object x, object y)
            {
                string values1 = ((SDBLabel) x).values;
                string values2 = ((SDBLabel) y).values;

                return values1.CompareTo(values2);
            }

            #endregion
        }

        private class SingleComparer : IComparer
        {
            #region IComparer Membres

            public int Compare(object x, object y)
            {
                SDBLabel	l1	= (SDBLabel) x;
                SDBLabel	l2	= (SDBLabel) y;

                // Every value string must be an integer, otherwise Convert.ToInt32 throws.
                return(Convert.ToInt32(l1.values).CompareTo(Convert.ToInt32(l2.values)));
            }

            #endregion
        }

        #endregion
		#region Properties

		public bool		coefficients
		{
			get { return(m_coefficients); }
		}
		
		public string		key
		{
			get { return(m_key); }
			set { m_key = value; }
		}

		public EVariableType		type
		{
			get { return(m_type); }
			set { m_type = value; }
		}

	    public ArrayList		labels
	    {
	    	get { return(m_labels); }
	    }
		public Hashtable		simpleEditableLabels
		{
			get { return(m_simpleEditableLabels); }
		}
		public ArrayList		simpleLabels
		{
			get { return(m_simpleLabels); }
		}
		#endregion
        #region Public Operations

        #region Lifetime

        public SDBLabels()
		{
			m_key			= "";
			m_type			= EVariableType.NONE;
		}

		public SDBLabels(string key)
		{
			m_key			= key;
			m_type			= EVariableType.NONE;
		}

		public void Add(XmlNode xmlLabel)
		{
			Add(new SDBLabel(xmlLabel));
		}

		public void AddKey(string key, string value)
		{
			SDBLabel	L	= new SDBLabel(key, value);
			m_labels.Add(L);
			L.number = m_labels.Count;
			L.labels = this;
        }

        public void Add(SDBLabel label, bool updateNumber)
        {
            m_labels.Add(label);
            if (updateNumber)
                label.number = m_labels.Count;
            label.labels = this;
        }

        /// <summary>
        /// The new label gets its 1-based position as its number, and this set becomes its owner.
        /// </summary>
        public void Add(SDBLabel label)
        {
            m_labels.Add(label);
            label.number = m_labels.Count;
            label.labels = this;
        }

        /// <summary>
        /// index is a 0-based position, and a label past the end is appended. All labels are
        /// renumbered 1 to n afterwards.
        /// </summary>
        public SDBLabel InsertLabel(int index, SDBLabel label)
		{
			if (index > m_labels.Count)
			{
				InsertLabel(m_labels.Count, label);
				return label;
			}
			m_labels.Insert(index, label);
			label.labels = this;
			index 				= 1;
            foreach (SDBLabel	L in m_labels)
				L.number		= index++;
			return(label);
		}

		public SDBLabel InsertLabel(int index)
		{
			SDBLabel	L	= new SDBLabel("", "");
			return(InsertLabel(index, L));
		}

		/// <summary>
		/// The copy is put at position index, in front of the original, and then everything is
		/// renumbered. The copy takes the original's number, and the original moves down by one.
		/// </summary>
		public SDBLabel DuplicateLabel(int index)
		{
			SDBLabel L	= ((SDBLabel) m_labels[index]).Clone();
			m_labels.Insert(index, L);
			L.number	= index;
			L.labels	= this;
			index		= 1;
            foreach (SDBLabel label in m_labels)
				label.number = index++;
			return(L);
		}

		/// <summary>
		/// Takes the 1-based number, not a position: RemoveLabel(1) removes the first label, and 0
		/// or less returns false.
		/// </summary>
		public bool RemoveLabel(int index)
		{
			if (index > 0)
			{
				m_labels.RemoveAt(index-1);
				index		= 1;
                foreach (SDBLabel label in m_labels)
					label.number = index++;
				return (true);
			}
			return (false);
		}

		/// <summary>
		/// i and j are 0-based positions. The two labels swap both their places and their numbers,
		/// and nothing happens if either value is not below Count.
		/// </summary>
		public void Swap(int i, int j)
		{
			if (i < m_labels.Count && j < m_labels.Count)
			{
				SDBLabel	l1, l2;
				l1			= (SDBLabel) m_labels[i];
				l2			= (SDBLabel) m_labels[j];
				m_labels[j]	= l1;
				m_labels[i]	= l2;
				l1.number	= j+1;
				l2.number	= i+1;
			}
		}

		#endregion

		public string GetValue(string key)
		{
			return("");
		}
		public string SetValue(string key, string value)
		{
			return("");
		}

		/// <summary>
		/// The copy gets new label objects, numbered in order. Its coefficients flag stays false
		/// until Check runs on it.
		/// </summary>
		public SDBLabels Clone(string key)
		{
			SDBLabels L	= new SDBLabels(key);
			L.type		= m_type;
            foreach (SDBLabel label in m_labels)
				L.Add(label.Clone());
			return(L);
		}

		#region Transaction

		/// <summary>
		/// Keeps the same label objects, not copies. Rollback then restores membership and order,
		/// and each label restores its own fields. Repeated calls before Commit or Rollback do
		/// nothing.
		/// </summary>
		public void StartTransaction()
		{
			if (m_labelsCopy == null)
			{
				m_coefficientsCopy	= m_coefficients;
				m_labelsCopy		= new ArrayList();
				for (int i=0; i<m_labels.Count; i++)
				{
					SDBLabel	L	= (SDBLabel) m_labels[i];
					L.StartTransaction();
					m_labelsCopy.Add(L);
				}
			}
		}

		public void Commit()
		{
			for (int i=0; i<m_labelsCopy.Count; i++)
				((SDBLabel) m_labelsCopy[i]).Commit();
			m_labelsCopy = null;
		}

		/// <summary>
		/// Labels added since StartTransaction are dropped and removed ones come back. Like Commit,
		/// it needs the snapshot that StartTransaction creates.
		/// </summary>
		public void Rollback()
		{
			m_labels.Clear();
			for (int i=0; i<m_labelsCopy.Count; i++)
			{
				SDBLabel	L	= (SDBLabel) m_labelsCopy[i];
				L.Rollback();
				m_labels.Add(L);
			}
			m_labelsCopy	= null;
			m_coefficients	= m_coefficientsCopy;
		}

		#endregion

		#region ICollection Membres

		public bool IsSynchronized
		{
			get	{ return false;	}
		}

		public int Count
		{
			get	{ return m_labels.Count;}
		}

		public void CopyTo(Array array, int index)
		{
			m_labels.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get	{	return m_labels.SyncRoot;	}
		}

		#endregion

		#region IEnumerable Membres

		public IEnumerator GetEnumerator()
		{
			return m_labels.GetEnumerator();
		}

		#endregion

		#region XML

		/// <summary>
		/// The type is written as its short integer value, which Load casts back.
		/// </summary>
		public bool ToXML(XmlWriter xmlWriter)
		{
			try
			{
				xmlWriter.WriteStartElement("label");
				xmlWriter.WriteAttributeString("key", m_key);
				xmlWriter.WriteAttributeString("type", ((short) m_type).ToString());

                for (int i = 0; i < m_labels.Count; i++)
                    ((SDBLabel)m_labels[i]).ToXML(xmlWriter);
				xmlWriter.WriteEndElement();
				return(true);
			}
			catch (Exception e)
			{
                Logger.Error(e.ToString());
				return(false);
			}
		}

		/// <summary>
		/// Adds to the labels already present, and every child node is read as a labelitem.
		/// </summary>
		public bool Load(XmlNode xmlLabelSet)
		{
			try
			{
				m_key 		= SDBXmlReader.GetString(xmlLabelSet, "key");
				m_type 		= (EVariableType) SDBXmlReader.GetInt(xmlLabelSet, "type");
                foreach (XmlNode xmlLabel in xmlLabelSet.ChildNodes)
					Add(xmlLabel);
				return(true);
			}
			catch (Exception e)
			{
                Logger.Error(e.ToString());
				return(false);
			}
		}

		#endregion

		#region Check
		public static bool AreTypesCompatible(EVariableType t1, EVariableType t2)
		{
	    	return((t1 == t2) || (t1 == EVariableType.SIMPLE && t2 == EVariableType.MULTIPLE)
	    		|| (t1 == EVariableType.MULTIPLE && t2 == EVariableType.SIMPLE));
	    }

		private bool GetCoefficients()
		{
			foreach (object o in m_labels)
				if (!double.IsNaN(((SDBLabel) o).coefficient))
					return(true);
			return(false);
		}

		public int GetEditable()
		{
			int	n	= 0;
			foreach (object o in m_labels)
				if (!((SDBLabel) o).edition)		n++;
			return(n);
		}

		/// <summary>
		/// For SIMPLE and MULTIPLE only labels with integer values enter, so a range such as "1-3"
		/// is left out. For other types quotes are trimmed, so a quoted and an unquoted "a"
		/// collide. On a duplicate the first label is kept and an error is shown. Edition labels
		/// are included here.
		/// </summary>
		public ArrayList BuildSimpleLabelsList()
		{
			m_simpleLabels.Clear();
            m_simpleLabelsHT.Clear();
			int i;

			foreach (SDBLabel label in m_labels)
			{
				if (m_type == EVariableType.SIMPLE || m_type == EVariableType.MULTIPLE)
				{
					if (int.TryParse(label.values, out i))
					{
                        if (m_simpleLabelsHT.ContainsKey(i))
						{
							SDBMessages.DisplayError("SDBLabels.Error.DuplicateValue.Title", "SDBLabels.Error.DuplicateValue.Message", new string[] {m_key, label.label, i.ToString()});
							continue;
                        }

						m_simpleLabels.Add(label);
                        m_simpleLabelsHT.Add(i, label);
					}
				}
				else
				{
                    if (m_simpleLabelsHT.ContainsKey(StripQuotes(label.values)))
					{
						SDBMessages.DisplayError("SDBLabels.Error.DuplicateValue.Title", "SDBLabels.Error.DuplicateValue.Message", new string[] {m_key, label.label, label.values});
						continue;
                    }

					m_simpleLabels.Add(label);
                    m_simpleLabelsHT.Add(StripQuotes(label.values), label);
                }
			}

			return m_simpleLabels;
		}
        
		/// <summary>
		/// Adds {key, label text, value} to errors for each duplicate and returns true if any was
		/// found. Integer-typed labels whose values are not plain integers are not keyed.
		/// </summary>
		public bool Check(System.Collections.Generic.IList<string[]> errors)
		{
			bool	error			= false;	// true if in errors a not allowed double label value problem is detected

			m_indices.Clear();
			m_valueHasFormat.Clear();
			m_simpleEditableLabels.Clear();

            foreach (SDBLabel label in m_labels)
			{
				if (label.edition)
					continue;
				// A label whose raw value string is already a key is skipped without a report.
				if (m_simpleEditableLabels.ContainsKey(label.values))
					continue;

				if (m_type == EVariableType.SIMPLE || m_type == EVariableType.MULTIPLE)
				{
					int	i;
					if (int.TryParse(label.values, out i))
					{
						if (m_simpleEditableLabels.ContainsKey(i))
						{
							errors.Add(new string[] {m_key, label.label, i.ToString()});
							error = true;
						}
						else
							m_simpleEditableLabels.Add(i, label);
					}
				}
				else
				{
					if (m_simpleEditableLabels.ContainsKey(StripQuotes(label.values)))
					{
						errors.Add(new string[] {m_key, label.label, label.values});
						error = true;
					}
					else
						m_simpleEditableLabels.Add(StripQuotes(label.values), label);

				}
			}
			if (!error)
			{
				BuildSimpleLabelsList();
				m_coefficients	= GetCoefficients();
			}
			return(error);
		}
        
		/// <summary>
		/// Tests the value against every label, edition labels included, parsing each value string.
		/// The first answer found is cached for that value.
		/// </summary>
		public bool valueHasFormat(object value)
		{
			if(value == null)
				return(false);
			if (m_valueHasFormat.ContainsKey(value))
				return((bool) m_valueHasFormat[value]);
                foreach (SDBLabel Label in m_labels)
			{ 
				SDBFormatValuesList fvl = new SDBFormatValuesList(m_type, Label.values);
                foreach(object range in fvl.values)
				{
					if (((SDBValueRange) range).isIn(value))
					{
						m_valueHasFormat.Add(value, true);
						return(true);
					}
				}
			}
			m_valueHasFormat.Add(value, false);
			return(false);
		}

		/// <summary>
		/// Find the indices of the labels that match the value.  
		/// </summary>
		/// <returns>List of 0-based index, null if the value is null</returns>
		public ArrayList GetIndices(object value)
		{
			if (value == null) 
				return (null);

			ArrayList	indices	= (ArrayList) m_indices[value];
			if (indices != null)	return(indices);
			int	j	= 0;
			indices = new ArrayList();
			// The list is cached before it is filled, and later calls return this same instance,
			// so every caller shares it.
			m_indices.Add(value, indices);
            foreach (SDBLabel Label in m_labels)
			{
                if (!Label.edition)
				{
					SDBFormatValuesList fvl = new SDBFormatValuesList(m_type, Label.values);
					foreach (object range in fvl.values)
					{
						if (((SDBValueRange) range).isIn(value))
						{
							// number-1-j is the position among the labels that are not editions,
							// assuming the numbering is sequential. If label 2 is an edition, a
							// match on label 3 gives 3-1-1 = 1. Each matching range adds one
							// entry, so a label can appear twice.
							indices.Add(Label.number-1-j);
						}
					}
				}
				else
					j++;
			}
			return(indices);
		}

		#endregion

		/// <summary>
		/// The key must be an int for SIMPLE and MULTIPLE and quote-stripped text otherwise; the
		/// table is only filled by Check.
		/// </summary>
		public SDBLabel	GetSimpleEditableLabel(object value)
		{
			return((SDBLabel) m_simpleEditableLabels[value]);
		}

		public SDBLabel	GetSimpleLabel(object value)
		{
			return((SDBLabel) m_simpleLabelsHT[value]);
		}

		public SDBLabel	GetLabelAtIndex(int number)
		{
			return((SDBLabel) m_labels[number - 1]);
		}

		/// <summary>
		/// Sets that are not text compare their value strings as integers, so every one must parse.
		/// Numbers are then reassigned in the new order.
		/// </summary>
		public void Sort()
		{
			if (m_type == EVariableType.TEXT)
				m_labels.Sort(new StringComparer());
			else
				m_labels.Sort(new SingleComparer());
			int	i		= 1;
            foreach (SDBLabel L in m_labels)
				L.number = i++;
		}

		/// <summary>
		/// Removes all leading and trailing double quotes, not just one pair.
		/// </summary>
		private string StripQuotes(string values)
		{
			return(values.Trim('"'));
		}

        #endregion
    }
}
