using System;

namespace Sytaria.Export
{
	/// <summary>
	/// Summary description for SDBExportSPSSWritersFactory.
	/// </summary>
	public class SDBExportSPSSWritersFactory
	{
		public SDBExportSPSSWritersFactory()
		{
		}

		/// <summary>
		/// Build the SDBExportVariableWriter and initialize it with the exportvariable
		/// </summary>
		/// <param name="exportVariable"></param>
		/// <param name="occurence"></param>
		/// <returns></returns>
		public static SDBExportVariableWriter newWriter(int handle, string varName, SDBExportRequestVariable exportVariable, int occurence, int valueIndex )
		{
			// Returns null for a type not handled here or when the export variable has no study
			// variable.
			SDBExportVariableWriter variableWriter=null;
			Study.SDBVariable litteralParent = exportVariable.variable;
			if ( litteralParent != null )
			{
				switch(litteralParent.type)
				{
					case Study.EVariableType.BASE:
						variableWriter = new SDBExportVariableBaseWriter( handle, varName,  exportVariable, occurence);
						break;

					case Study.EVariableType.NUMERIC:
						variableWriter = new SDBExportVariableNumericWriter( handle, varName, exportVariable, occurence );
						break;

					case Study.EVariableType.SIMPLE:
						variableWriter = new SDBExportVariableSimpleWriter( handle, varName, exportVariable, occurence );
						break;

					case Study.EVariableType.MULTIPLE:
						variableWriter = new SDBExportVariableMultipleWriter( handle, varName, exportVariable, occurence, valueIndex );
						break;

					case Study.EVariableType.TEXT:
						variableWriter = new SDBExportVariableTextWriter( handle, varName, exportVariable, occurence );
						break;
				}
			}

			return variableWriter;
		}

		/// <summary>
		/// Summary description for SDBExportSPSSVariableWriter.
		/// </summary>
		protected class SDBExportVariableSPSSWriter: SDBExportVariableWriter
		{
			protected int m_handle;
			// The current spss variable handle in the file
			protected double m_varHandle; 

			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="exportVariable"></param>
			/// <param name="handle"></param>
			/// <param name="varName"></param>
			/// <param name="occurence"></param>
			public SDBExportVariableSPSSWriter( int handle, string varName, SDBExportRequestVariable exportVariable, int occurence )	: base( exportVariable, occurence - 1 )
			{
				m_handle = handle;
				// Looked up by name, so the header must already be committed and the name must
				// match the dictionary.
				SPSSIO.spssGetVarHandle( m_handle, varName, ref m_varHandle );
			}
		}

		/// <summary>
		/// Summary description for SDBExportVariableBaseWriter.
		/// </summary>
		protected class SDBExportVariableBaseWriter: SDBExportVariableSPSSWriter
		{
			public SDBExportVariableBaseWriter( int handle, string varName, SDBExportRequestVariable exportVariable, int occurence )	: base( handle, varName, exportVariable, occurence )
			{
			}

			/// <summary>
			/// Store the value of the base
			/// </summary>
			/// <param name="descWriter"></param>
			public override void push( SDBExportWriter writer )
			{
				if ( !m_variable.NA )
				{
					// A base writes 1 when a value is present and 0 when it is not applicable.
					SPSSIO.spssSetValueNumeric( m_handle, m_varHandle, 1 );
				}
				else
				{
					SPSSIO.spssSetValueNumeric( m_handle, m_varHandle, 0 );
				}
			}
		}

		/// <summary>
		/// Summary description for SDBExportVariableNumericWriter.
		/// </summary>
		protected class SDBExportVariableNumericWriter: SDBExportVariableSPSSWriter
		{
			public SDBExportVariableNumericWriter( int handle, string varName, SDBExportRequestVariable exportVariable, int occurence )	: base( handle, varName, exportVariable, occurence )
			{
			}

			/// <summary>
			/// Store the value of the numeric number
			/// </summary>
			/// <param name="descWriter"></param>
			public override void push( SDBExportWriter writer )
			{
				if ( !m_variable.NA )
				{
					// Convert to double is the default format of SDB, in other case check the format of the variable
					SPSSIO.spssSetValueNumeric( m_handle, m_varHandle, (double) m_variable.currentValue[0] );
				}
				else
				{
					// Not applicable values are written as the system-missing value (-DBL_MAX).
					SPSSIO.spssSetValueNumeric( m_handle, m_varHandle, double.MinValue );
				}
			}
		}
	
