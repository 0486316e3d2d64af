/*
 * Recodes the values of source variables in a study into a target variable. The shared base class
 * keeps a list of SDBRecodLine entries. Each entry names a source variable, optionally with an
 * occurrence in angle brackets, and holds two-element value pairs and a code. The base class loads
 * and writes these entries as XML, reports which source variables they use, and checks in
 * PrivateBuild that those variables all exist. Six subclasses set m_code and fill m_variable in
 * different ways: a boolean (Base), a set of codes (Multiple) or a single code (Simple), each in a
 * whole-variable form through _Run() and a per-occurrence form through _Run(int index). Each pair
 * becomes an SDBValueRange tested with isIn, and marker values such as Int32.MinValue, NaN or "@"
 * plus the Study.NA message let a pair select a missing (NA) source.
 */
using System;
using System.Collections;
using System.Xml;
using Sytaria.Study;
using Sytaria.Misc;
using Sytaria.Utils;

namespace Sytaria.Functions
{
	public class SDBFunctionRecod : SDBFunction
	{
		/// <summary>
		/// Holds SDBRecodLine objects in evaluation order; the subclasses walk it front to back, so
		/// where a run stops at the first match, earlier lines take priority.
		/// </summary>
		protected ArrayList m_recodLines = new ArrayList();
		/// <summary>
		/// Text passed to the constructor, exposed only through the line property.
		/// </summary>
		protected string m_line = "";
		/// <summary>
		/// When set, ToString shows the first line's variable, and SDBFunctionRecodSimple keeps
		/// visiting lines after a match instead of returning.
		/// </summary>
		protected bool m_unique = false;
		/// <summary>
		/// Starts true; PrivateBuild can only clear it, so it becomes true again only through Load,
		/// InitFrom or the Valid setter.
		/// </summary>
		private bool m_valid = true;

		/// <summary>
		/// Name and type are fixed here; each subclass constructor then sets m_code, which ToXML
		/// writes next to the type.
		/// </summary>
		public SDBFunctionRecod(SDBVariable variable, string line) :
			base(variable)
		{
			m_line = line;
			m_name = "Recod";
			m_type = EFunctionType.RECOD;
		}
		public string line
		{
			get
			{
				return m_line;
			}
		}
		/// <summary>
		/// Adds each source variable the study resolves to used, keyed by its name; the Contains
		/// check stops a variable named by several lines from making Hashtable.Add throw on a
		/// duplicate key. Names the study cannot resolve go to notFound through AddNotFound.
		/// </summary>
		public override void Parameters(Hashtable used, Hashtable notFound)
		{
			foreach (SDBRecodLine recodLine in RecodLines)
			{
				// The lookup uses the name as VarNameWithoutTitle returns it, not the raw
				// VariableInfo, which can carry an occurrence suffix.
				string var = SDBFunction.VarNameWithoutTitle(recodLine.VariableInfo);
				SDBVariable v = m_variable.study.GetVariable(var);
				if (v != null)
				{
					if (!used.Contains(v.name))
					{
						used.Add(v.name, v);
					}
				}
				else
				{
					AddNotFound(notFound, var);
				}
			}
		}
		/// <summary>
		/// Writes one function element with the type and code enums as short integers and the flags
		/// as "1" or "0", and nests the lines under recodLines; Load reads the same attribute names
		/// back.
		/// </summary>
		public override void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("function");

			xmlWriter.WriteAttributeString("type", ((short)(m_type)).ToString());
			xmlWriter.WriteAttributeString("code", ((short)(m_code)).ToString());
			xmlWriter.WriteAttributeString("unique", m_unique ? "1" : "0");
			
			xmlWriter.WriteAttributeString("valid", m_valid ? "1" : "0");
			
			xmlWriter.WriteStartElement("recodLines");
			// Stops at the first line whose own ToXML returns false, so later lines are left out,
			// but both end elements are still written and the element stays closed.
			for (int i = 0; i < m_recodLines.Count; i++)
			{
				if (!((SDBRecodLine)m_recodLines[i]).ToXML(xmlWriter))
				{
					break;
				}
			}
			xmlWriter.WriteEndElement();
			
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Builds one SDBRecodLine for each child node of the recodLines element, in document order
		/// and whatever the node kind, and returns a new list without touching m_recodLines.
		/// </summary>
		protected ArrayList LoadRecodLines(XmlNode xmlRecodLines)
		{
			ArrayList recodlines = new ArrayList();

			XmlNodeList recodLinesNodeList = xmlRecodLines.ChildNodes;

			foreach (XmlNode recodLine in recodLinesNodeList)
			{
				SDBRecodLine line = new SDBRecodLine(recodLine);
				recodlines.Add(line);
			}

			return recodlines;
		}

