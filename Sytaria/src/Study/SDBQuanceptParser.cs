/*
 * Reads two companion text files into the study. A column layout file creates the variables with
 * their input positions. A questionnaire description file then adds titles, occurrence titles and
 * response labels to them. ParseCol must run before ParseQdi, because ParseQdi reaches variables
 * only through the study's GetVariable and acts only while the one it gets is non-null. Both
 * passes read through an SDBStreamReader, show any escaping exception in a message box, and close
 * the reader in a finally block.
 */
using System;
using Sytaria.Functions;
using Sytaria.Misc;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;

namespace Sytaria.Study
{
	/// <summary>
	/// Summary description for SDBQuanceptParser.
	/// </summary>
	public class SDBQuanceptParser
	{
		private SDBStudy m_study;
		/// <summary>
		/// Maps lower-cased type words from the layout file to variable types. "multi", "other" and
		/// "coded" all become MULTIPLE, and GetCotabType returns NONE for any unlisted word.
		/// </summary>
		private Hashtable m_typeMap = new Hashtable();

		public SDBQuanceptParser(SDBStudy study)
		{
			m_study = study;
			m_typeMap.Add("single", EVariableType.SIMPLE);
			m_typeMap.Add("numeric", EVariableType.NUMERIC);
			m_typeMap.Add("fix", EVariableType.TEXT);
			m_typeMap.Add("multi", EVariableType.MULTIPLE);
			m_typeMap.Add("other", EVariableType.MULTIPLE);
			m_typeMap.Add("coded", EVariableType.MULTIPLE);
	
		}
		
		private EVariableType GetCotabType(string qtype)
		{
			string key = qtype.ToLower();
			if(m_typeMap.ContainsKey(key))
			{
				return (EVariableType) m_typeMap[key];
			}
			return EVariableType.NONE;
		}
		
		/// <summary>
		/// Returns NaN for null, blank or unparsable text, so callers can tell a missing number
		/// from zero.
		/// </summary>
		private double ConvertToDouble(string text)
		{
			double value = Double.NaN;
			if(text != null)
			{
				text = text.Trim();
				if(text.Length > 0)
				{
					try
					{
						value = Convert.ToDouble(text);
					}
					catch
					{
					}
				}
			}
			
			return value;
		}
		
		/// <summary>
		/// Unlike ConvertToDouble, null, blank or unparsable text yields 0, which cannot be told
		/// apart from a real zero.
		/// </summary>
		private int ConvertToInt32(string text)
		{
			int value = 0;
			if(text != null)
			{
				text = text.Trim();
				if(text.Length > 0)
				{
					try
					{
						value = Convert.ToInt32(text);
					}
					catch
					{
					}
				}
			}
			return value;
		}

		/// <summary>
		/// Only text that starts with a double quote (character code 34) is changed: its first and
		/// last characters are dropped without checking the last one, so "abc" in quotes gives abc
		/// and a lone quote gives an empty string.
		/// </summary>
		private string UnquoteString(string text)
		{
			if(text != null && text.Length > 0)
			{
				if(text[0]==34)
				{
					text = text.Substring(1);
					if(text.Length > 0)
					{
						text = text.Substring(0,text.Length-1);
					}
				}
			}
			return text;
		}

		/// <summary>
		/// Replaces the listed backslash-digit escapes with the accented letters shown and turns
		/// each literal backslash-n pair into a CR LF line break; any other escape passes through
		/// unchanged.
		/// </summary>
		private string Decode(string text) 
		{
			text = text.Replace(@"\351", "é");
			text = text.Replace(@"\350", "è");
			text = text.Replace(@"\352", "ê");
			text = text.Replace(@"\340", "à");
			text = text.Replace(@"\342", "â");
			text = text.Replace(@"\347", "ç");
			text = text.Replace(@"\364", "ô");
			text = text.Replace(@"\356", "î");
			text = text.Replace(@"\n", "\r\n");

			return text;
		}

