using System;
using Sytaria.Study;

namespace Sytaria.Export
{
	/// <summary>
	/// Base class to push values stored in V-variable to the exported format.
	/// </summary>
	public class SDBExportVariableWriter
	{
		/// <summary>
		/// Reference to the SDBVariable in the saveStudy
		/// </summary>
		protected SDBVariable			m_variable;

		/// <summary>
		/// Reference to the exported variable : the VOX_CODES use the new labels
		/// </summary>
		protected SDBExportRequestVariable			m_exportVariable;

		/// <summary>
		/// String use to represent not applicable, as found in the dataCollection.DK
		/// </summary>
		protected string				m_NA;

		/// <summary>
		/// True when use labels for writing code, if used by BASE or SIMPLE or MULTIPLE
		/// </summary>
		protected bool					m_codeToLabel;

		/// <summary>
		/// Reference to the label in the SDBVariable, or the variable's mask
		/// </summary>
		protected SDBLabels				m_labels;

		/// <summary>
		/// True when the content is fixed length
		/// </summary>
		protected bool					m_fixedLength;

		/// <summary>
		/// Variable length.
		/// </summary>
		protected int					m_length;

		/// <summary>
		/// Level in fle, 0 = no level
		/// </summary>
		protected int					m_level;

		/// <summary>
		/// Level in fle, 0 = no level
		/// </summary>
		public int						level { get { return m_level; } }

		/// <summary>
		/// Value to replace unknown values
		/// </summary>
		public string					NA	{ get{ return m_NA;} set { m_NA = value; } }

		/// <summary>
		/// True to replace codes by sub-variable value
		/// </summary>
		public bool						codeToLabel { get{ return m_codeToLabel;} set { m_codeToLabel = value; } }

		/// <summary>
		/// True to pad the result
		/// </summary>
		public bool						fixedLength { get{ return m_fixedLength;} set { m_fixedLength = value; } }

		public SDBExportRequestVariable ExportVariable{ get{ return m_exportVariable;}}
		
		/// <summary>
		/// Empty variable
		/// </summary>
		public SDBExportVariableWriter( int length )
		{
			m_level = 0;
			m_length = length;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="v"></param>
		public SDBExportVariableWriter( SDBExportRequestVariable exportVariable, int occurence )
		{
			m_exportVariable = exportVariable;
			m_level	 = exportVariable.level;
			m_length = m_exportVariable.length;
			// GetOccurence takes a 0-based occurrence.
			m_variable = exportVariable.variable.GetOccurence( occurence );
			m_NA = m_exportVariable.NA;
			m_labels = m_variable.vLabels;
		}

		/// <summary>
		/// Virtual push data to the destination stream
		/// </summary>
		/// <param name="descWriter"></param>
		public virtual void push( SDBExportWriter writer)
		{
		}

		/// <summary>
		/// Called once to configure writer
		/// </summary>
		/// <returns></returns>
		public virtual bool Build()
		{
			// Right-aligns values to the length, e.g. length 5 gives "{0,5}" and 12 becomes "
			// 12".
			m_format = "{0," + m_length.ToString() + "}";
			return true;
		}

		/// <summary>
		/// Pad a given string to include in the target line
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public virtual string PadValue( string value )
		{
			// Pads on the left, so values are right-aligned.
			return value.PadLeft( m_length, ' ');
		}

		protected string m_format = "{0}";       
		/// <summary>
		/// Return a formatted number.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string Format( double value )
		{
			return Pad( string.Format( m_format, value ) );
		}

		/// <summary>
		/// Return a formatted integer.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string Format( int value )
		{
			return Pad( string.Format( m_format, value ) );
		}

		/// <summary>
		/// Return a formatted string.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string Format( string value )
		{
			return Pad( string.Format( m_format, value ) );
		}

		/// <summary>
		/// Pad a value accoring to the variable options and fixedlength
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string Pad( string value )
		{
			// Only with fixed length: shorter values are padded and longer ones truncated to the
			// length.
			if ( m_fixedLength )
			{
				if ( value.Length < m_length )
				{
					value = this.PadValue( value );
				}
				else
				{
					value = value.Substring(0,m_length );
				}
			}
			return value;
		}

		/// <summary>
		/// Get the labels in simpleEditableLabel table
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public string GetLabelFromCode(int key)
		{
			if ( m_labels != null )
			{
				// With labels, a code with no label gives an empty string; without labels the code
				// itself is returned.
				return m_labels.simpleEditableLabels.Contains( key ) ? ((SDBLabel) m_labels.simpleEditableLabels[key]).label : "";
			}
			else 
			{
				return key.ToString();
			}
		}
		
		/// <summary>
		/// Get the labels in simpleEditableLabel table
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public string GetLabelFromCode(string key)
		{
			if ( m_labels != null )
			{
				if ( m_labels.simpleEditableLabels.ContainsKey( key ) )
				{
					return (m_labels.simpleEditableLabels[key] as SDBLabel).label;
				}
				else if ( m_labels.type == EVariableType.TEXT )
				{
					// Text labels may be stored with quoted keys, so the quoted form is tried
					// second.
					key = "\"" + key + "\""; 
					if ( m_labels.simpleEditableLabels.ContainsKey( key ) )
					{
						return (m_labels.simpleEditableLabels[key] as SDBLabel).label;
					}
				}
				return "";
			}
			else 
				return key;
		}
	}
}