		/// <summary>
		/// Returns false for an empty line list. Otherwise it checks each line's source variable in
		/// order and clears m_valid at the first one the study cannot find. It never sets m_valid
		/// back to true, so a function already marked invalid also returns false here when every
		/// variable exists.
		/// </summary>
		protected override bool PrivateBuild()
		{
			if (this.RecodLines.Count > 0)
			{
				foreach (SDBRecodLine line in this.RecodLines)
				{
					if (m_variable.study.GetVariable(SDBFunction.VarNameWithoutTitle(line.VariableInfo)) == null)
					{
						m_valid = false;
						break;
					}
				}

				return m_valid;
			}
			return false;
		}
	

		/// <summary>
		/// With Unique set, the label is the name followed by the first line's variable in
		/// parentheses, such as Recod(X), or just the name when that variable comes back null. This
		/// branch needs at least one line, because indexing an empty ArrayList throws. Without
		/// Unique the label is only the name.
		/// </summary>
		public override string ToString()
		{
			if (m_unique)
			{
				string aux = SDBFunction.VarNameWithoutTitleOccurOK(((SDBRecodLine)RecodLines[0]).VariableInfo);
				return m_name + (aux != null ? "(" + aux + ")" : "");
			}
			else
				return m_name;
		}
		

		/// <summary>
		/// Restores the fields that ToXML writes, and the loaded lines replace the current list
		/// outright. The recodLines child must be present: when it is missing, the indexer gives
		/// null to LoadRecodLines, which then fails on ChildNodes.
		/// </summary>
		public override void Load(XmlNode xmlFunction)
		{
			m_unique = SDBXmlReader.GetBool(xmlFunction, "unique");

			m_valid = SDBXmlReader.GetBool(xmlFunction, "valid");
			
			m_recodLines = LoadRecodLines(xmlFunction["recodLines"]);
		}

		/// <summary>
		/// from must be an SDBFunctionRecod, and the cast runs before base.InitFrom, so a wrong
		/// type throws before anything is copied. The line list is assigned by reference, so both
		/// functions then share one ArrayList and see each other's changes to it.
		/// </summary>
		public override void InitFrom(SDBFunction from)
		{
			SDBFunctionRecod rFrom = (SDBFunctionRecod) from;
			base.InitFrom (from);
			m_unique = rFrom.m_unique;
			m_valid = rFrom.m_valid;
			m_recodLines = rFrom.m_recodLines;
		}

		/// <summary>
		/// The setter also stores the caller's list by reference, so later changes to that list
		/// change this function's lines.
		/// </summary>
		public ArrayList RecodLines
		{
			get
			{
				return m_recodLines;
			}

			set
			{
				m_recodLines = value;
			}
		}

		public bool Unique
		{
			get
			{
				return m_unique;
			}

			set
			{
				m_unique = value;
			}
		}

		/// <summary>
		/// Load, PrivateBuild and InitFrom also set this flag, and ToXML writes it as the valid
		/// attribute.
		/// </summary>
		public bool Valid
		{
			get
			{
				return m_valid;
			}
			set
			{
				m_valid = value;
			}
		}
	}

