using System;
using System.Collections;

namespace Sytaria.Export
{
	/// <summary>
	/// Export to SDBExportSPSSWriter
	/// </summary>
	public class SDBExportSPSSWriter: SDBExportWriter
	{
		/// <summary>
		/// The SPSS target settings; the cast in the constructor requires the request's target data
		/// to be an SDBExportSPSSData.
		/// </summary>
		SDBExportSPSSData		m_targetData;		  /// SPSS Target data
		int						m_handle;			  /// SPSS Handle
		int						m_maxLevel;			  /// Max level for a case
		/// <summary>
		/// One writer per SPSS variable, added in the same order as the dictionary, so push order
		/// matches the header.
		/// </summary>
		ArrayList				m_writers=new ArrayList();/// Writers of the SPSS variables
		Hashtable				m_shortNames=new Hashtable();/// Names made by MakeShortName in the current pass

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="request"></param>
		public SDBExportSPSSWriter( SDBExportRequest request ):base(request)
		{
			m_targetData=(SDBExportSPSSData) request.targetData ;
		}

		/// <summary>
		/// Open the file
		/// </summary>
		/// <param name="outputWriter"></param>
		/// <returns></returns>
		public override bool Open( System.IO.TextWriter outputWriter=null)
		{
			// SPSS files are written only through the SPSS I/O handle, so a text writer cannot be
			// used as output.
			if ( outputWriter!= null )
			{
				throw new ArgumentException("Output cannot be redirected for SPSS");
			}

			if ( SPSSIO.spssOpenWrite( m_targetData.fileName, ref m_handle) == SPSSIO.SPSS_OK )
			{
				// The dictionary is built only after the file opened; on failure the handle is not
				// used and false is returned.
				this.Build();
				return true;
			}
			return false;
		}

		/// <summary>
		/// SPSS variable type: 0 for numeric, the length for text
		/// </summary>
		/// <param name="v"></param>
		/// <returns></returns>
		protected int TorriraTypeToSPSS(SDBExportRequestVariable v)
		{
			// Returns 0 for numeric SPSS variables and the declared length for string variables,
			// as spssSetVarName expects.
			switch( v.variable.type )
			{
				case Study.EVariableType.BASE:
				case Study.EVariableType.SIMPLE:
				case Study.EVariableType.NUMERIC:
					return 0;
				case Study.EVariableType.TEXT:
					return v.length;
				case Study.EVariableType.MULTIPLE:
					return 0;
			}
			// Any type not listed falls back to 1, which declares a one-character string variable.
			return 1;
		}

		/// <summary>
		/// Build the export
		/// </summary>
		/// <returns></returns>
		protected void Build()
		{	
			// Reset before the dictionary pass, which raises it to the highest level of any
			// exported variable.
			m_maxLevel = 1;

			// Dictionary
			this.ExportDictionary();
		}


