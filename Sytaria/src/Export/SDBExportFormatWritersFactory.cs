/*
 * Builds per-variable writers that measure output instead of writing it. Each push turns the
 * current record's value into the text that would be exported. It then widens the length of the
 * request variable it belongs to, and for multiple variables it also grows nbValues. newWriter
 * picks the writer class from the variable type and returns it only after Build succeeds. Build
 * resets length to 1, and nbValues to 0 for multiple variables. All occurrence writers of one
 * variable share that request variable, so the final width is the widest value over every
 * occurrence and record.
 */
using System;

using Sytaria.Misc;
using Sytaria.Utils;
using Sytaria.Study;

namespace Sytaria.Export
{
	/// <summary>résume la classe SDBExportFormatWritersFactory. </summary>
	public class SDBExportFormatWritersFactory
	{
		public SDBExportFormatWritersFactory()
		{
		}

		/// <summary>
		/// Returns null when the request variable has no study variable, when its type matches no
		/// case, or when Build fails.
		/// </summary>
		public static SDBExportVariableWriter newWriter( SDBExportRequestVariable exportVariable, int occurence)
		{
			SDBExportVariableWriter	writer = null;
			SDBVariable				variable = exportVariable.variable;

			if( variable != null)
			{
				switch( variable.type)
				{
					case EVariableType.BASE:
						writer = new SDBExportVariableBaseWriter( exportVariable, occurence);
						break;
					case EVariableType.MULTIPLE:
						writer = new SDBExportVariableMultipleWriter( exportVariable, occurence);
						break;
					case EVariableType.NUMERIC:

							writer = new SDBExportVariableNumericWriter( exportVariable, occurence);
						break;
					case EVariableType.SIMPLE:
						writer = new SDBExportVariableSimpleWriter( exportVariable, occurence);
						break;
					case EVariableType.TEXT:
						writer = new SDBExportVariableTextWriter( exportVariable, occurence);
						break;
				}
			}

			if( writer != null && writer.Build())
				return writer;

			return null;
		}

		/// <summary> Writer pour les variables de base. </summary>
		protected class SDBExportVariableFormatBaseWriter : SDBExportVariableWriter
		{
			public SDBExportVariableFormatBaseWriter( SDBExportRequestVariable exportVariable, int occurence) : base(
				 exportVariable, occurence)
			{
			}

			public override bool Build()
			{
				m_exportVariable.length = 1;

				return true;
			}
		}
		/// <summary> Writer pour les variables de base. </summary>
		protected class SDBExportVariableBaseWriter : SDBExportVariableFormatBaseWriter
		{
			public SDBExportVariableBaseWriter( SDBExportRequestVariable exportVariable, int occurence) : base(
				 exportVariable, occurence)
			{
				// Since push never widens it, a base variable keeps a width of one.
				exportVariable.length = 1;
			}

			public override void push(SDBExportWriter writer)
			{
				// on ne fait rien... la valeur de bases est déjà écrite dans les variables
				//  des niveaux plus bas.
			}
		}

		/// <summary> Writer pour les variables multiples. </summary>
		protected class SDBExportVariableMultipleWriter : SDBExportVariableFormatBaseWriter
		{
			public SDBExportVariableMultipleWriter( SDBExportRequestVariable exportVariable, int occurence) : base(
				 exportVariable, occurence)
			{
			}

			public override bool Build()
			{
				base.Build();

				// Starts the count at zero so push can raise it to the maximum seen in the
				// records.
				m_exportVariable.nbValues = 0;

				return true;
			}