		/// <summary>
		/// Unquotes the name, then flattens its brackets, so Q1[2] becomes Q1_2; names from both
		/// files go through this, so they compare equal on lookup.
		/// </summary>
		private string EscapeVarName(string varName)
		{
			if(varName != null && varName.Length > 0)
			{
				varName = UnquoteString(varName);
				return varName.Replace('[','_').Replace("]","");
			}
			return varName;
		}		

		public void Parse(string qdi, string col, Encoding encoding)
		{
			ParseCol(col, encoding);
			ParseQdi(qdi, encoding);
		}


		private void ParseCol(string col, Encoding encoding)
		{
			// Groups 1 to 8 are a leading number, the name (brackets allowed), the type word, the
			// dimension in parentheses, the start column, the size, the step, and an optional
			// count after an optional star. For example "1 Q1 single (1) 10 2 2*5" gives dimension
			// 1, from 10, size 2, step 2 and count 5.
			string colRe = @"
			(\d+)
			\s+
			([\[\]\w]+)
			\s+
			(\w+)
			\s+
			\(\s*(\d+)\s*\)
			\s+
			(\d+)
			\s+
			(\d+)
			\s+
			(\d+)
			\*?
			(\d*)$";

			RegexOptions colOptions = RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace;

			Regex colRegex = new Regex(colRe, colOptions);		

			SDBStreamReader reader = null;
			try
			{
				if(encoding != null)
				{
					reader = new SDBStreamReader(col, encoding);
				}
				else
				{
					reader = new SDBStreamReader(col);
				}
				string line = null;
				SDBVariable currentVariable = null;
				
				while((line = reader.ReadLine()) != null)
				{
					Match match = colRegex.Match(line);
						
					GroupCollection group = match.Groups;
					// if ok
					if(match.Groups.Count == 9)
					{
						// A row that throws inside this block is skipped silently and reading goes
						// on with the next line.
						try
						{
							// A dimension of 1 starts a new variable. Higher dimensions extend the
							// last one started, which stays current even when its type is NONE and
							// it was not added to the study.
							int dimension = ConvertToInt32(group[4].ToString());
							// first occurence
							if(dimension == 1)
							{
								currentVariable = new SDBVariable(null);
								currentVariable.name = EscapeVarName(group[2].ToString());
								currentVariable.title = "";
								currentVariable.type = GetCotabType(group[3].ToString());
								if(currentVariable.type != EVariableType.NONE)
								{
									int from = ConvertToInt32(group[5].ToString());
									int size = ConvertToInt32(group[6].ToString());
									int step = ConvertToInt32(group[7].ToString());
									int numOccurs = ConvertToInt32(group[8].ToString());
									SDBFunctionInput run;

									// With a count, one value of step columns repeats count times:
									// from 10, step 2, count 5 gives To 11, 5 values 2 apart, and
									// size 5. Without a count, To comes from the size field and
									// one value is read.
									if(numOccurs > 0)
									{
										run = (SDBFunctionInput) SDBFunction.newFunction(EFunctionType.INPUT, currentVariable);
										run.From = from;
										run.To = from + step - 1;
										run.NbValues = numOccurs;
										run.ValueStep = step;
										currentVariable.size = numOccurs;
									}
									else
									{
										run = (SDBFunctionInput) SDBFunction.newFunction(EFunctionType.INPUT, currentVariable);
										run.From = from;
										run.To = size;
										run.NbValues = 1;
										run.ValueStep = step;
									}

									currentVariable.run = run;
									m_study.AddVariable(currentVariable);
								}
							}
							else if(currentVariable != null)
							{
								// Each further dimension row adds one unnamed occurrence and
								// records its dimension. For dimension 2, 5 values of step 2 give
								// an occurrence step of 10.
								currentVariable.AddOccurence("");
								currentVariable.dimension = dimension;
								SDBFunctionInput input = (SDBFunctionInput) currentVariable.run;
								if(dimension == 2)
								{
									// quanScript seems to use numOccurs1 * step1 instead of step2
									// for second dimension occur step
									input.OccurStep = input.NbValues * input.ValueStep;
								}
							}
						}
						catch 
						{}
					}
				}
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
			}
			finally
			{
				if(reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Takes the text after the 8-character "VARNAME=" prefix, up to the first semicolon if
		/// there is one, trimmed and escaped like the layout names.
		/// </summary>
		private string GetVarName(string line)
		{
			int i = line.IndexOf(';');
			string varName = "";
			if(i != -1)
			{
				varName = line.Substring(8, i - 8);
			}
			else
			{
				varName = line.Substring(8);
			}
			return EscapeVarName(varName.Trim());
		}

		/// <summary>
		/// Reads the part between the 9-character "VARITER=[" prefix and the first closing bracket.
		/// "VARITER=[2="Red"]" yields index 2 and the decoded title Red, while "VARITER=[3]" yields
		/// index 3 and an empty title.
		/// </summary>
		private void GetVariableOccurence(string line, out int index, out string title)
		{
			index = 0;
			title = "";
			int i = line.IndexOf(']');
			line = line.Substring(9, i-9);
			i = line.IndexOf('=');
			if(i > 0)
			{
				index = ConvertToInt32(line.Substring(0, i));
				title = Decode(UnquoteString(line.Substring(i+1)));
			}
			else
			{
				index = ConvertToInt32(line);
				title = "";
			}
		}

		/// <summary>
		/// Drops the 5-character "TEXT=" prefix and one trailing semicolon, then unquotes; decoding
		/// is left to the caller.
		/// </summary>
		private string GetTitle(string line)
		{
			if(line.EndsWith(";"))
			{
				return UnquoteString(line.Substring(5, line.Length-1-5));
			}
			else
			{
				return UnquoteString(line.Substring(5));
			}
		}

		/// <summary>
		/// Parses one response line such as [1, "label"]: the text between the opening bracket and
		/// the first comma is the code, and the quoted part is the label text; the result is
		/// appended to labels.
		/// </summary>
		private void GetFormatValueTitle(string line, SDBVariable variable, SDBLabels labels)
		{
			string formatName = "";
			string value = "";
			double coef = Double.NaN;
            

			// A line without a comma makes this Substring throw, which ends the whole ParseQdi
			// pass through its outer catch.
			int i = line.IndexOf(',');
			formatName = line.Substring(1, i-1).Trim();
			
			// Meeting OS, DK or NA on a SIMPLE variable switches both the variable and its labels
			// to NUMERIC. Every label already read gets a coefficient parsed from its values text,
			// and later lines take the non-TEXT branch.
			if(variable.type == EVariableType.SIMPLE)
			{
				if(formatName.Equals("OS") || formatName.Equals("DK") || formatName.Equals("NA"))
				{
					foreach(SDBLabel label in labels)
					{
						label.coefficient = ConvertToDouble(label.values);
					}
					variable.type = labels.type = EVariableType.NUMERIC;
				}

			}

			// The special codes become the strings 0, -2 and -1. Only TEXT variables parse an
			// ordinary code into the coefficient, so in every other case the coefficient stays
			// NaN.
			if(variable.type == EVariableType.TEXT)
			{
				switch(formatName)
				{
					case "OS": formatName = "0"; break;
					case "DK": formatName = "-2"; break;
					case "NA": formatName = "-1"; break;
					default:
						coef = ConvertToDouble(formatName);
						break;
				}
			}
			else
			{
				switch(formatName)
				{
					case "OS": formatName = "0"; break;
					case "DK": formatName = "-2"; break;
					case "NA": formatName = "-1"; break;
				}
			}

			// The label text starts after the first double quote that follows the comma; without
			// one, the label text is empty.
			i = line.IndexOf('"', i);
			value = "";
			if(i > 0)
			{
				++i;
				line = Decode(line);
				bool escape = false;
				
				// A backslash escapes a following quote or backslash, and an unescaped quote ends
				// the text. A backslash before any other character is dropped, so the input a
				// \"b\" c yields a "b" c.
				for(;i<line.Length;i++)
				{
					char c = line[i];
					switch(c)
					{
						case '"':
							if(escape)
							{
								value += c;
								escape = false;
							}
							else
							{
								// end of string
								i = line.Length;
							}
							break;
						case '\\':
							if(escape)
							{
								value += c;
							}
							else
							{
								escape = true;
							}
							break;
						default:
							value += c;
							escape = false;
							break;
					}
				}
				
			}
			SDBLabel sdbLabel = new SDBLabel(formatName.ToString(), value);
			if(sdbLabel != null)
			{
				labels.Add(sdbLabel);
				sdbLabel.coefficient = coef;
			}
		}


		/// <summary>
		/// Read the qdi file and fill the SDBStudy object model
		/// </summary>
		private void ParseQdi(string qdi, Encoding encoding)
		{
			SDBStreamReader reader = null;
			try
			{
				if(encoding != null)
				{
					reader = new SDBStreamReader(qdi, encoding);
				}
				else
				{
					reader = new SDBStreamReader(qdi);
				}

				string line = null;

				string varName = "";
				SDBVariable currentVariable = null;
				int currentIndex = -1;

				while((line = reader.ReadLine()) != null)
				{
					// Lines are trimmed before the prefix tests, and DATA=[ lines are skipped.
					line = line.Trim();
					if(!line.StartsWith("DATA=["))
					{
						if(line.StartsWith("VARNAME="))
						{
							varName = GetVarName(line);
							currentVariable = m_study.GetVariable(varName);
						}
						else if(line.StartsWith("VARITER=") && currentVariable != null)
						{
							string title = "";
							// The index carries over to later variables until the next VARITER
							// line and gates the RESPONSES branch. Occurrence titles are stored
							// only for variables with more than one dimension, at zero-based
							// position index - 1.
							GetVariableOccurence(line, out currentIndex, out title);

							if(currentVariable.dimension > 1)
							{
								(currentVariable.GetOccurence(currentIndex - 1)).title = title;
							}
						}
						else if(line.StartsWith("TEXT=") && currentVariable != null)
						{
							currentVariable.title = GetTitle(line);
							// Following lines that start with a quote are appended to the title.
							// The first other line ends the block, the whole title is decoded, and
							// that line is pushed back so the main loop still handles it; if the
							// file ends first, the title stays undecoded.
							while((line = reader.ReadLine()) != null)
							{
								line = line.Trim();
								if(line.StartsWith("\""))
								{
									if(line.EndsWith(";"))
									{
										line = line.Substring(0, line.Length-1);
									}
									currentVariable.title += UnquoteString(line);
								}
								else
								{
									currentVariable.title = Decode(currentVariable.title);
									break;
								}
							}
							if(line != null)
							{
								reader.PushBack(line);
							}
						}
						else if(line.StartsWith("RESPONSES=[") && currentIndex == 1 && currentVariable!=null)
						{
							// Responses are read only when the last VARITER index was 1, and only
							// for SIMPLE or MULTIPLE variables. The label set is named after the
							// variable and linked to it through labels.
							if(currentVariable.type == EVariableType.SIMPLE || currentVariable.type == EVariableType.MULTIPLE)
							{
								currentVariable.labels = currentVariable.name;
								SDBLabels sdbLabels = m_study.AddLabels(currentVariable.name);
								if(sdbLabels != null)
								{
									sdbLabels.type = currentVariable.type;
									while((line = reader.ReadLine()) != null)
									{
										line = line.Trim();
										if(line.StartsWith("["))
										{
											// An entry split over lines is joined by dropping the
											// last character of the text so far and the first
											// character of each following raw line, until one ends
											// with a closing bracket.
											if(!line.EndsWith("]"))
											{
												// line in two parts
												string lineNext;
												while((lineNext = reader.ReadLine()) != null)
												{
													line = line.Substring(0, line.Length-1)+lineNext.Substring(1);
													if(lineNext.EndsWith("]"))
													{
														break;
													}
												}
											}
											GetFormatValueTitle(line, currentVariable, sdbLabels);
										}
										else if(line.EndsWith("]"))
										{
											if(sdbLabels.type == EVariableType.TEXT)
											{
												currentVariable.type = sdbLabels.type = EVariableType.MULTIPLE;
											}
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
			}
			finally
			{
				if(reader != null)
				{
					reader.Close();
				}
			}
		}
	}
}