	public class SDBFunctionRecodBase : SDBFunctionRecod
	{
		public SDBFunctionRecodBase(SDBVariable variable, string line) :
			base(variable, line)
		{
			m_code = EFunctionCode.BASE;
		}
		/// <summary>
		/// Sets currentValue[0] to true only when every recode line matches at least one of its
		/// pairs. The target is reset to false with NA set at the start of each line, and the
		/// method returns as soon as a line ends without a match. For example, with two lines where
		/// the first matches and the second does not, the second reset leaves false with NA set. An
		/// empty line list leaves the target untouched.
		/// </summary>
		protected override void _Run()
		{
			foreach (SDBRecodLine recodLine in m_recodLines)
			{
				m_variable.currentValue[0] = false;
				m_variable.NA = true;
				string var = recodLine.VariableInfo; //Guarda la variable con el "value"

				string var2 = SDBFunction.VarNameWithoutTitle(var);
				SDBVariable v = m_variable.study.GetVariable(var2);
				// For a dimensioned source, the NA flag comes from the occurrence named in
				// VariableInfo. The one-based number between '<' and '>' is made zero-based, so
				// "x<3>" reads occurrence 2.
				bool NA = v.NA;
				if (v.dimension > 1)
				{
					int index = var.IndexOf("<");
					int indexF = var.IndexOf(">");
					int i = int.Parse(var.Substring(index + 1, indexF - index - 1)) - 1;
					NA = ((SDBOccurence) v.GetOccurence(i)).NA;
				}
				foreach (ArrayList recType in recodLine.RecodificationValues)
				{
					// For a multiple source, the line matches when any received value lies in the
					// range, or when the range contains Int32.MinValue and either nothing was
					// received or the source is NA.
					if (EVariableType.MULTIPLE == v.type)
					{
						SDBValueRange val = new SDBValueRangeInt(recType[0], recType[1]);    //se guarda el value con el que se va a recodificar
						ArrayList recibidos = (ArrayList)OccOrVar(recodLine.VariableInfo, v);
						if (recibidos.Count == 0 && val.isIn(System.Int32.MinValue)) 
						{
							m_variable.currentValue[0] = true;
							m_variable.NA = false;
						}
						else
							for (int i = 0; i < recibidos.Count; i++)
							{
								if (NA && val.isIn(System.Int32.MinValue))
								{
									m_variable.currentValue[0] = true;
									m_variable.NA = false;
								}
								else if (val.isIn(recibidos[i]))
								{
									m_variable.currentValue[0] = true;
									m_variable.NA = false;
								}
								if ((bool)m_variable.currentValue[0])
									break;
							}
						// A miss moves on to the next pair and a hit ends the pair loop; either
						// way a multiple source never reaches the type switch below.
						if (!(bool)m_variable.currentValue[0])
							continue;
						else
							break;
					}
					else
					{
						// naMatch records whether a missing source counts as a hit for this pair.
						// The marker depends on the type: 0 or Int32.MinValue for base,
						// Int32.MinValue for simple, "@" plus the Study.NA message for text, and
						// NaN in both bounds for numeric.
						bool naMatch = false;
						SDBValueRange val = null;
						switch (v.type)
						{
							case EVariableType.BASE:
								val = new SDBValueRangeInt(recType[0], recType[1]);
								if (NA)
								{
									if (val.isIn(0) || val.isIn(System.Int32.MinValue))
										naMatch = true;
								}
								break;
							case EVariableType.SIMPLE:
								val = new SDBValueRangeInt(recType[0], recType[1]);
								if (NA && val.isIn(System.Int32.MinValue))
									naMatch = true;
								break;
							case EVariableType.TEXT:
								val = new SDBValueRangeString(recType[0], recType[1]);
								if (NA && val.isIn("@" + SDBMessages.GetMessage("Study.NA")))
									naMatch = true;
								break;
							case EVariableType.NUMERIC:
								val = new SDBValueRangeNumeric(recType[0], recType[1]);
								if (NA && Double.IsNaN((double)recType[0]) && Double.IsNaN((double)recType[1]))
									naMatch = true;
								break;
						}
						// When the source is missing, only naMatch decides. A base source that is
						// present is tested against the value 1, and other types against the value
						// OccOrVar returns.
						if (NA)
						{
							if (naMatch)
							{
								m_variable.currentValue[0] = true;
								m_variable.NA = false;
							}
						}
						else if (v.type == EVariableType.BASE)
						{
							if (!v.NA && val.isIn(1))
							{
								m_variable.currentValue[0] = true;
								m_variable.NA = false;
							}
						}
						else if (val.isIn(OccOrVar(recodLine.VariableInfo, v)))
						{
							m_variable.currentValue[0] = true;
							m_variable.NA = false;
						}
					}

					if ((bool)m_variable.currentValue[0])
						break;
				}
				if (!(bool)m_variable.currentValue[0])
					return;
			}
		}
	}

