/*
 * Describes one test on a fixed-width data line: the text in 1-based columns from to to is
 * compared with code by one of six operators. Each operator is a shared singleton implementing
 * IComparer that returns 1 when its condition holds and 0 otherwise. SetOperatorType keeps the
 * m_operator reference in step with the stored operator type. The rule can snapshot and restore
 * its fields in a transaction, clone itself, be edited as four cells, and persist as a
 * recordtyperule XML element.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using Sytaria.Utils;
using Sytaria.Misc;

namespace Sytaria.Study
{
	/// <summary>
	/// SDBRecordTypeRule hold rules to determine the record type.
	/// The from, to indicates the position of the rule in the line.
	/// The rule itself is the code.
	///   for example the vhbr value is: 
	///     from 8 to 10 EQ "100"
	///     from 11 to 12 EQ "010"
	/// </summary>
	public class SDBRecordTypeRule : SDBCollection
	{
		private int m_from;
		private int m_to;
		private EOperatorType m_operatorType;
		/// <summary>
		/// Holds one of the six singletons, chosen by SetOperatorType from m_operatorType.
		/// </summary>
		private IComparer m_operator;
		private string m_code;

		private int m_copyFrom;
		private int m_copyTo;
		private EOperatorType m_copyOperatorType;
		private string m_copyCode;

		/// <summary>
		/// Public access to the shared operator instances; SetValue reads their operatorType back
		/// when cell 2 is edited.
		/// </summary>
		public static SDBRecordTypeOperator operatorEQ { get { return m_EQ; } }
		public static SDBRecordTypeOperator operatorNEQ { get { return m_NEQ; } }
		public static SDBRecordTypeOperator operatorLT { get { return m_LT; } }
		public static SDBRecordTypeOperator operatorGT { get { return m_GT; } }
		public static SDBRecordTypeOperator operatorLOE { get { return m_LOE; } }
		public static SDBRecordTypeOperator operatorGOE { get { return m_GOE; } }

		public int from
		{
			get { return m_from; }
			set { m_from = value; }
		}

		public int to
		{
			get { return m_to; }
			set { m_to = value; }
		}

		public EOperatorType operatorType
		{
			get { return m_operatorType; }
			set { SetOperatorType(value); }
		}

		public string code
		{
			get { return m_code; }
			set { m_code = value; }
		}


		public SDBRecordTypeRule()
		{
			SetOperatorType(EOperatorType.EQ);
		}

		/// <summary>
		/// A value outside the six cases updates m_operatorType but leaves m_operator at its
		/// previous operator.
		/// </summary>
		private void SetOperatorType(EOperatorType value)
		{
			m_operatorType = value;
			switch(m_operatorType)
			{
				case EOperatorType.EQ : m_operator = m_EQ; break;
				case EOperatorType.NEQ : m_operator = m_NEQ; break;
				case EOperatorType.LT : m_operator = m_LT; break;
				case EOperatorType.GT : m_operator = m_GT; break;
				case EOperatorType.LOE : m_operator = m_LOE; break;
				case EOperatorType.GOE : m_operator = m_GOE; break;
			}
		}

		// class to be used in the data grid
		// represents the state of the operator
		public class SDBRecordTypeOperator
		{
			protected EOperatorType m_operatorType;
			public EOperatorType operatorType 
			{ 
				get { return m_operatorType; }
			}
		}

		private class SDBRecordTypeOperatorEQ : SDBRecordTypeOperator, IComparer
		{
			public SDBRecordTypeOperatorEQ()
			{
				m_operatorType = EOperatorType.EQ;
			}

			/// <summary>
			/// Unlike the usual IComparer contract, 1 means the operands are equal and 0 that they
			/// differ. All six operators use this 1-or-0 scheme, which Check relies on.
			/// </summary>
			public int Compare(object x, object y)
			{
				string vx = (string)x;
				string vy = (string)y;
				if(vx.Equals(vy))
				{
					return 1;
				}
				else
				{
					return 0;
				}
			}

			public override string ToString()
			{
				return "=";
			}
		}

		private class SDBRecordTypeOperatorNEQ : SDBRecordTypeOperator, IComparer
		{
			public SDBRecordTypeOperatorNEQ()
			{
				m_operatorType = EOperatorType.NEQ;
			}

			public int Compare(object x, object y)
			{
				string vx = (string)x;
				string vy = (string)y;
				if(vx.Equals(vy))
				{
					return 0;
				}
				else
				{
					return 1;
				}
			}

			public override string ToString()
			{
				return "!=";
			}
		}

		private class SDBRecordTypeOperatorLT : SDBRecordTypeOperator, IComparer
		{
			public SDBRecordTypeOperatorLT()
			{
				m_operatorType = EOperatorType.LT;
			}

			/// <summary>
			/// String.CompareTo orders text with culture rules, not as numbers, so "9" is not less
			/// than "10" while "09" is; the result is 1 only when x sorts before y.
			/// </summary>
			public int Compare(object x, object y)
			{
				string vx = (string)x;
				string vy = (string)y;
				if(vx.CompareTo(vy)>=0)
				{
					return 0;
				}
				else
				{
					return 1;
				}
			}

			public override string ToString()
			{
				return "<";
			}
		}

		private class SDBRecordTypeOperatorGT : SDBRecordTypeOperator, IComparer
		{
			public SDBRecordTypeOperatorGT()
			{
				m_operatorType = EOperatorType.GT;
			}

			public int Compare(object x, object y)
			{
				string vx = (string)x;
				string vy = (string)y;
				if(vx.CompareTo(vy)<=0)
				{
					return 0;
				}
				else
				{
					return 1;
				}
			}

			public override string ToString()
			{
				return ">";
			}
		}

		private class SDBRecordTypeOperatorLOE : SDBRecordTypeOperator, IComparer
		{
			public SDBRecordTypeOperatorLOE()
			{
				m_operatorType = EOperatorType.LOE;
			}

			public int Compare(object x, object y)
			{
				string vx = (string)x;
				string vy = (string)y;
				if(vx.CompareTo(vy)>0)
				{
					return 0;
				}
				else
				{
					return 1;
				}
			}

			public override string ToString()
			{
				return "<=";
			}
		}

		private class SDBRecordTypeOperatorGOE : SDBRecordTypeOperator, IComparer
		{
			public SDBRecordTypeOperatorGOE()
			{
				m_operatorType = EOperatorType.GOE;
			}

			public int Compare (object x, object y)
			{
				string vx = (string)x;
				string vy = (string)y;
				if(vx.CompareTo(vy)<0)
				{
					return 0;
				}
				else
				{
					return 1;
				}
			}

			public override string ToString()
			{
				return ">=";
			}
		}
		
		/// <summary>
		/// Static initializers run before any instance is built, so the constructor's
		/// SetOperatorType call already finds these instances.
		/// </summary>
		private static SDBRecordTypeOperatorEQ m_EQ = new SDBRecordTypeOperatorEQ();
		private static SDBRecordTypeOperatorNEQ m_NEQ = new SDBRecordTypeOperatorNEQ();
		private static SDBRecordTypeOperatorLT m_LT = new SDBRecordTypeOperatorLT();
		private static SDBRecordTypeOperatorGT m_GT = new SDBRecordTypeOperatorGT();
		private static SDBRecordTypeOperatorLOE m_LOE = new SDBRecordTypeOperatorLOE();
		private static SDBRecordTypeOperatorGOE m_GOE = new SDBRecordTypeOperatorGOE();


		protected override int GetCount()
		{
			return base.GetCount ();
		}

		/// <summary>
		/// Cells are from, to, operator and code; cell 2 returns the operator singleton, whose
		/// ToString yields its symbol.
		/// </summary>
		protected override object GetValue(int index)
		{
			switch(index)
			{
				case 0: return m_from;
				case 1: return m_to;
				case 2: return m_operator;
				case 3: return m_code;
				default: return null;
			}
		}

		/// <summary>
		/// A value that cannot be converted or cast throws before the assignment and is swallowed,
		/// leaving that field unchanged. Cell 2 expects an operator object and copies only its
		/// operator type.
		/// </summary>
		protected override void SetValue(int index, object value)
		{
			try
			{
				switch(index)
				{
					case 0: m_from = Convert.ToInt32(value); break;
					case 1: m_to = Convert.ToInt32(value); break;
					case 2: SetOperatorType(((SDBRecordTypeOperator) value).operatorType); break;
					case 3: m_code = (string)value; break;
				}
			}
			catch(Exception)
			{}
		}

		public override void StartTransaction()
		{
			if(!this.inTransaction)
			{
				m_copyFrom = m_from;
				m_copyTo = m_to;
				m_copyOperatorType = m_operatorType;
				m_copyCode = m_code;
				this.inTransaction = true;
			}
		}

		/// <summary>
		/// Restoring through SetOperatorType brings m_operator back in line with the restored type.
		/// </summary>
		public override void Rollback()
		{
			if(this.inTransaction)
			{
				m_from = m_copyFrom;
				m_to = m_copyTo;
				SetOperatorType(m_copyOperatorType);
				m_code = m_copyCode;
				this.inTransaction = false;
			}
		}

		public override void Commit()
		{
			if(this.inTransaction)
			{
				this.inTransaction = false;
			}
		}

		public override string ToString()
		{
			return string.Format("({0}-{1} {2} \"{3}\")", m_from, m_to, m_operator.ToString(), m_code);
		}

		/// <summary>
		/// A shallow copy: the clone shares the operator singleton and also copies the snapshot
		/// fields.
		/// </summary>
		public SDBRecordTypeRule Clone()
		{
			return (SDBRecordTypeRule) this.MemberwiseClone();
		}

		public void InitFrom(SDBRecordTypeRule org)
		{
			from = org.from;
			to = org.to;
			operatorType = org.operatorType;
			code = org.code;
		}

		/// <summary>
		/// Requires 1 &lt;= from &lt;= to &lt;= line length: from 3 to 4 on "AB12CD" compares "12".
		/// A rule with from and to both 0 passes every line, and any other range, such as one past
		/// the end of a short line, fails.
		/// </summary>
		public bool Check(string line)
		{
			if(m_from > 0 && m_to >= m_from && m_to - 1 < line.Length)
			{
				return (m_operator.Compare(line.Substring(m_from-1, m_to - m_from + 1), m_code) == 1);
			}
			else if(m_from == m_to && m_to == 0)
			{
				return true;
			}
			return false;
		}

		#region XML Methods
		public void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("recordtyperule");
			xmlWriter.WriteAttributeString("from", m_from.ToString());
			xmlWriter.WriteAttributeString("to", m_to.ToString());
			// The operator type is written as its short numeric value; Load reads it back through
			// the property, so m_operator is set again.
			xmlWriter.WriteAttributeString("operatorType", ((short)m_operatorType).ToString());
			xmlWriter.WriteAttributeString("code", m_code);
			xmlWriter.WriteEndElement();
		}
    
		public void Load(XmlNode xmlRecordTypeRule)
		{
			m_from = SDBXmlReader.GetInt(xmlRecordTypeRule, "from");
			m_to = SDBXmlReader.GetInt(xmlRecordTypeRule, "to");
			operatorType = (EOperatorType)(short) SDBXmlReader.GetInt(xmlRecordTypeRule, "operatorType");
			m_code = SDBXmlReader.GetString(xmlRecordTypeRule, "code");
		}
		#endregion
	}
}
