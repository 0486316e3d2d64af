/*
 * Holds recoding intervals in two forms: as editable begin/end rows and as parsed range lists used
 * for membership tests. SDBRecodValues is a row with begin, end and a variable type, exposed by
 * index for list editing, and SDBRecodValuesDisplayTemplate supplies a shared editor set for such
 * rows. SDBRecodValuesList turns a text spec such as 1-3;5 into range objects. ParseValues splits
 * the text into bounds, ParseValue builds each range, and Normalize sorts and merges them. isIn
 * and ToString then work on the merged list.
 */
using Sytaria.Study;
using Sytaria.Utils;
using System;
using System.Collections;

namespace Sytaria.Functions
{
	public class SDBRecodValues : SDBCollection
	{
		private string m_begin;
		private string m_end;
		/// <summary>
		/// Set only by the three-argument constructor or by SetValues; the other constructors leave
		/// the enum default.
		/// </summary>
		private EVariableType m_type;
		
		#region Getters & Setters
		public string Begin {set{m_begin = value;} get{return m_begin;}}
		public string End {set{m_end = value;} get{return m_end;}}
		public EVariableType Type { get{return m_type;} }
		#endregion

		#region Constructor
		public SDBRecodValues()
		{
			m_begin = "";
			m_end = "";
		}
		public SDBRecodValues(object begin,object end)
		{
			m_begin = (string) begin;
			m_end = (string) end;
		}
		public SDBRecodValues(object begin,object end, EVariableType type)
		{
			m_begin = (string) begin;
			m_end = (string) end;
			m_type = type;
		}
		#endregion

		#region SDBCollection
		protected override object GetValue(int index)
		{
			switch(index)
			{
				case 0: return m_begin;
				case 1: return m_end;
			}
			return "";
		}
		public override object GetValues()
		{
			return new ArrayList() { m_begin, m_end };
		}
		public override void SetValues(object o)
		{
			SDBRecodValues line = (SDBRecodValues) o;
			m_begin = line.Begin;
			m_end = line.End;
			m_type = line.Type;
		}
		/// <summary>
		/// Only begin and end can be set by index, and type is left unchanged; ResetItem likewise
		/// clears only the two bounds.
		/// </summary>
		protected override void SetValue(int index, object value)
		{
			switch(index)
			{
				case 0 : m_begin = value.ToString(); break;
				case 1 : m_end = value.ToString(); break;
			}
		}
		#endregion

		public void ResetItem()
		{
			m_begin = "";
			m_end = "";
		}
	}

	public class SDBRecodValuesDisplayTemplate : SDBListView.SDBListViewItemTemplate
	{
		/// <summary>
		/// A single shared instance returned by Get, so every caller gets the same editor list.
		/// </summary>
		private static SDBRecodValuesDisplayTemplate m_template = new SDBRecodValuesDisplayTemplate();
		#region Constructor
		public SDBRecodValuesDisplayTemplate()
		{
			// Two editors, matching the two values that GetValue exposes.
			m_editors.Add(new SDBListViewTextBoxRecodValues());
			m_editors.Add(new SDBListViewTextBoxRecodValues());
		}
		
		public static SDBRecodValuesDisplayTemplate Get() 
		{
			return m_template;
		}
		#endregion

	}


	public class SDBRecodValuesList 
	{
		protected EVariableType m_type;
		protected ArrayList m_values = new ArrayList();
		public ArrayList values { get { return m_values; } }