	public class SDBFunctionRecodBaseDim : SDBFunctionRecod
	{
		public SDBFunctionRecodBaseDim(SDBVariable variable, string line) :
			base(variable, line)
		{
			m_code = EFunctionCode.BASEDIM;
		}
		/// <summary>
		/// Per-occurrence boolean recode: the target occurrence at index starts false with NA set,
		/// and matching pairs set it true. Lines whose source is not multiple only ever set it
		/// true. Lines with a multiple source can reset it, and when they read the source at this
		/// index, a miss sets ok and stops all further lines.
		/// </summary>
		protected override void _Run(int index)
		{
			SDBOccurence occ = (SDBOccurence)m_variable.occurences[index];
			occ.currentValue[0] = false;
			occ.NA = true;
			bool ok = false;
			foreach (SDBRecodLine recodLine in m_recodLines)
			{
				string var2 = SDBFunction.VarNameWithoutTitle(recodLine.VariableInfo);
				SDBVariable v = m_variable.study.GetVariable(var2);
				foreach (ArrayList recType in recodLine.RecodificationValues)
				{
					if (EVariableType.MULTIPLE != v.type)
					{
						bool naMatch = false;
						SDBValueRange val = null;
						switch (v.type)
						{
							case EVariableType.BASE:
								val = new SDBValueRangeInt(recType[0], recType[1]);
								// These NA markers apply only when the source has one dimension: 0
								// for base, Int32.MinValue for simple, "@" plus Study.NA for text
								// and double.MinValue for numeric.
								if (v.NA && v.dimension == 1 && val.isIn(0))
									naMatch = true;
								break;
							case EVariableType.SIMPLE:
								val = new SDBValueRangeInt(recType[0], recType[1]);
								if (v.NA && v.dimension == 1 && val.isIn(System.Int32.MinValue))
									naMatch = true;
								break;
							case EVariableType.TEXT:
								val = new SDBValueRangeString(recType[0], recType[1]);
								if (v.NA && v.dimension == 1 && val.isIn("@" + SDBMessages.GetMessage("Study.NA")))
									naMatch = true;
								break;
							case EVariableType.NUMERIC:
								val = new SDBValueRangeNumeric(recType[0], recType[1]);
								if (v.NA && v.dimension == 1 && val.isIn(double.MinValue))
									naMatch = true;
								break;
						}
						if (naMatch)
						{
							occ.currentValue[0] = true;
							occ.NA = false;
						}
						else if (v.dimension == 1 || SDBFunction.VarNameWithoutTitleOccurOK(recodLine.VariableInfo).IndexOf("<") > -1)
						{
							ArrayList recibidos = (ArrayList)OccOrVar(recodLine.VariableInfo, v);
							// An empty result from OccOrVar never counts as a hit here.
							if (recibidos.Count > 0 && val.isIn(recibidos))
							{
								occ.currentValue[0] = true;
								occ.NA = false;
							}
						}
						else
						{
							// Occurrence n of the target is paired with occurrence n of the
							// source. NA markers are checked against that occurrence's own type,
							// and a present value is compared through its currentValue[0].
							SDBVariable v2 = v.GetOccurence(index);
							if (
								(v2.NA && v2.type == EVariableType.BASE && (val.isIn(System.Int32.MinValue) || val.isIn(0))) ||
								(v2.NA && v2.type == EVariableType.SIMPLE && val.isIn(System.Int32.MinValue)) ||
								(v2.NA && v2.type == EVariableType.NUMERIC && val.isIn(System.Int32.MinValue)) ||
								(v2.NA && v2.type == EVariableType.TEXT && val.isIn("@" + SDBMessages.GetMessage("Study.NA"))) ||
								(!v2.NA && val.isIn(v2.currentValue[0])))
							{
								occ.currentValue[0] = true;
								occ.NA = false;
							}
						}
						// A miss tries the next pair of this line, and a hit ends this line's
						// pairs; later lines are still evaluated.
						if (occ.NA)
							continue;
						break;
					}
					else
					{
						SDBValueRangeInt val = new SDBValueRangeInt(recType[0], recType[1]);
						if (v.dimension == 1 || SDBFunction.VarNameWithoutTitleOccurOK(recodLine.VariableInfo).IndexOf("<") > -1)
						{
							ArrayList recibidos = (ArrayList)OccOrVar(recodLine.VariableInfo, v);

							// The occurrence is reset before each pair of this line is tested, so
							// the outcome of the last pair reached replaces the earlier ones.
							occ.currentValue[0] = false;
							occ.NA = true;
							if (recibidos.Count == 0 && val.isIn(System.Int32.MinValue))
							{
								occ.currentValue[0] = true;
								occ.NA = false;
							}
							else for (int i = 0; i < recibidos.Count; i++)
							{
								if (v.NA && val.isIn(System.Int32.MinValue))
								{
									occ.currentValue[0] = true;
									occ.NA = false;
								}
								else if (val.isIn(recibidos[i]))
								{
									occ.currentValue[0] = true;
									occ.NA = false;
								}
								if (!(bool)occ.currentValue[0])
									break;
							}
							// A hit continues with the next pair and a miss leaves this line's
							// pairs; either way the per-index code below is skipped.
							if ((bool)occ.currentValue[0])
								continue;
							break;
						}

						// When the source occurrence at this index has no values, it counts as a
						// hit only if the range contains Int32.MinValue; otherwise any of its
						// values in range is a hit.
						SDBVariable dim = v.GetOccurence(index);
						if (dim.currentValue.Count == 0 && val.isIn(System.Int32.MinValue))
						{
							occ.currentValue[0] = true;
							occ.NA = false;
						}
						else for (int i = 0; i < dim.currentValue.Count; i++)
						{
							if (val.isIn(dim.currentValue[i]))
							{
								occ.currentValue[0] = true;
								occ.NA = false;
							}
							if ((bool)occ.currentValue[0])
								break;
						}

						// A miss here sets ok, which also ends the outer loop, so no later line is
						// evaluated for this occurrence.
						if (!(bool)occ.currentValue[0])
						{
							ok = true;
							break;
						}
					}
				}
				if (ok)
					break;
			}
		}
	}