			public override void push(SDBExportWriter writer)
			{
 				string value="";
				// A missing answer counts as the NA text in by-values mode and as one character
				// otherwise.
				if( m_variable.NA)
				{
					if( m_exportVariable.ByValues)
						value = m_NA;
					else
						value = "0";
				}
				else if( m_exportVariable.ByValues)
				{
					// In by-values mode, nbValues becomes the largest number of codes any record
					// gave; records with 2 and then 3 codes leave it at 3.
					if( m_exportVariable.nbValues < m_variable.currentValue.Count)
						m_exportVariable.nbValues = m_variable.currentValue.Count;

					for( int i = 0; i < m_variable.currentValue.Count; i++)
					{
						// value keeps the longest single label or code, not their concatenation,
						// so length becomes the width of one value slot.
						if( m_codeToLabel)
						{
							string	label = GetLabelFromCode( (int)m_variable.currentValue[i]);
							if( label != null && label.Length > value.Length)
								value = label;
						}
						else
						{
							string	code = m_variable.currentValue[i].ToString();
							if( code != null && code.Length > value.Length)
								value = code;
						}
					}

					// ajout des séparateurs.
					if( m_variable.currentValue.Count < m_exportVariable.nbValues)
					{
						// A record with fewer codes than the maximum leaves slots filled by the NA
						// text, so that text's width counts too.
						if( m_NA.Length > value.Length)
							value = m_NA;
					}
				}
				else
				{
					// Otherwise nbValues becomes the highest code seen (codes 2 and 7 give 7), and
					// each slot is one character wide.
					foreach( int code in m_variable.currentValue)
					{
						if( code > m_exportVariable.nbValues)
							m_exportVariable.nbValues = code;
					}
					value="0";
				}
				if( value.Length > m_exportVariable.length)
					m_exportVariable.length = value.Length;
			}
		}

		/// <summary> Writer pour les variables numériques. </summary>
		protected class SDBExportVariableNumericWriter : SDBExportVariableFormatBaseWriter
		{
			public SDBExportVariableNumericWriter( SDBExportRequestVariable exportVariable, int occurence) : base(
				 exportVariable, occurence)
			{
			}

			public override bool Build()
			{
				base.Build();

				// decimals sets the count of zeros after the point: 2 builds "{0:0.00}", so
				// 3.14159 is measured as "3.14", four characters. A negative count falls back to
				// default formatting.
				if( m_exportVariable.decimals >= 0)
				{
					string	noDecimals = "".PadRight( m_exportVariable.decimals, '0');
					m_format = "{0:0." + noDecimals + "}";
				}
				else
					m_format = "{0}";

				return true;
			}

			public override void push(SDBExportWriter writer)
			{
				string value="";
				// Only the first entry of currentValue is measured; a missing value is measured by
				// the NA text.
				if( m_variable.NA)
					value = m_NA;
				else
					value = String.Format( m_format, m_variable.currentValue[0]);

				if( value.Length > m_exportVariable.length)
					m_exportVariable.length = value.Length;
			}
		}

		/// <summary> Writer pour les variables simples. </summary>
		protected class SDBExportVariableSimpleWriter : SDBExportVariableFormatBaseWriter
		{
			public SDBExportVariableSimpleWriter( SDBExportRequestVariable exportVariable, int occurence) : base(
				 exportVariable, occurence)
			{
			}

			public override void push(SDBExportWriter writer)
			{
				// Measures the label when codeToLabel is set and the code's digits otherwise; code
				// 12 without labels gives width 2.
				string value="";
				if( m_variable.NA)
					value = m_NA;
				else if( m_codeToLabel)
					value = GetLabelFromCode( (int)m_variable.currentValue[0]);
				else
					value = m_variable.currentValue[0].ToString();
				if( value.Length > m_exportVariable.length)
					m_exportVariable.length = value.Length;
			}
		}

		/// <summary> Writer pour les variables texte. </summary>
		protected class SDBExportVariableTextWriter : SDBExportVariableFormatBaseWriter
		{
			public SDBExportVariableTextWriter( SDBExportRequestVariable exportVariable, int occurence) : base(
				 exportVariable, occurence)
			{
			}

			public override void push(SDBExportWriter writer)
			{
				string		value="";

				// Values are read as strings: the text itself, or the label looked up from that
				// text.
				if( m_variable.NA)
					value = m_NA;
				else if( m_codeToLabel)
					value = GetLabelFromCode( (string)m_variable.currentValue[0]);
				else
					value = (string)m_variable.currentValue[0];

				if( value.Length > m_exportVariable.length)
					m_exportVariable.length = value.Length;
			}
		}
	}
}