		/// <summary>
		/// Make an unique name according to the variable occurence and the valuefor the SPSS type
		/// </summary>
		/// <param name="index"></param>
		/// <param name="exportVariable"></param>
		/// <param name="occurence"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		private string MakeShortName( int index, SDBExportRequestVariable exportVariable, int occurence, int value)
		{
			// Builds names like NAME_02_3: occurrence suffix zero-padded to the digit count of
			// dimension, item suffix to the digit count of nbValues.
			int maxDigitsForOccurence = 0; 
			string suffix = String.Empty;

			// Add a suffix for the occurence for variables with occurence
			if ( exportVariable.variable.dimension>1 )
			{
				// For example, a dimension of 12 gives two digits, so occurrence 3 becomes "_03".
				maxDigitsForOccurence = exportVariable.variable.dimension.ToString().Length;
				suffix += string.Format( "_{0:" + "".PadRight(maxDigitsForOccurence,'0') + "}", occurence );
			}

			// Add a suffix for multiple or multipleByValues
			if ( exportVariable.variable.type == Study.EVariableType.MULTIPLE )
			{
				maxDigitsForOccurence = exportVariable.nbValues.ToString().Length;
				suffix += string.Format( "_{0:" + "".PadRight(maxDigitsForOccurence,'0') + "}", value );
			}

			// Insert the variable name without <>
			string name = exportVariable.name.Replace("<","").Replace(">","");
			// Labelled text variables whose name plus suffix is longer than 8 characters are
			// shortened to 8; all other variables keep the full name plus suffix.
			if ( exportVariable.variable.type == Study.EVariableType.TEXT && exportVariable.variable.vLabels != null )
			{
				// Try to keep 8 chars to match V1NAME (V1601 =>V601, V10100 => V1100)
				// For text variables, can only match the "01" and not the "01001" as SDBVariable is limited to 100 values !
				if ( name.Length + suffix.Length > 8 )
				{
					// Index width is the digit count of the variable count plus one, e.g. 45
					// variables gives 3 digits.
					int maxIndexSize = m_request.variables.Count.ToString().Length + 1;
					// With suffix "_03" and a 3-digit index, only 2 characters of the name are
					// kept.
					int maxNameSize = 8 - suffix.Length - maxIndexSize;

					if ( maxNameSize > 0 )
					{
						string parent = name.Substring( 0, maxNameSize ) + suffix;
						string format = "{0}{1:" + "".PadRight(maxIndexSize,'0') + "}";
						// Takes the first numbered candidate not already a study variable name nor
						// made earlier in this pass; if none is free, the name is left unchanged.
						for( int suffixIndex = 1; suffixIndex < 2 * m_request.variables.Count; suffixIndex++ )
						{
							string child = string.Format( format, parent, suffixIndex );
							if ( !m_request.study.variablesHT.ContainsKey(child) && !m_shortNames.ContainsKey(child) )
							{
								name = child;
								m_shortNames[child] = child;
								break;
							}	
						}
					}
					else
					{
						// No room for any name characters, so a positional name like V17 is used
						// instead.
						name = "V" + index.ToString();
					}
				}
				else
				{
					name += suffix;
				}
			}
			else
			{
				name += suffix;
			}

			return name;	
		}