	public class SDBFunctionRecodMultiple : SDBFunctionRecod
	{
		public SDBFunctionRecodMultiple(SDBVariable variable, string line) :
			base(variable, line)
		{
			m_code = EFunctionCode.MULTIPLE;
		}
		/// <summary>
		/// Builds the target as a set of codes. Every line that matches at least one of its pairs
		/// adds its ICode, and lines do not affect one another. Afterwards ArrayToSet is applied
		/// and NA is set exactly when the set is empty. For example, if a source value lies in a
		/// pair of the lines coded 1 and 2 but not of the line coded 5, the target holds 1 and 2.
		/// </summary>
		protected override void _Run()
		{
			m_variable.currentValue.Clear(); //Vaciar el set
			foreach (SDBRecodLine recodLine in m_recodLines)
			{
				bool recibeValue = false;
				string var = recodLine.VariableInfo; //Guarda la variable con el "value"

				string var2 = SDBFunction.VarNameWithoutTitle(var);
				SDBVariable v = m_variable.study.GetVariable(var2);
				bool NA = v.NA;
				// Same occurrence lookup as the boolean recode: the bracketed number is one-based.
				if (v.dimension > 1)
				{
					int index = var.IndexOf("<");
					int indexF = var.IndexOf(">");
					int i = int.Parse(var.Substring(index + 1, indexF - index - 1)) - 1;
					NA = ((SDBOccurence) v.GetOccurence(i)).NA;
				}
				foreach (ArrayList recType in recodLine.RecodificationValues)
				{
					if (EVariableType.MULTIPLE == v.type)
					{
						// A pair whose lower bound is Int32.MinValue selects a missing source. The
						// bound goes through its string form, so its text must parse as an Int32,
						// or Convert.ToInt32 throws.
						if (NA && System.Int32.MinValue == Convert.ToInt32(recType[0].ToString()))
						{
							m_variable.currentValue.Add(recodLine.ICode);
							m_variable.NA = false;
							break;
						}
						else
						{
							SDBValueRange val = new SDBValueRangeInt(recType[0], recType[1]);
							ArrayList recibidos = (ArrayList)OccOrVar(recodLine.VariableInfo, v);

							for (int i = 0; i < recibidos.Count; i++)
							{
								if (val.isIn(recibidos[i]))
								{
									m_variable.currentValue.Add(recodLine.ICode);
									m_variable.NA = false;
									recibeValue = true;
									break;
								}
							}
							// Multiple sources never reach the switch: a miss tries the next pair
							// and a hit ends the line.
							if (!recibeValue)
								continue;
							else
								break;
						}
					}
					// For the other types, the lower bound alone decides NA selection:
					// Int32.MinValue for simple and base, the "@" plus Study.NA text for text, and
					// NaN for numeric. Otherwise the pair becomes a range tested against the value
					// from OccOrVar.
					SDBValueRange val2 = null;
					switch (v.type)
					{
						case EVariableType.SIMPLE:
						case EVariableType.BASE:
							if (NA && System.Int32.MinValue == Convert.ToInt32(recType[0].ToString()))
							{
								m_variable.currentValue.Add(recodLine.ICode);
								m_variable.NA = false;
								recibeValue = true;
							}
							else
							{
								val2 = new SDBValueRangeInt(recType[0], recType[1]);
							}
							break;

						case EVariableType.TEXT:
							if (NA && ("@" + SDBMessages.GetMessage("Study.NA")) == (string)recType[0])
							{
								m_variable.currentValue.Add(recodLine.ICode);
								m_variable.NA = false;
								recibeValue = true;
							}
							else
							{
								val2 = new SDBValueRangeString(recType[0], recType[1]);
							}
							break;
						case EVariableType.NUMERIC:
							if (NA && Double.IsNaN((double)recType[0]))
							{
								m_variable.currentValue.Add(recodLine.ICode);
								m_variable.NA = false;
								recibeValue = true;
							}
							else
							{
								val2 = new SDBValueRangeNumeric(recType[0], recType[1]);
							}
							break;
					}
					// recibeValue is declared per line, so an NA match ends only this line's
					// pairs.
					if (recibeValue)
						break;

					if (val2.isIn(OccOrVar(recodLine.VariableInfo, v)))
					{
						m_variable.currentValue.Add(recodLine.ICode);
						m_variable.NA = false;
						break;
					}
				}
			}
			
			// NA is derived from the final set rather than kept from the assignments above, so a
			// run with no matching line ends with NA set.
			ArrayToSet(m_variable.currentValue);
			m_variable.NA = (m_variable.currentValue.Count == 0);
		}
	}

