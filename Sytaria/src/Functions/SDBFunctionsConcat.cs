/*
 * Fills the occurrences of a multi-occurrence variable, slot by slot, from an ordered list of
 * other study variables named in m_varsConcat. The base class keeps that list and an update-titles
 * flag. Parameters reports which names resolve in the study, and PrivateBuild checks that every
 * name does. Both values round-trip through the function/varsConcat/concat XML shape that ToXML
 * writes and Load reads. Each of the four subclasses sets its own code and, in _Run, flattens the
 * list into one slot per target occurrence, then initializes the occurrence at the given index
 * from its slot with its own variable type.
 */
using System;
using System.Collections;
using System.Xml;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
	//===========================================================================
	/// <summary>
	/// Base class of the functions that concatenate variables into the occurences of a variable.
	/// </summary>
	public class SDBFunctionConcat : SDBFunction
	{
		// ==================================================================
		#region Declarations
		protected ArrayList m_varsConcat = new ArrayList();
		/// <summary>
		/// Defaults to true for a new function; _Run passes it to InitFromForConcat and ToXML
		/// writes it as "1" or "0".
		/// </summary>
		protected bool m_updateTitles = true;
		/// <summary>
		/// Text given to the constructor and exposed by the line property; ToXML does not write it
		/// and Load does not restore it.
		/// </summary>
		protected string m_line = "";
		#endregion
		#region Constructors
		/// <summary>
		/// Every concat function reports the name "Concat" and the CONCAT type; subclasses only add
		/// their m_code.
		/// </summary>
		public SDBFunctionConcat(SDBVariable variable, string line) : base(variable)
		{
			m_line = line;
			m_name = "Concat";
			m_type = EFunctionType.CONCAT;
		}

		#endregion
		#region Features
		/// <summary>
		/// Resolves each listed name in the owning variable's study. A found variable is added to
		/// used under its name, unless that key is already there, so repeated names do not make
		/// Hashtable.Add throw. A name with no variable goes to AddNotFound.
		/// </summary>
		public override void Parameters(Hashtable used, Hashtable notFound)
		{
			foreach(string s in this.m_varsConcat)
			{
				SDBVariable v = m_variable.study.GetVariable(s);
				if(v != null)
				{	
					if(!used.Contains(v.name))
						used.Add(v.name,v);
				}
				else
					AddNotFound(notFound,s);
			}
		}

		/// <summary>
		/// Writes a function element whose type and code attributes are the enum values as 16-bit
		/// integer text. Inside it, a varsConcat element holds one concat element per name, in list
		/// order, so Load rebuilds the same order.
		/// </summary>
		public override void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("function");
			xmlWriter.WriteAttributeString("type",((Int16)m_type).ToString());
			xmlWriter.WriteAttributeString("code",((Int16)m_code).ToString());			
			xmlWriter.WriteAttributeString("updateTitles",m_updateTitles?"1":"0");			

			
			xmlWriter.WriteStartElement("varsConcat");
			
			foreach(string s in m_varsConcat)
			{
				xmlWriter.WriteStartElement("concat");
				xmlWriter.WriteAttributeString("var",s);
				xmlWriter.WriteEndElement();				
			}
			
			xmlWriter.WriteEndElement();
			xmlWriter.WriteEndElement();						
		}

		/// <summary>
		/// Restores only the flag and the name list, replacing the list rather than appending to
		/// it; the type and code attributes written by ToXML are not read here.
		/// </summary>
		public override void Load(XmlNode xmlFunction)
		{			
			this.m_updateTitles = SDBXmlReader.GetBool(xmlFunction,"updateTitles");
			this.m_varsConcat = LoadVarsConcat(xmlFunction["varsConcat"]);
		}

		/// <summary>
		/// Takes the var attribute of every child node in document order, whatever the element is
		/// called. The node must not be null, because its ChildNodes is read directly.
		/// </summary>
		protected ArrayList LoadVarsConcat(XmlNode xmlVarsConcat)
		{
			ArrayList varsConcat = new ArrayList();
			foreach(XmlNode concat in xmlVarsConcat.ChildNodes)
			{
				varsConcat.Add(SDBXmlReader.GetString(concat,"var"));
			}
			return varsConcat;
		}
		public override string ToString()
		{
			return this.m_name;
		}
		/// <summary>
		/// Succeeds only when the list holds at least one name and every name resolves in the
		/// study. An empty list returns false, and so does the first unknown name.
		/// </summary>
		protected override bool PrivateBuild()
		{			
			if(m_varsConcat.Count > 0)
			{			
				foreach(string s in m_varsConcat)
				{
					if(this.m_variable.study.GetVariable(s) == null)
						return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// The cast requires from to be a concat function. The list is assigned by reference, so
		/// afterwards both functions share one ArrayList and a change made through either is seen
		/// by the other.
		/// </summary>
		public override void InitFrom(SDBFunction from)
		{
			SDBFunctionConcat source = (SDBFunctionConcat)from;
			base.InitFrom(from);
			this.m_varsConcat = source.m_varsConcat;
			this.m_updateTitles = source.m_updateTitles;
		}
		#endregion

		#region Properties
		public string line
		{
			get{return this.m_line;}		
		}
		/// <summary>
		/// The setter replaces the list object itself; code still holding the old list keeps that
		/// one.
		/// </summary>
		public ArrayList VarsConcat
		{
			get{return this.m_varsConcat;}
			set{this.m_varsConcat = value;}
		}

		public bool UpdateTitles
		{
			get{return this.m_updateTitles;}
			set{this.m_updateTitles = value;}
		}
		#endregion

	}

	//===========================================================================
	/// <summary>
	/// SDBFunctionConcatMultipleDim
	/// -----------------
	/// Class to handle functions attached to variables.
	/// </summary>
	public class SDBFunctionConcatMultipleDim : SDBFunctionConcat
	{
		// ==================================================================
		#region Constructors

		public SDBFunctionConcatMultipleDim(SDBVariable variable, string line) : base(variable,line)
		{
			m_code = EFunctionCode.MULTIPLEDIM;			
		}
		#endregion			
		#region Features
		/// <summary>
		/// Flattens the names into slots. A name containing "&lt;" after
		/// VarNameWithoutTitleOccurOK, or a variable of dimension 1, fills one slot with the
		/// variable found for it. Any other variable fills one slot per occurrence, in occurrence
		/// order. For example, a target of dimension 5 with names A (dimension 3), B (dimension 1)
		/// and C&lt;2&gt; gives A's three occurrences, then B, then C&lt;2&gt;. That is a count of
		/// 5, so index 3 takes B.
		/// </summary>
		protected override void _Run(int index)
		{
			int count = 0;			
			ArrayList varsUsedList = new ArrayList();
			if(this.VarsConcat.Count > 0)
			{				
				foreach(string s in this.m_varsConcat)
				{
					SDBVariable varUsed = m_variable.study.GetVariable(s);				
					if(varUsed.dimension == 1 || (SDBFunction.VarNameWithoutTitleOccurOK(s).IndexOf("<") > -1))
					{
						varsUsedList.Add(varUsed);
						count++;
					}
					else
					{
						for(int i = 0; i < varUsed.dimension; i++)
						{
							varsUsedList.Add((SDBVariable)varUsed.occurences[i]);
						}
						count += varUsed.dimension;
					}
				}
				// If the slots do not add up to the target's dimension, the occurrence is left
				// unchanged. If they match, index is expected to lie within 0..dimension-1.
				if(count != m_variable.dimension)
					return;
				
			    SDBOccurence occCopied = (SDBOccurence)m_variable.occurences[index];
				// The occurrence at index is initialized from the slot with the same index, as
				// MULTIPLE, with the update-titles flag.
				SDBVariable variableConcatOCC = (SDBVariable)varsUsedList[index];


				((SDBOccurence)m_variable.occurences[index]).InitFromForConcat(variableConcatOCC,this.UpdateTitles,EVariableType.MULTIPLE);		
			}
		}
		#endregion
	}

	//===========================================================================
	/// <summary>
	/// SDBFunctionConcatNumericDim
	/// -----------------
	/// Class to handle functions attached to variables.
	/// </summary>
	public class SDBFunctionConcatNumericDim : SDBFunctionConcat
	{
		// ==================================================================
		#region Constructors

		public SDBFunctionConcatNumericDim(SDBVariable variable, string line) : base(variable,line)
		{
			m_code = EFunctionCode.NUMERICDIM;			
		}
		#endregion			
		#region Features
		/// <summary>
		/// Same slot flattening and dimension check as the MULTIPLE variant; here the occurrence
		/// type passed on is NUMERIC.
		/// </summary>
		protected override void _Run(int index)
		{
			int count = 0;			
			ArrayList varsUsedList = new ArrayList();
			if(this.VarsConcat.Count > 0)
			{				
				foreach(string s in this.m_varsConcat)
				{
					SDBVariable varUsed = m_variable.study.GetVariable(s);				
					if(varUsed.dimension == 1 || (SDBFunction.VarNameWithoutTitleOccurOK(s).IndexOf("<") > -1))
					{
						varsUsedList.Add(varUsed);
						count++;
					}
					else
					{
						for(int i = 0; i < varUsed.dimension; i++)
						{
							varsUsedList.Add((SDBVariable)varUsed.occurences[i]);
						}
						count += varUsed.dimension;
					}
				}
				if(count != m_variable.dimension)
					return;
				
			    SDBOccurence occCopied = (SDBOccurence)m_variable.occurences[index];
				SDBVariable variableConcatOCC = (SDBVariable)varsUsedList[index];


				((SDBOccurence)m_variable.occurences[index]).InitFromForConcat(variableConcatOCC,this.UpdateTitles,EVariableType.NUMERIC);		
			}
		}
		#endregion
	}

	//===========================================================================
	/// <summary>
	/// SDBFunctionConcatSimpleDim
	/// -----------------
	/// Class to handle functions attached to variables.
	/// </summary>
	public class SDBFunctionConcatSimpleDim : SDBFunctionConcat
	{
		// ==================================================================
		#region Constructors

		public SDBFunctionConcatSimpleDim(SDBVariable variable, string line) : base(variable,line)
		{
			m_code = EFunctionCode.SIMPLEDIM;			
		}
		#endregion			
		#region Features
		/// <summary>
		/// Same flattening and check again, passing SIMPLE as the occurrence type.
		/// </summary>
		protected override void _Run(int index)
		{
			int count = 0;			
			ArrayList varsUsedList = new ArrayList();
			if(this.VarsConcat.Count > 0)
			{				
				foreach(string s in this.m_varsConcat)
				{
					SDBVariable varUsed = m_variable.study.GetVariable(s);				
					if(varUsed.dimension == 1 || (SDBFunction.VarNameWithoutTitleOccurOK(s).IndexOf("<") > -1))
					{
						varsUsedList.Add(varUsed);
						count++;
					}
					else
					{
						for(int i = 0; i < varUsed.dimension; i++)
						{
							varsUsedList.Add((SDBVariable)varUsed.occurences[i]);
						}
						count += varUsed.dimension;
					}
				}
				if(count != m_variable.dimension)
					return;
				
			    SDBOccurence occCopied = (SDBOccurence)m_variable.occurences[index];
				SDBVariable variableConcatOCC = (SDBVariable)varsUsedList[index];


				((SDBOccurence)m_variable.occurences[index]).InitFromForConcat(variableConcatOCC,this.UpdateTitles,EVariableType.SIMPLE);		
			}
		}
		#endregion
	}

	//===========================================================================
	/// <summary>
	/// SDBFunctionConcatTextDim
	/// -----------------
	/// Class to handle functions attached to variables.
	/// </summary>
	public class SDBFunctionConcatTextDim : SDBFunctionConcat
	{
		// ==================================================================
		#region Constructors

		public SDBFunctionConcatTextDim(SDBVariable variable, string line) : base(variable,line)
		{
			m_code = EFunctionCode.SIMPLEDIM;			
		}
		#endregion			
		#region Features
		/// <summary>
		/// Same flattening and check, passing TEXT as the occurrence type.
		/// </summary>
		protected override void _Run(int index)
		{
			int count = 0;			
			ArrayList varsUsedList = new ArrayList();
			if(this.VarsConcat.Count > 0)
			{				
				foreach(string s in this.m_varsConcat)
				{
					SDBVariable varUsed = m_variable.study.GetVariable(s);				
					if(varUsed.dimension == 1 || (SDBFunction.VarNameWithoutTitleOccurOK(s).IndexOf("<") > -1))
					{
						varsUsedList.Add(varUsed);
						count++;
					}
					else
					{
						for(int i = 0; i < varUsed.dimension; i++)
						{
							varsUsedList.Add((SDBVariable)varUsed.occurences[i]);
						}
						count += varUsed.dimension;
					}
				}
				if(count != m_variable.dimension)
					return;
				
			    SDBOccurence occCopied = (SDBOccurence)m_variable.occurences[index];
				SDBVariable variableConcatOCC = (SDBVariable)varsUsedList[index];


				((SDBOccurence)m_variable.occurences[index]).InitFromForConcat(variableConcatOCC,this.UpdateTitles,EVariableType.TEXT);		
			}
		}
		#endregion
	}
}