		#region Constructor
		public SDBRecodValuesList(EVariableType type, string values)
		{
			m_type = type;
			m_values = ParseValues( values );
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Outside quotes, ';' ends a range and '-' splits its bounds; inside quotes both are kept
		/// as text, and backslashes are never copied into a word. For example, 1-3;5 gives items
		/// [1,3] at the ';', built into 1-3, and then [5] at the end, built into 5-5.
		/// </summary>
		protected ArrayList ParseValues(string values)
		{
			ArrayList RV = new ArrayList();
			int sL = values.Length;
			int i=0;
			char prevC = '\x00';
			ArrayList items = new ArrayList();
			string word = "";
			bool InString = false;

			while( i < sL )
			{
				char c = values[i];
				switch( c )
				{
					case '"':			
					{
						if( InString && ((prevC=='\\')==false))
						{
							// Close String
							if( word.Length > 0 )
							{
								items.Add( word );
								word = "";
							}
							InString = false;
						}
						else			
						{
							// Open String
							InString = true;
						}
						prevC = c;
					}
					break;
					case '\\':
					{
						if(prevC=='\\')
							prevC = '\x00';
					}
					break;
					case ';' :	
						if( !InString )
						{
							items.Add( word );
							word = "";
							ParseValue( RV, items );
						}
						else word += c;
						prevC = c;
						break;
					// Outside quotes a '-' is never kept in a word, so it only separates bounds.
					case '-' :	
						if( !InString )	
						{
							if( word.Length > 0 )
								items.Add( word );
							word = "";
						}
						else word += c;
						prevC = c;
						break;
					default :	
						word += c;
						prevC = c;
						break;
				}
				i++;
			}

			if( word.Length > 0 )
				items.Add( word );

			// Flushes the last range, since the text need not end with ';'.
			ParseValue( RV, items );

			return Normalize( RV );
		}

		/// <summary>
		/// Sorting puts the ranges in min order, so each range only has to be merged with those
		/// after it. TEXT uses the string comparer and every other type uses the int comparer.
		/// </summary>
		protected ArrayList Normalize(ArrayList RL)
		{
			// Sort Ranges
			if(m_type == EVariableType.TEXT)
				RL.Sort( new SDBValueRangeStringComparer() );
			else
				RL.Sort( new SDBRecodRangeIntComparer() );

			// Concat Ranges
			ArrayList tRL = new ArrayList();
			int sL = RL.Count;
			int i=0;
			while( i < sL )
			{
				SDBValueRange sRange = (SDBValueRange)RL[i];
				tRL.Add(sRange);
				// j starts at i, so the first Merge is with the range itself, which a valid int
				// range always accepts, moving j past i. For example, with sorted 1-3, 2-6, 8-9,
				// the range 1-3 absorbs 2-6 and becomes 1-6. Then 8-9 fails to merge and starts
				// the next output range, giving 1-6;8-9.
				int j=i;
				while( j < sL )
				{
					SDBValueRange sRange2 = (SDBValueRange)RL[j];
					if( !sRange.Merge(sRange2) )
						break;
					else 
						j++;
				}
				i = j;
			}
			return tRL;
		}

		protected void ParseValue(ArrayList RL, ArrayList items )
		{
			if( items.Count > 0 )
			{
				string Min = (string) items[0];
				// A single item gives a one-value range, and any items after the second are
				// ignored.
				string Max = (items.Count>1) ? (string) items[1] : (string) items[0];

				SDBValueRange sRange = null;
				try
				{
					if( m_type==EVariableType.SIMPLE || m_type==EVariableType.MULTIPLE )
						sRange = new SDBRecodRangeInt( Min, Max );
					else
						sRange = new SDBValueRangeString( Min, Max );
				}
				catch(Exception)
				{
				}

				// Ranges that failed to build or are invalid are dropped; for example, 5-3 as ints
				// has its min above its max.
				if( sRange != null && sRange.isValid() )
					RL.Add( sRange );
			}
			items.Clear();
		}

		/// <summary>
		/// True when any merged range contains the value.
		/// </summary>
		public bool isIn(object value)
		{
			foreach( object item in m_values )
			{
				if( ((SDBValueRange)item).isIn( value ) == true )
					return true;
			}
			return false;
		}

		public override string ToString()
		{
			string ret="";
			foreach( SDBValueRange range in m_values )
			{
				// Prefixing every range with ';' and then cutting the first character joins them,
				// for example "1 - 6;8".
				ret += ";" + range;
			}
			if( ret.Length > 0 )
				return ret.Substring(1);
			else return "";
		}
		#endregion
	}
}