	public class SDBFunctionRecodMultipleDim : SDBFunctionRecod
	{
		public SDBFunctionRecodMultipleDim(SDBVariable variable, string line) :
			base(variable, line)
		{
			m_code = EFunctionCode.MULTIPLEDIM;
		}
		/// <summary>
		/// Per-occurrence version of the set recode. The occurrence's set is cleared, and each
		/// matching line adds its ICode. After each pass over the lines, ArrayToSet is applied and
		/// NA is set when the set is empty. NA markers count only for sources with one dimension,
		/// and a dimensioned source without an explicit '&lt;' occurrence is read at the same index
		/// as the target.
		/// </summary>
		protected override void _Run(int index)
		{
			SDBOccurence occ = (SDBOccurence)m_variable.occurences[index];
			occ.currentValue.Clear();

			for (int j = 0; j < occ.size; j++)
			{
				foreach (SDBRecodLine recodLine in m_recodLines)
				{
					string var = recodLine.VariableInfo; //Guarda la variable con el "value"

					string var2 = SDBFunction.VarNameWithoutTitle(var);
					SDBVariable v = m_variable.study.GetVariable(var2);
					foreach (ArrayList recType in recodLine.RecodificationValues)
					{
						if (EVariableType.MULTIPLE != v.type)
						{
							SDBValueRange val = null;
							switch (v.type)
							{
								case EVariableType.SIMPLE:
								case EVariableType.BASE:
									if (v.NA && v.dimension == 1 && int.MinValue == Convert.ToInt32(recType[0].ToString()))
									{
										occ.currentValue.Add(recodLine.ICode);
										occ.NA = false;
									}
									else
									{
										val = new SDBValueRangeInt(recType[0], recType[1]);
									}
									break;
								case EVariableType.TEXT:
									if (v.NA && v.dimension == 1 && ("@" + SDBMessages.GetMessage("Study.NA")) == (string)recType[0])
									{
										occ.currentValue.Add(recodLine.ICode);
										occ.NA = false;
									}
									else
									{
										val = new SDBValueRangeString(recType[0], recType[1]);
									}
									break;
								case EVariableType.NUMERIC:
									if (v.NA && v.dimension == 1 && (Double.IsNaN((double)recType[0])))
									{
										occ.currentValue.Add(recodLine.ICode);
										occ.NA = false;
									}
									else
									{
										val = new SDBValueRangeNumeric(recType[0], recType[1]);
									}
									break;
							}
							// One-dimensional sources and explicit '<' references go through
							// OccOrVar; otherwise the source occurrence at the target's index
							// supplies currentValue[0].
							if (v.dimension == 1 || SDBFunction.VarNameWithoutTitleOccurOK(recodLine.VariableInfo).IndexOf("<") > -1)
							{
								if (val.isIn(OccOrVar(recodLine.VariableInfo, v)))
								{
									occ.currentValue.Add(recodLine.ICode);
									occ.NA = false;
									break;
								}

							}
							else
							{
								SDBOccurence dim = (SDBOccurence) v.GetOccurence(index);
								if (val.isIn(dim.currentValue[0]) && dim.currentValue.Count > 0)
								{
									occ.currentValue.Add(recodLine.ICode);
									occ.NA = false;
									break;
								}
							}

							// Non-multiple sources end here: a hit has already left the pair loop
							// with break, and a miss moves on to the next pair.
							continue;
						}
						// For a multiple source, an Int32.MinValue lower bound selects a missing
						// source that has one dimension.
						if (v.NA && v.dimension == 1 && int.MinValue == Convert.ToInt32(recType[0].ToString()))
						{
							occ.currentValue.Add(recodLine.ICode);
							occ.NA = false;
							break;
						}
						else
						{
							// The breaks below leave only the inner value loops, so later pairs of
							// the same line can add the same code again before ArrayToSet runs.
							SDBValueRangeInt val = new SDBValueRangeInt(recType[0], recType[1]);
							if (v.dimension == 1 || SDBFunction.VarNameWithoutTitleOccurOK(recodLine.VariableInfo).IndexOf("<") > -1)
							{
								for (int i = 0; i < v.currentValue.Count; i++)
								{
									if (val.isIn(OccOrVar(recodLine.VariableInfo, v)))
									{
										occ.currentValue.Add(recodLine.ICode);
										occ.NA = false;
										break;
									}
								}
							}
							else
							{
								SDBOccurence dim = (SDBOccurence) v.GetOccurence(index);
								// A missing occurrence matches a range containing 0 when it is of
								// base type and Int32.MinValue otherwise; a present one matches
								// when any of its values lies in the range.
								if (dim.NA)
								{
									if ((dim.type == EVariableType.BASE && val.isIn(0)) ||
										(dim.type != EVariableType.BASE && val.isIn(int.MinValue))
										)
									{
										occ.currentValue.Add(recodLine.ICode);
										occ.NA = false;
									}

								}
								else
								{
									foreach (int value in dim.currentValue)
									{
										if (val.isIn(value))
										{
											occ.currentValue.Add(recodLine.ICode);
											occ.NA = false;
											break;
										}
									}
								}
							}
						}
					}
				}
				ArrayToSet(occ.currentValue);
				occ.NA = (occ.currentValue.Count == 0);
			}
		}
	}