		/// <summary>
		/// Export the SPSS dictionary
		/// </summary>
		/// <returns></returns>
		protected bool ExportDictionary()
		{
			// Index counts SPSS variables across all occurrences and items; the second pass must
			// count the same way so both passes produce identical names.
			int index = 0;
			m_shortNames.Clear();
			foreach( SDBExportRequestVariable exportVariable in m_request.variables )
			{
				Study.EVariableType varType		= exportVariable.variable.type;
				string				varName		= exportVariable.name;
				Study.SDBVariable	v			= exportVariable.variable;

				if ( v != null )
				{
					if ( v.level > m_maxLevel )
					{
						m_maxLevel = v.level;
					}

					// Prepare labels list
					Study.SDBLabels labels = null;
					if ( v.vLabels != null )
					{
						labels=v.vLabels;
						// Fills simpleLabels, which is read below for variable labels and value
						// labels.
						labels.BuildSimpleLabelsList();
					}

					// Build an SPSS variable for each occurence of the V-variable
					for( int occurence=1; occurence<=v.dimension; occurence++ )
					{
						// Build an SPSS item per value if multiple (byValue)
						int nbValues = v.type == Study.EVariableType.MULTIPLE ? exportVariable.nbValues : 1;
						for( int valueIndex=0; valueIndex<nbValues; valueIndex++ )
						{
							index		= index + 1;
							varName		= this.MakeShortName( index, exportVariable, occurence, valueIndex+1);

							#region SetVarName
							SPSSIO.spssSetVarName( m_handle, varName, this.TorriraTypeToSPSS(exportVariable) );
							#endregion
							#region SetVarLabel
							// For a multiple variable not by values, each item is its own 0/1
							// variable, so its label is the item's label rather than the question
							// title.
							if ( v.type == Study.EVariableType.MULTIPLE && !exportVariable.ByValues )
							{
								if ( labels!=null )
								{
									// Retrieve the label for the item number
									foreach (Study.SDBLabel l in labels.simpleLabels )
									{
										// Label values must convert to an integer here, or Convert
										// throws.
										if ( Convert.ToInt32( l.values ) == valueIndex + 1 )
										{
											SPSSIO.spssSetVarLabel( m_handle, varName, l.label );
											break;
										}
									}
								}
							}
							else
							{
								SPSSIO.spssSetVarLabel( m_handle, varName, 
									exportVariable.variable.GetOccurence(occurence-1).title);
							}
							#endregion

							switch( varType )
							{
								case Study.EVariableType.SIMPLE:
								case Study.EVariableType.MULTIPLE:
								case Study.EVariableType.BASE:
									#region Numeric
									// Format type 3 with 0 decimals; the width comes from the
									// export length.
									SPSSIO.spssSetVarPrintFormat( m_handle, varName, 3, 0, exportVariable.length );
									SPSSIO.spssSetVarWriteFormat( m_handle, varName, 3, 0, exportVariable.length );
									// Set labels
									if ( labels != null)
									{
										if ( v.type == Study.EVariableType.MULTIPLE && !exportVariable.ByValues )
										{
											// Item variables hold 0 or 1, so only No and Yes
											// labels are attached.
											SPSSIO.spssSetVarNValueLabel( m_handle, varName, 0, 
												Misc.SDBMessages.GetMessage("Export.NO") );
											SPSSIO.spssSetVarNValueLabel( m_handle, varName, 1, 
												Misc.SDBMessages.GetMessage("Export.YES") );
										}
										else
										{
											foreach( Study.SDBLabel label in labels.simpleLabels )
											{
												SPSSIO.spssSetVarNValueLabel( m_handle, varName, Convert.ToDouble( label.values), label.label );
											}
										}
									}
									#endregion
									break;
								case Study.EVariableType.NUMERIC:
									#region Numeric
									SPSSIO.spssSetVarPrintFormat( m_handle, varName, 3, exportVariable.decimals, exportVariable.length );
									SPSSIO.spssSetVarWriteFormat( m_handle, varName, 3, exportVariable.decimals, exportVariable.length );
									#endregion
									break;
								case Study.EVariableType.TEXT:
									#region Text
									SPSSIO.spssSetVarPrintFormat( m_handle, varName, 1, 0, exportVariable.length );
									SPSSIO.spssSetVarWriteFormat( m_handle, varName, 1, 0, exportVariable.length );
									//Set Labels
									if ( labels!=null)
									{
										foreach( Study.SDBLabel label in labels.simpleLabels )
										{
											SPSSIO.spssSetVarCValueLabel( m_handle, varName, label.values, label.label );
										}
									}
									#endregion
									break;
							}
						}
					}
				}
			}
			// The header must be committed before variable handles are looked up and values set,
			// so writers are created only after this.
			SPSSIO.spssCommitHeader( m_handle );

			// Create writers
			index = 0;
			m_shortNames.Clear();
			foreach( SDBExportRequestVariable exportVariable in m_request.variables )
			{
				Study.SDBVariable	v			= exportVariable.variable;

				if ( v != null )
				{
					// Build an SPSS variable for each occurence of the V-variable
					for( int occurence=1; occurence<=v.dimension; occurence++ )
					{
						// Build an SPSS item per value if multiple (byValue)
						int nbValues = v.type == Study.EVariableType.MULTIPLE ? exportVariable.nbValues : 1;
						for( int valueIndex=0; valueIndex<nbValues; valueIndex++ )
						{
							index		= index + 1;
							string varName		= this.MakeShortName( index, exportVariable, occurence, valueIndex+1);
							// The writer resolves the SPSS variable handle from this name, so it
							// must match the name declared above.
							m_writers.Add( SDBExportSPSSWritersFactory.newWriter( m_handle, varName, exportVariable, occurence, valueIndex + 1 ) );
						}
					}
				}
			}
			
			return true;
		
		}
		
		/// <summary>
		/// Write the real content
		/// </summary>
		/// <returns></returns>
		public override void Write()
		{
			// Build SPSS Record with all the levels
			if ( m_study.NQ == m_maxLevel )
			{
				foreach( SDBExportVariableWriter w in m_writers )
				{
					w.push( this );
				}
				SPSSIO.spssCommitCaseRecord( m_handle );
			}
		}
	
		/// <summary>
		/// Close the file
		/// </summary>
		/// <returns></returns>
		public override void  Close()
		{
			SPSSIO.spssCloseWrite( m_handle );
		}
	}
}