		/// <summary>
		/// Summary description for SDBExportVariableSimpleWriter.
		/// </summary>
		protected class SDBExportVariableSimpleWriter: SDBExportVariableSPSSWriter
		{
			public SDBExportVariableSimpleWriter( int handle, string varName, SDBExportRequestVariable exportVariable, int occurence ) : base( handle, varName, exportVariable, occurence )
			{
			}
	
			/// <summary>
			/// Place the value in the stream
			/// </summary>
			/// <param name="writer"></param>
			public override void push( SDBExportWriter writer )
			{
				if ( !m_variable.NA )
				{
					// The status code from SPSS is always logged at error level, including on
					// success.
					Utils.Logger.Error(SPSSIO.spssSetValueNumeric( m_handle, m_varHandle, Convert.ToDouble( m_variable.currentValue[0]) ).ToString());
				}
				else
				{
					SPSSIO.spssSetValueNumeric( m_handle, m_varHandle, double.MinValue );
				}
			}
		}
		/// <summary>
		/// Summary description for SDBExportVariableMultipleWriter.
		/// </summary>
		protected class SDBExportVariableMultipleWriter: SDBExportVariableSPSSWriter
		{
			int m_valueIndex;  // Item index (1..nbItem) of the multiple/multipleByValue imported variable  

			public SDBExportVariableMultipleWriter( int handle, string varName, SDBExportRequestVariable exportVariable, int occurence, int valueIndex ) : base( handle, varName, exportVariable, occurence )
			{
				// Carefull, in MULTIPLE, value (V62VALUE) starts at 0, in MULTIPLE BY VALUE starts at 1 !!
				// Valueindex is counted 1..n in this projet
				m_valueIndex = valueIndex - ( m_exportVariable.ByValues ? 1:0 );
			}
	
			/// <summary>
			/// Place the value in the stream
			/// </summary>
			/// <param name="writer"></param>
			public override void push( SDBExportWriter writer )
			{
				if ( m_exportVariable.ByValues) 
				{
					// By values: the item reads the position in the answer list; out-of-range or
					// missing positions are written as system-missing.
					if ( !m_variable.NA && m_valueIndex < m_variable.currentValue.Count && m_valueIndex < m_exportVariable.nbValues )
					{
						SPSSIO.spssSetValueNumeric( m_handle, m_varHandle, (int) m_variable.currentValue[ m_valueIndex ] );
					}
					else
					{
						SPSSIO.spssSetValueNumeric( m_handle, m_varHandle, double.MinValue );
					}
				}
				else
				{
					if ( !m_variable.NA )
					{
						// Not by values: 1 when the item code is among the chosen codes, otherwise
						// 0, including when not applicable.
						foreach( int value in m_variable.currentValue )
						{
							if ( m_valueIndex  == value )
							{
								SPSSIO.spssSetValueNumeric( m_handle, m_varHandle, 1 );
								return;
							}
						}

					}
					// In other cases, no item has been selected
					SPSSIO.spssSetValueNumeric( m_handle, m_varHandle, 0 );
				}
			}
		}
		/// <summary>
		/// Summary description for SDBExportVariableTextWriter.
		/// </summary>
		protected class SDBExportVariableTextWriter: SDBExportVariableSPSSWriter
		{
			public SDBExportVariableTextWriter( int handle, string varName, SDBExportRequestVariable exportVariable, int occurence ) : base( handle, varName, exportVariable, occurence )
			{
			}

			/// <summary>
			///  Place the value in the stream
			/// </summary>
			/// <param name="writer"></param>
			public override void push( SDBExportWriter writer )
			{
				if ( !m_variable.NA )
				{
					// The cast requires the stored value to be a string.
					SPSSIO.spssSetValueChar( m_handle, m_varHandle, (string) m_variable.currentValue[ 0 ] );
				}
				else
				{
					SPSSIO.spssSetValueChar( m_handle, m_varHandle, "" );
				}
			}
		}
	}
}