	public class SDBFunctionRecodSimple : SDBFunctionRecod
	{
		public SDBFunctionRecodSimple(SDBVariable variable, string line) :
			base(variable, line)
		{
			m_code = EFunctionCode.SIMPLE;
		}
		/// <summary>
		/// Single-code recode: the target starts as Int32.MinValue with NA set and takes the ICode
		/// of a matching line. With Unique clear, the first line that matches ends the run. With
		/// Unique set, later lines are still visited, but a match on a multiple source always stops
		/// the run. With no match the target keeps Int32.MinValue and NA.
		/// </summary>
		protected override void _Run()
		{
			m_variable.currentValue[0] = System.Int32.MinValue;
			m_variable.NA = true;
			// Declared outside the line loop, so once a line has matched it stays true for the
			// lines still visited when Unique is set.
			bool recibeValue = false;

			foreach (SDBRecodLine recodLine in m_recodLines)
			{
				string var = recodLine.VariableInfo; //Guarda la variable con el "value"

				string var2 = SDBFunction.VarNameWithoutTitle(var);
				SDBVariable v = m_variable.study.GetVariable(var2);
				bool NA = v.NA;
				if (v.dimension > 1)
				{
					int index = var.IndexOf("<");
					int indexF = var.IndexOf(">");
					int i = int.Parse(var.Substring(index + 1, indexF - index - 1)) - 1;
					NA = ((SDBOccurence) v.GetOccurence(i)).NA;
				}

				foreach (ArrayList recType in recodLine.RecodificationValues)
				{
					if (EVariableType.MULTIPLE == v.type)
					{
						// For a multiple source, a lower bound of Int32.MinValue selects it when
						// missing; otherwise the line matches when any received value lies in the
						// range.
						if (NA && System.Int32.MinValue == Convert.ToInt32(recType[0].ToString()))
						{
							m_variable.currentValue[0] = recodLine.ICode;
							m_variable.NA = false;
							recibeValue = true;
							break;
						}
						else
						{
							SDBValueRange val = new SDBValueRangeInt(recType[0], recType[1]);
							ArrayList recibidos = (ArrayList)OccOrVar(recodLine.VariableInfo, v);

							for (int i = 0; i < recibidos.Count; i++)
							{
								if (val.isIn(recibidos[i]))
								{
									m_variable.currentValue[0] = recodLine.ICode;
									m_variable.NA = false;
									recibeValue = true;
									break;
								}
							}
							if (!recibeValue)
								continue;
							else
								break;
						}
					}
					SDBValueRange val2 = null;
						
					switch (v.type)
					{
						// A missing base source is selected by a lower bound of Int32.MinValue or
						// 0. The break here leaves only the switch, and the recibeValue check
						// after it ends the pair loop.
						case EVariableType.BASE:
							if (NA)
							{
								if (System.Int32.MinValue == Convert.ToInt32(recType[0].ToString()) || Convert.ToInt32(recType[0].ToString()) == 0)
								{
									m_variable.currentValue[0] = recodLine.ICode;
									m_variable.NA = false;
									recibeValue = true;
									break;
								}
								else
								{
									val2 = new SDBValueRangeInt(recType[0], recType[1]);
								}
							}
							else
							{
								val2 = new SDBValueRangeInt(recType[0], recType[1]);
							}
							break;
								
						case EVariableType.SIMPLE:
							if (NA && System.Int32.MinValue == Convert.ToInt32(recType[0].ToString()))
							{
								m_variable.currentValue[0] = recodLine.ICode;
								m_variable.NA = false;
								recibeValue = true;
							}
							else
							{
								val2 = new SDBValueRangeInt(recType[0], recType[1]);
							}
							break;
						case EVariableType.TEXT:
							if (NA && ("@" + SDBMessages.GetMessage("Study.NA")) == (string)recType[0])
							{
								m_variable.currentValue[0] = recodLine.ICode;
								m_variable.NA = false;
								recibeValue = true;
							}
							else
							{
								val2 = new SDBValueRangeString(recType[0], recType[1]);
							}
							break;
								
						case EVariableType.NUMERIC:
							if (NA && (Double.IsNaN((double)recType[0])))
							{
								m_variable.currentValue[0] = recodLine.ICode;
								m_variable.NA = false;
								recibeValue = true;
							}
							else
							{
								val2 = new SDBValueRangeNumeric(recType[0], recType[1]);
							}
							break;
					}
					// When an NA marker matched, val2 was never built, so the range test is
					// skipped.
					if (recibeValue)
						break;

					if (val2.isIn(OccOrVar(recodLine.VariableInfo,v)))
					{
						m_variable.currentValue[0] = recodLine.ICode;
						m_variable.NA = false;
						recibeValue = true;
						break;
					}
				}
				// A match on a multiple source stops the whole run; on other sources it stops only
				// when Unique is clear.
				if (recibeValue)
				{
					if (EVariableType.MULTIPLE == v.type)
						break;
					if (!Unique)
						return;
				}
			}
		}
	}


