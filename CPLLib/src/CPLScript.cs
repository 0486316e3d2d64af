/*
 * Holds one script's parse result and its run-time state. Parse creates a tokenizer and reads the
 * top-level sections: a bare "{" for main, or BEGIN or END each followed by "{". Each section is a
 * CPLSection that shares this object, which expressions use for errors, variables, the "=" mode
 * flag, debug output and file writers. LogError reports through OnLogError, which throws
 * CPLParsingException here, so the first error ends parsing.
 */
using System;
using System.Collections;
using System.Globalization;

using Sytaria.Utils;

namespace CPLLib
{
	/// <summary>
	/// Summary description for CPLScript.
	/// </summary>
	public class CPLScript
	{
		protected string m_scriptName;	
		protected ICPLOutput m_debugOutput;
		protected ICPLFileWriterFactory m_fileWriterFactory;
		/// <summary>
		/// Debug strings grouped by script line: each key is a line number, and its value is an
		/// ArrayList of the strings pushed while that line was current.
		/// </summary>
		protected Hashtable m_debugBuffer = new Hashtable();
		protected Hashtable m_fileWriterHT = new Hashtable();
		protected Hashtable m_variables = new Hashtable();

		protected CPLSection m_begin;
		protected CPLSection m_main;
		protected CPLSection m_end;
		/// <summary>
		/// Set before a section's Parse runs, so nested expressions can reach that section through
		/// currentSection.
		/// </summary>
		protected CPLExpression m_currentSection;

		/// <summary>
		/// Shared by all scripts. Each constructor replaces it with a clone whose decimal separator
		/// is ".", so numbers parse the same way under any installed culture.
		/// </summary>
		public static CultureInfo CI = CultureInfo.InstalledUICulture;

		protected bool m_hasErrors;
		protected CPLTokenizer m_tokenizer;
		protected int m_currentLine;
		protected bool m_equalIsForAssignment = true;

		public bool EqualIsForAssignment
		{
			get{ return m_equalIsForAssignment; }
			set{ m_equalIsForAssignment = value; }
		}

		public ICPLOutput DebugOutput	
		{
			get{ return m_debugOutput; }
			set{ m_debugOutput = value; }
		}

		public Hashtable DebugBuffer	
		{
			get{ return m_debugBuffer; }
		}

		public int currentLine
		{
			get{ return m_currentLine; }
			set{ m_currentLine = value; }
		}

		public ICPLFileWriterFactory FileWriterFactory	
		{
			get{ return m_fileWriterFactory; }
			set{ m_fileWriterFactory = value; }
		}

		/// <summary>
		/// Requires FileWriterFactory to be set beforehand.
		/// </summary>
		public ICPLOutput FileWriter(string file)
		{
			return m_fileWriterFactory.FileWriter(file);
		}

		public CPLExpression Begin	
		{
			get{ return m_begin; }
		}

		public CPLExpression Main
		{
			get{ return m_main; }
		}

		public CPLExpression End	
		{
			get{ return m_end; }
		}

		public CPLBlock currentSection
		{
			get{ return (CPLBlock)m_currentSection;}
		}

		public bool HasErrors	
		{
			get{ return m_hasErrors; }
		}

		public System.Collections.ICollection Variables
		{
			get{ return m_variables.Values; }
		}

		public string ScriptName
		{
			get{ return m_scriptName; }
		}




		public CPLScript(string name)
		{
			m_scriptName = name;
			CI = (CultureInfo)CI.Clone();
			CI.NumberFormat.NumberDecimalSeparator = ".";
		}

		public void Reset()
		{
			m_debugBuffer.Clear();
		}

		virtual protected void OnLogError(ECPLParserError error, CPLTokenizer tokenizer)
		{
			Logger.Error(error.ToString());

			throw new CPLParsingException(error.ToString(), tokenizer.Line, tokenizer.Column, tokenizer.Position);
		}

		public void LogError(ECPLParserError error)
		{
			// With the base OnLogError this call throws, so the next line runs only when a
			// subclass override returns.
			OnLogError(error, m_tokenizer);
			m_hasErrors = true;
		}

		public bool IsVariableLocallyDefined(string name)
		{
			return m_variables.ContainsKey(name);
		}

		public void AddVariable(CPLVariable variable)
		{
			// Hashtable.Add throws ArgumentException when a variable with the same name already
			// exists.
			m_variables.Add(variable.Name, variable);
		}

		virtual public CPLExpression GetExternalVariable(string name)
		{
			return null;
		}

		public CPLExpression GetVariable(string name)
		{
			// A local variable hides an external one with the same name. The base
			// GetExternalVariable returns null for every other name.
			if(this.IsVariableLocallyDefined(name))
			{
				return (CPLExpression)m_variables[name];
			}
			else
			{
				return GetExternalVariable(name);
			}
		}

		virtual public void Parse(CPLStreamReader stream)
		{	
			m_tokenizer = new CPLTokenizer(stream);

			CPLToken token;
			while((token = m_tokenizer.Next()) != null)
			{
				switch(token.type)
				{
					case ECPLTokenType.LBLOCK:
						// A second bare "{" replaces the main section parsed before it; BEGIN and
						// END sections are replaced the same way.
						m_currentSection = m_main = new CPLSection(this);
						m_main.Parse(m_tokenizer);
						break;

					case ECPLTokenType.RBLOCK:
						LogError(ECPLParserError.UNEXPECTED);
						return;

					case ECPLTokenType.KEYWORD:
						if(CPLKeywords.IsKeyword(token.value))
						{
							switch(CPLKeywords.Keyword(token.value))
							{
								case ECPLKeyword.BEGIN:
									// The section keyword must be followed directly by "{";
									// comments are not skipped here.
									if(m_tokenizer.Next().type != ECPLTokenType.LBLOCK)
									{
										LogError(ECPLParserError.UNEXPECTED);
										return;
									}
									m_currentSection = m_begin = new CPLSection(this);
									m_begin.Parse(m_tokenizer);
									break;

								case ECPLKeyword.END:
									if(m_tokenizer.Next().type != ECPLTokenType.LBLOCK)
									{
										LogError(ECPLParserError.UNEXPECTED);
										return;
									}
									m_currentSection = m_end = new CPLSection(this);
									m_end.Parse(m_tokenizer);
									break;
								
								default:
									LogError(ECPLParserError.UNEXPECTED);
									return;
							}
						}
						else
						{
							LogError(ECPLParserError.UNEXPECTED);
							return;
						}
						break;

					case ECPLTokenType.INLINECOMMENT:
						break;

					case ECPLTokenType.COMMENT:
						break;

					default:
						LogError(ECPLParserError.UNEXPECTED);
						return;
				}
			}
		}

		public void SetFileWriter(ArrayList args)
		{
			if(m_fileWriterFactory != null)
			{
				m_fileWriterFactory.NewFileWriter(args);
			}
		}

		public void PushDebugBuffer(string buffer)
		{
			// Appends to the list for the current line and creates the list on first use, so
			// several writes on one line keep their order.
			if(m_debugBuffer.Contains(m_currentLine))
			{
				((ArrayList)m_debugBuffer[m_currentLine]).Add(buffer);
			}
			else
			{
				ArrayList flow = new ArrayList();
				flow.Add(buffer);
				m_debugBuffer.Add(m_currentLine, flow);
			}
		}

		public ArrayList RestoreDebugBuffer(int currentLine)
		{
			// Returns null for a line with no buffered output.
			return (ArrayList)m_debugBuffer[currentLine];
		}
	}
}