	public class SDBFunctionRecodSimpleDim : SDBFunctionRecod
	{
		public SDBFunctionRecodSimpleDim(SDBVariable variable, string line) :
			base(variable, line)
		{
			m_code = EFunctionCode.SIMPLEDIM;
		}
		/// <summary>
		/// Per-occurrence single-code recode: the first line with a matching pair writes its ICode
		/// into the occurrence's currentValue[0] and ends the run. Each pair that misses resets the
		/// occurrence to Int32.MinValue with NA set, so with no match the occurrence ends missing.
		/// With no lines, or lines without pairs, it keeps its previous value.
		/// </summary>
		protected override void _Run(int index)
		{
			SDBOccurence occ = (SDBOccurence)m_variable.occurences[index];

			bool recibeValue = false;
			foreach (SDBRecodLine recodLine in m_recodLines)
			{
				string var = recodLine.VariableInfo; //Guarda la variable con el "value"

				string var2 = SDBFunction.VarNameWithoutTitle(var);
				SDBVariable v = m_variable.study.GetVariable(var2);
				foreach (ArrayList recType in recodLine.RecodificationValues)
				{
					if (EVariableType.MULTIPLE != v.type)
					{
						SDBValueRange val = null;
						switch (v.type)
						{
							case EVariableType.BASE:
								// NA markers count only when the source has one dimension; for
								// base, a lower bound of either Int32.MinValue or 0 selects it.
								// The break inside leaves only the switch.
								if (v.NA && v.dimension == 1)
								{
									if (System.Int32.MinValue == Convert.ToInt32(recType[0].ToString()) || Convert.ToInt32(recType[0].ToString()) == 0)
									{
										occ.currentValue[0] = recodLine.ICode;
										occ.NA = false;
										recibeValue = true;
										break;
									}
									else
									{
										val = new SDBValueRangeInt(recType[0], recType[1]);
									}
								}
								else
								{
									val = new SDBValueRangeInt(recType[0], recType[1]);
								}
								break;

							case EVariableType.SIMPLE:
								if (v.NA && v.dimension == 1 && int.MinValue == Convert.ToInt32(recType[0].ToString()))
								{
									occ.currentValue[0] = recodLine.ICode;
									occ.NA = false;
									recibeValue = true;
								}
								else
								{
									val = new SDBValueRangeInt(recType[0], recType[1]);
								}
								break;
							case EVariableType.TEXT:
								if (v.NA && v.dimension == 1 && ("@" + SDBMessages.GetMessage("Study.NA")) == (string)recType[0])
								{
									occ.currentValue[0] = recodLine.ICode;
									occ.NA = false;
									recibeValue = true;
								}
								else
								{
									val = new SDBValueRangeString(recType[0], recType[1]);
								}
								break;
							case EVariableType.NUMERIC:
								if (v.NA && v.dimension == 1 && Double.IsNaN((double)recType[0]))
								{
									occ.currentValue[0] = recodLine.ICode;
									occ.NA = false;
									recibeValue = true;
								}
								else
								{
									val = new SDBValueRangeNumeric(recType[0], recType[1]);
								}
								break;
						}
						if (recibeValue)
							break;

						// One-dimensional sources and explicit '<' references use OccOrVar; other
						// dimensioned sources are compared at the target's own index through
						// currentValue[0].
						if (v.dimension == 1 || SDBFunction.VarNameWithoutTitleOccurOK(recodLine.VariableInfo).IndexOf("<") > -1)
						{
							if (val.isIn(OccOrVar(recodLine.VariableInfo, v)))
							{
								occ.currentValue[0] = recodLine.ICode;
								occ.NA = false;
								recibeValue = true;
								break;
							}
						}
						else
						{
							SDBVariable dim = v.GetOccurence(index);
							if (val.isIn(dim.currentValue[0]))
							{
								occ.currentValue[0] = recodLine.ICode;
								occ.NA = false;
								recibeValue = true;
								break;
							}

						}
						if (!recibeValue)
						{
							occ.currentValue[0] = System.Int32.MinValue;
							occ.NA = true;
						}
						continue;
					}
					// For a multiple source, an Int32.MinValue lower bound selects a missing
					// one-dimensional source; otherwise any received value in the range is a hit.
					if (v.NA && v.dimension == 1 && int.MinValue == Convert.ToInt32(recType[0].ToString()))
					{
						occ.currentValue[0] = recodLine.ICode;
						occ.NA = false;
						recibeValue = true;
						break;
					}
					else
					{
						SDBValueRangeInt val = new SDBValueRangeInt(recType[0], recType[1]);
						if (v.dimension == 1 || SDBFunction.VarNameWithoutTitleOccurOK(recodLine.VariableInfo).IndexOf("<") > -1)
						{
							ArrayList recibidos = (ArrayList)OccOrVar(recodLine.VariableInfo, v);
							for (int i = 0; i < recibidos.Count; i++)
							{
								if (val.isIn(recibidos[i]))
								{
									occ.currentValue[0] = recodLine.ICode;
									occ.NA = false;
									recibeValue = true;
									break;

								}
							}
						}
						else
						{
							SDBVariable dim = v.GetOccurence(index);
							// A source occurrence with no values is matched through a marker, 0
							// for base type and Int32.MinValue otherwise, so the range itself must
							// contain that marker.
							if (dim.currentValue.Count == 0)
							{
								if ((dim.type == EVariableType.BASE && val.isIn(0)) ||
									(dim.type != EVariableType.BASE && val.isIn(int.MinValue))
									)
								{
									occ.currentValue[0] = recodLine.ICode;
									occ.NA = false;
									recibeValue = true;
									break;
								}
							}
							else
							{
								for (int i = 0; i < dim.currentValue.Count; i++)
								{
									if (val.isIn(dim.currentValue[i]))
									{
										occ.currentValue[0] = recodLine.ICode;
										occ.NA = false;
										recibeValue = true;
										break;
									}
								}
							}
							if (recibeValue)
								break;
						}
					}
					if (!recibeValue)
					{
						occ.currentValue[0] = System.Int32.MinValue;
						occ.NA = true;
					}
				}
				// The first matching line ends the run, and lines after it are not evaluated for
				// this occurrence.
				if (recibeValue)
					break;
			}
		}
	}
}
