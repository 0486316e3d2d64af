/*
 * Provides the shared base for study functions that fill a variable's values, and a factory that
 * picks a concrete function from a function type, the variable's type and its dimension. A
 * function is created through newFunction, prepared with Build, and executed through one of the
 * Run overloads. Build copies the variable's level and base variable and then calls the subclass's
 * PrivateBuild. Run walks each occurrence of a multi-dimension variable, or the single variable,
 * skips those whose base is NA, and hands the work to the _Run overloads, which all funnel into
 * the subclass's versions taking a line and a shift. Helpers parse variable references of the form
 * name, name[n] or name<n> followed by a quoted title, and read current values from a variable or
 * one of its occurrences.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using Sytaria.Study;

namespace Sytaria.Functions
{
	public abstract class SDBFunction : IList
	{
		/// <summary>
		/// Orders boxed ints ascending and puts nulls first, with two nulls counted as equal; any
		/// other element type fails the cast with InvalidCastException.
		/// </summary>
		public class IntComparer : IComparer
		{
			int IComparer.Compare(Object x, Object y)  
			{
                if ((x != null) && (y != null))
                    return ((int)x).CompareTo((int)y);

                if (x==null)
                    if (y==null)
						return 0;
                    else
						return -1;

                if (y==null)
                    return 1;

				return 0;
			}
		}
		
		protected EFunctionType m_type;
		protected EFunctionCode m_code;
		protected Sytaria.Study.SDBVariable m_variable;
		/// <summary>
		/// Base variable captured from the variable at Build; while it is null every variable and
		/// occurrence is processed, so Build must run before Run for the NA checks to take effect.
		/// </summary>
		protected Sytaria.Study.SDBVariable m_vBase;
		protected string m_name;
	    /// <summary>
	    /// Level copied from the variable at Build; isToRun matches it against the current level,
	    /// with 0 meaning every level.
	    /// </summary>
	    protected int m_level;
		/// <summary>
		/// Set by a subclass when its build fails; while it is null, GetBuildError falls back to a
		/// generic message.
		/// </summary>
		protected string m_buildError;

		public int level 
		{
			get{ return m_level; }
		}

        public EFunctionType type
	    {
		    get
		    {
			    return m_type;
		    }
	    }

        public EFunctionCode Code
	    {
		    get
		    {
			    return m_code;
		    }
	    }

		public SDBVariable variable
		{
			get{ return m_variable; }
			set{ m_variable = value; }
		}

		/// <summary>
		/// Type and code start as NONE and the name as empty; concrete functions set their own type
		/// and code.
		/// </summary>
		public SDBFunction(SDBVariable variable)
		{
			m_type = EFunctionType.NONE;
			m_code = EFunctionCode.NONE;
			m_variable = variable;
			m_name = "";
		}

		abstract protected bool PrivateBuild();
		/// <summary>
		/// Copies the variable's level and base variable into this function before the subclass's
		/// PrivateBuild runs, so PrivateBuild and the later isToRun and isToProcess calls see
		/// current values; returns whatever PrivateBuild returns.
		/// </summary>
		public bool Build()
		{
			//updated the level from the variable
			m_level = m_variable.level;
			if (m_variable!=null)
			{
				m_vBase = m_variable.baseVariable;
			}
			return PrivateBuild();
		}

		public string GetBuildError()
		{
			// Returns the subclass's own message when one was set, else the catalog message under
			// the function-parameters key.
			return m_buildError ?? Sytaria.Misc.SDBMessages.GetMessage("SDBStudy.Errors.FunctionParameters");
		}

		/// <summary>
		/// Base version only empties both tables, so a function with no parameters reports none;
		/// AddNotFound and AddOptionalParameter are the helpers for filling them.
		/// </summary>
		public virtual void Parameters(Hashtable used, Hashtable notFound)
		{
			used.Clear();
			notFound.Clear();
		}

		/// <summary>
		/// Trims the name and stores it as both key and value; null, blank and already listed names
		/// are ignored, so each missing name appears once.
		/// </summary>
		public void AddNotFound(Hashtable notFound, string name)			
		{
			if (name!=null)
			{
				name=name.Trim();
				if (
					name.Length>0 && 
					!notFound.Contains(name))
					notFound.Add(name,name);
			}
		}

		/// <summary>
		/// Registers a variable given by name as used, or reports it as not found; an empty name is
		/// a constant and registers nothing.
		/// </summary>
		protected void AddOptionalParameter(string varName, Hashtable used, Hashtable notFound)
		{
			if(null == varName || 0 == varName.Length)
				return;
			// The title and any [n] suffix are cut off before lookup, so the variable is found by
			// its bare name.
			string name = VarNameWithoutTitle(varName);
			SDBVariable var = m_variable.study.GetVariable(name);
			// A missing variable is reported under the stripped name; a found one is keyed by its
			// own name, so the same variable reached through differently written references is
			// added only once.
			if(null == var)
				AddNotFound(notFound, name);
			else if(false == used.Contains(var.name))
				used.Add(var.name, var);
		}

		/// <summary>
		/// Pass 0 selects input variables and any other pass the rest, and a function runs only at
		/// its own level or, when its level is 0, at every level; for example a non-input variable
		/// at level 2 runs on pass 1 at level 2 but not at level 3.
		/// </summary>
		public virtual bool isToRun(int level, int pass)
		{
			if (pass==0)
			{
				return (
					m_variable.IsInputVariable && 
					(m_level == level || m_level == 0));
			}
			else
			{
				return (
					!m_variable.IsInputVariable && 
					(m_level == level || m_level == 0));
			}
		}

		/// <summary>
		/// Indicate whether this function in this variable should be processed or not, given the value of its occurence.
		/// 
		/// A function should only be processed if its variable base is present, 
		/// i.e its occurence is different from NA. 
		/// </summary>
		/// <returns></returns>
		protected bool isToProcess(SDBVariable vBase)
		{
			// A missing base never blocks processing.
			return (vBase==null || !vBase.NA);
		}
		/// <summary>
		/// With no base, or a base of more than one occurrence, the whole variable is processed;
		/// otherwise the base's NA flag decides.
		/// </summary>
		protected virtual bool isToProcess()
		{
			if (m_vBase==null)
				return true;
			if (m_vBase.dimension>1)
				return true;
			return isToProcess(m_vBase);
		}
		/// <summary>
		/// Per-occurrence check used when the variable has several occurrences: a base with one
		/// occurrence, or a dimension below one, is tested as a whole, while a multi-occurrence
		/// base is tested at the same index, so such a base needs at least as many occurrences as
		/// the variable; for example occurrence 2 of the variable is skipped when occurrence 2 of
		/// its base is NA.
		/// </summary>
		protected virtual bool isToProcess(int index)
		{
			if (m_vBase!=null)
			{
				if (m_vBase.dimension==1)
				{
					return isToProcess(m_vBase);
				}
				else if (m_vBase.dimension>1)
				{
					return isToProcess((SDBVariable)m_vBase.occurences[index]);
				}
				else
				{
					return isToProcess(m_vBase);
				}
			}
			return true;
		}

		/// <summary>
		/// Runs the function over each occurrence whose base is present, or over the whole
		/// variable, with no input line; any exception is logged together with the variable's name
		/// and then rethrown to the caller.
		/// </summary>
		public void Run()
		{
			try
			{
				if (m_variable.dimension>1)
				{
					for (int occur=0;occur<m_variable.dimension;occur++)
						if (isToProcess(occur)) 	// Indicate whether this function in this variable occurence should be processed or not, given the value of its occurence.
						{
							_Run(occur);
						}
				}
				else
				{
					if (isToProcess())	// Indicate whether this function in this variable should be processed or not, given the value of its occurence.
					{
						_Run();
					}
				}
			}
			catch(Exception e)
			{
				m_variable.study.LogError(e.ToString());
                m_variable.study.LogKeyValue("Variable.Name", m_variable.name);
				throw e;
			}
		}
		
		/// <summary>
		/// Same walk as Run() but passes the input line to each _Run call; an exception is logged
		/// without the variable name and rethrown.
		/// </summary>
		public void Run(string line)
		{
			try
			{
				if (m_variable.dimension>1)
				{
					for (int occur=0;occur<m_variable.dimension;occur++)
						if (isToProcess(occur))
						{
							_Run(occur,line);
						}
				}
				else
				{
					if (isToProcess())		// Indicate whether this function in this variable should be processed or not, given the value of its occurence.
					{
						_Run(line);
					}
				}
			}
			catch(Exception e)
			{
				m_variable.study.LogError(e.ToString());
				throw e;
			}
		}
		
		/// <summary>
		/// Like Run(string), with a shift forwarded to the subclass; unlike the other Run
		/// overloads, each occurrence or variable skipped because its base is NA is itself marked
		/// NA, so the NA state spreads from the base to this variable.
		/// </summary>
		public void Run(string line, int shift)
		{
			try
			{
				if (m_variable.dimension>1)
				{
					for (int occur=0;occur<m_variable.dimension;occur++)
					{
						if (isToProcess(occur))
						{
							_Run(occur,line,shift);
						}
						else
						{
							// The occurrence at the loop's index is marked, so the variable's
							// occurrences list must hold dimension entries.
							SDBVariable v = (SDBVariable)(m_variable.occurences[occur]);
							v.NA = true;
						}
					}
				}
				else
				{
					if (isToProcess())		// Indicate whether this function in this variable should be processed or not, given the value of its occurence.
					{
						_Run(line,shift);
					}
					else
					{
						m_variable.NA = true;
					}
				}
			}
			catch(Exception e)
			{
				m_variable.study.LogError(e.ToString());
				throw e;
			}
		}

		public virtual void ApplyBase()
		{
		}

		/// <summary>
		/// The _Run overloads without an occurrence forward to _Run(line, shift) and those with one
		/// to _Run(occurrence, line, shift), filling a missing line with null and a missing shift
		/// with 0, so a subclass only has to override those two ends.
		/// </summary>
		protected virtual void _Run()
		{
			_Run(null,0);
		}

		protected virtual void _Run(int occurence)
		{
			_Run(occurence,null,0);
		}

		protected virtual void _Run(string line)
		{
			_Run(line, 0);
		}

		protected virtual void _Run(int occurence, string line)
		{
			_Run(occurence,line,0);
		}

		/// <summary>
		/// A subclass must override this to do any work on a single-dimension variable; the base
		/// version only shows a message box and returns.
		/// </summary>
		protected virtual void _Run(string line, int shift)
		{
			MessageBox.Show("_Run(string line, int shift) should never be called");
			return;
		}

		/// <summary>
		/// Same rule for multi-occurrence variables: the base version only shows a message box and
		/// returns.
		/// </summary>
		protected virtual void _Run(int occurence, string line, int shift)
		{
			MessageBox.Show("_Run(int occurence, string line, int shift) should never be called");
			return;
		}

	    /// <summary>
	    /// Serialises through the virtual ToXML(XmlWriter) into a memory stream and reads it back
	    /// as text; the writer is flushed before the stream is rewound so buffered output reaches
	    /// the stream, and any exception yields an empty string.
	    /// </summary>
	    public string ToXML()
	    {
		    string s="";
		    try
		    {
			    using (MemoryStream stream = new MemoryStream())
			    {
				    XmlTextWriter xmlTextWriter;
				    xmlTextWriter = new XmlTextWriter(new StreamWriter(stream));
				    this.ToXML(xmlTextWriter);
				    xmlTextWriter.Flush();
				    stream.Position = 0;
				    using (StreamReader reader = new StreamReader(stream))
				    {
					    s = reader.ReadToEnd();
				    }
			    }
		    }
		    catch(Exception ){}
		    return s;
	    }

		/// <summary>
		/// Base version writes nothing, so ToXML() returns an empty string unless a subclass
		/// overrides this.
		/// </summary>
		public virtual void ToXML(XmlWriter xmlWriter)
		{
		}

		public virtual void Load(XmlNode xmlFunction)
		{
		}
		
		#region IList
		/// <summary>
		/// The list members keep no elements: Count is 0, the indexer and enumerator return null,
		/// IndexOf and Add return 0, and changes are ignored.
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public object this[int index]
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public void RemoveAt(int index)
		{
		}

		public void Insert(int index, object value)
		{
		}

		public void Remove(object value)
		{
		}

		public bool Contains(object value)
		{
			return false;
		}

		public void Clear()
		{
		}

		public int IndexOf(object value)
		{
			return 0;
		}

		public int Add(object value)
		{
			return 0;
		}
		#endregion 

		#region ICollection
		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		public int Count
		{
			get
			{
				return 0;
			}
		}

		public void CopyTo(Array array, int index)
		{
		}

		public Object SyncRoot
		{
			get
			{
				return null;
			}
		}
		#endregion 

		#region IEnumerable
		public System.Collections.IEnumerator GetEnumerator()
		{
			return null;
		}
		#endregion

		#region Array functions
		/// <summary>
		/// Sorts the list, drops nulls, zeros, int.MinValue and repeats, and compacts it in place.
		/// For example, {3, null, 0, 1, 3} becomes {1, 3}.
		/// </summary>
		protected void ArrayToSet(ArrayList a)
		{
			// Sorting first brings nulls to the front and equal values together, so comparing each
			// value with the last one kept is enough to drop repeats.
			a.Sort(new IntComparer());

			int target = 0;
			
			// target counts kept values and is never ahead of index, so values are compacted
			// forward in place; for example {5, int.MinValue, 2, 2} sorts to {int.MinValue, 2, 2,
			// 5}, keeps 2 and 5 in slots 0 and 1, and target ends at 2.
			for(int index=0;index<a.Count;index++)
			{
				if (a[index]!=null)
				{
					// Zeros and int.MinValue are dropped as well.
					if (((int)a[index]!=0) && 	 
						((int)a[index]!=int.MinValue))
					{
						if (target>0) 
						{
							if ((int)a[index]!=((int)a[target-1]))
							{
								a[target] = a[index];
								target++;
							}
						}
						else
						{
							a[target] = a[index];
							target++;
						}
					}
				}
			}
			// Slots past the kept values are then removed from the end of the list.
			while (target<a.Count)
				a.RemoveAt(target);
		}
		#endregion 

		/// <summary>
		/// Base version only copies the source's variable; overrides can copy more state for Clone.
		/// </summary>
		public virtual void InitFrom(SDBFunction from)
		{
			m_variable = from.variable;
		}

		public SDBFunction Clone() 
		{
			// MemberwiseClone copies fields shallowly, so reference fields are shared with the
			// source unless an InitFrom override replaces them.
			SDBFunction sdbCloned = (SDBFunction)this.MemberwiseClone();
			sdbCloned.InitFrom(this);
			return sdbCloned;
		}

		/// <summary>
		/// Returns the text before the first space, '[' or '&lt;', or the whole string when none
		/// occurs; for example Q1[3] "Brand" and Q1&lt;2&gt; both give Q1, a leading space or null
		/// gives an empty string, and a non-string argument fails the cast.
		/// </summary>
		public static string VarNameWithoutTitle(Object varNameAndTitle)
		{
			if (varNameAndTitle==null)
				return "";

			string s = (string)varNameAndTitle;
			string[] tokens;
			char[] delimiters = " [<".ToCharArray();
			if ((s.IndexOf(" ")>-1) || 
				(s.IndexOf("[")>-1) ||
				(s.IndexOf("<")>-1))
			{
				tokens = s.Split(delimiters);
			}
			else
				return s;

			return tokens[0];
		}

		/// <summary>
		/// Like VarNameWithoutTitle but keeps an occurrence suffix, since only a space or '[' ends
		/// the name: Q1&lt;2&gt; "Brand" gives Q1&lt;2&gt;, and the result is trimmed.
		/// </summary>
		public static string VarNameWithoutTitleOccurOK(Object varNameAndTitle)
		{
			if (varNameAndTitle==null)
				return "";

			string s = (string)varNameAndTitle;
			string[] tokens;
			char[] delimiters = " [".ToCharArray();
			if ((s.IndexOf(" ")>-1) || 
				(s.IndexOf("[")>-1))
			{
				tokens = s.Split(delimiters);
			}
			else
				return s;

			return tokens[0].Trim();
		}

		/// <summary>
		/// Rebuilds the display form of a reference, or returns null when the variable is unknown.
		/// For a multi-occurrence variable with a 1-based &lt;n&gt; suffix the input comes back
		/// with that occurrence's title in quotes, so Q1&lt;2&gt; becomes Q1&lt;2&gt; "Second" when
		/// occurrence 2 is titled Second; otherwise the name gets [dimension] when there are
		/// several occurrences and is followed by the variable's title, as in Q1[3] "Brand".
		/// </summary>
		public static string VarNameAndTitle(string varNameWithoutTitle, SDBStudy study)
		{
			string varNameAndTitle=null;
			string varName = SDBFunction.VarNameWithoutTitle(varNameWithoutTitle);

			SDBVariable v = study.GetVariable(varName);
			if (v!=null)
			{
				if (v.dimension > 1)
				{
					if (varNameWithoutTitle.IndexOf("<") > -1)
					{
						int debut = varNameWithoutTitle.IndexOf("<");
						int fin = varNameWithoutTitle.IndexOf(">");
						// The number between '<' and the first '>' is 1-based; it must parse as an
						// integer and index an existing occurrence, or Substring, Parse or the
						// list access throws.
						int occurenceIndex = int.Parse(varNameWithoutTitle.Substring((debut + 1), ((fin) - (debut) - 1)))-1;
						SDBOccurence occ = (SDBOccurence)v.occurences[occurenceIndex];
						varNameAndTitle = varNameWithoutTitle;
						string titleOccurence=occ.title;
						if ("" != titleOccurence && null != titleOccurence)
						{
							varNameAndTitle = varNameAndTitle + " \"" + titleOccurence + "\"";
						}
						return varNameAndTitle;
					}
					else
					{
						varNameAndTitle = v.name + "[" + v.dimension.ToString() + "]";
					}
				}
				else
				{
					varNameAndTitle = v.name;
				}

				if ("" != v.title)
					varNameAndTitle = varNameAndTitle + " \"" + v.title + "\"";
			}

			return varNameAndTitle;
		}

		/// <summary>
		/// Returns the current value of the variable, or of one occurrence when the name part
		/// carries a 1-based &lt;n&gt;: the whole ArrayList for a MULTIPLE variable, else its first
		/// element, which requires the list to be non-empty.
		/// </summary>
		protected Object OccOrVar(string varInfo, SDBVariable v)
		{
			ArrayList values = new ArrayList();
			// Checking the stripped name means a '<' inside the title after a space does not count
			// as an occurrence suffix.
			if (VarNameWithoutTitleOccurOK(varInfo).IndexOf("<") > -1)
			{
				int debut = varInfo.IndexOf("<");
				int fin = varInfo.IndexOf(">");
				int occNumber = int.Parse(varInfo.Substring((debut + 1), ((fin) - (debut) - 1))) - 1;

				values = ((SDBOccurence)v.GetOccurence(occNumber)).currentValue;

				if (v.type == EVariableType.MULTIPLE)
					return values;
				else
					return values[0];
			}
			else
			{
				values = v.currentValue;
				
				if (v.type == EVariableType.MULTIPLE)
					return values;
				else
					return values[0];
			}
		}

		/// <summary>
		/// Gives null for a null value or for the list a MULTIPLE variable returns; any other value
		/// must be a string or the cast fails.
		/// </summary>
		protected string OccOrVarString(string var, SDBVariable v)
		{
			Object o = OccOrVar(var, v);
			if (o == null || o.GetType().Name.Equals("ArrayList"))
				return null;
			return (string)o;
		}

		/// <summary>
		/// Gives int.MinValue for a MULTIPLE list, the same value ArrayToSet discards; a null value
		/// makes GetType throw NullReferenceException, and a non-int value fails the unboxing.
		/// </summary>
		protected int OccOrVarInt(string var, SDBVariable v)
		{
			Object o = OccOrVar(var, v);
			if (o.GetType().Name.Equals("ArrayList"))
				return int.MinValue;
			return (int)o;
		}

		/// <summary>
		/// Accepts digits and other Unicode number characters through Char.IsNumber, plus '+' and
		/// '-'.
		/// </summary>
		protected bool IsNumber(char c)
		{
			return (Char.IsNumber(c) ||
					(c=='+') ||
					(c=='-'));
		}

		/// <summary>
		/// Accepts an optional '-' followed by digits, so "+5", " 5" and the empty string fail; in
		/// .NET \d also matches non-ASCII decimal digits, '$' allows one trailing newline, and a
		/// null argument throws ArgumentNullException.
		/// </summary>
		protected bool IsInteger(string s)
		{
			Regex r = new Regex( @"^-?\d+$");
			return r.IsMatch(s);
		}

		public virtual void Reset() 
		{}

		#region Factory
		/// <summary>
		/// Chooses the concrete function from the function type, then usually the variable's type,
		/// and then a single or Dim class by whether the dimension is exactly 1, so a dimension of
		/// 0 gets the Dim class. A combination not listed leaves the result null, for example RECOD
		/// on a NUMERIC variable or TMUTS on anything but SIMPLE, so callers must check for null.
		/// </summary>
		public static SDBFunction newFunction(EFunctionType type, SDBVariable v)
		{
			SDBFunction ff = null;
			switch (type)
			{
				case EFunctionType.INPUT:
					switch (v.type)
					{
						case EVariableType.SIMPLE:
							if (v.dimension==1)
								ff= new SDBFunctionInputSimple(v, null);
							else
								ff= new SDBFunctionInputSimpleDim(v, null);
							break;
						case EVariableType.BASE:
							if (v.dimension==1)
								ff= new SDBFunctionInputBase(v, null);
							else
								ff= new SDBFunctionInputBaseDim(v, null);
							break;
						case EVariableType.MULTIPLE:
							if (v.dimension==1)
								ff= new SDBFunctionInputMultiple(v, null);
							else
								ff= new SDBFunctionInputMultipleDim(v, null);
							break;
						case EVariableType.NUMERIC:
							if (v.dimension==1)
								ff= new SDBFunctionInputNumeric(v, null);
							else
								ff= new SDBFunctionInputNumericDim(v, null);
							break;
						case EVariableType.TEXT:
							if (v.dimension==1)
								ff= new SDBFunctionInputText(v, null);
							else
								ff= new SDBFunctionInputTextDim(v, null);
							break;
					}
					break;

				case EFunctionType.INPUTCSV:
					switch (v.type)
					{
						case EVariableType.SIMPLE:
							if (v.dimension==1)
								ff= new SDBFunctionInputCsvSimple(v, null);
							else
								ff= new SDBFunctionInputCsvSimpleDim(v, null);
							break;
						case EVariableType.BASE:
							if (v.dimension==1)
								ff= new SDBFunctionInputCsvBase(v, null);
							else
								ff= new SDBFunctionInputCsvBaseDim(v, null);
							break;
						case EVariableType.MULTIPLE:
							if (v.dimension==1)
								ff= new SDBFunctionInputCsvMultiple(v, null);
							else
								ff= new SDBFunctionInputCsvMultipleDim(v, null);
							break;
						case EVariableType.NUMERIC:
							if (v.dimension==1)
								ff= new SDBFunctionInputCsvNumeric(v, null);
							else
								ff= new SDBFunctionInputCsvNumericDim(v, null);
							break;
						case EVariableType.TEXT:
							if (v.dimension==1)
								ff= new SDBFunctionInputCsvText(v, null);
							else
								ff= new SDBFunctionInputCsvTextDim(v, null);
							break;
					}
					break;

				case EFunctionType.IMPORT:
					switch (v.type)
					{
						case EVariableType.SIMPLE:
							if (v.dimension==1)
								ff= new SDBFunctionImportSimple(v, null);
							else
								ff= new SDBFunctionImportSimpleDim(v, null);
							break;
						case EVariableType.BASE:
							if (v.dimension==1)
								ff= new SDBFunctionImportBase(v, null);
							else
								ff= new SDBFunctionImportBaseDim(v, null);
							break;
						case EVariableType.MULTIPLE:
							if (v.dimension==1)
								ff= new SDBFunctionImportMultiple(v, null);
							else
								ff= new SDBFunctionImportMultipleDim(v, null);
							break;
						case EVariableType.NUMERIC:
							if (v.dimension==1)
								ff= new SDBFunctionImportNumeric(v, null);
							else
								ff= new SDBFunctionImportNumericDim(v, null);
							break;
						case EVariableType.TEXT:
							if (v.dimension==1)
								ff= new SDBFunctionImportText(v, null);
							else
								ff= new SDBFunctionImportTextDim(v, null);
							break;
					}
					break;
				
				case EFunctionType.RECOD:
					switch (v.type)
					{
						case EVariableType.BASE:
							if (v.dimension==1)
								ff= new SDBFunctionRecodBase(v, null);
							else
								ff= new SDBFunctionRecodBaseDim(v, null);
							break;
						case EVariableType.SIMPLE:
							if (v.dimension==1)
								ff= new SDBFunctionRecodSimple(v, null);
							else
								ff= new SDBFunctionRecodSimpleDim(v, null);
							break;
						case EVariableType.MULTIPLE:
							if (v.dimension==1)
								ff= new SDBFunctionRecodMultiple(v, null);
							else
								ff= new SDBFunctionRecodMultipleDim(v, null);
							break;
					}
					break;

				case EFunctionType.ARITHM:
					switch (v.type)
					{
						case EVariableType.SIMPLE:
							if (v.dimension==1)
								ff= new SDBFunctionArithmSimple(v, null);
							else
								ff= new SDBFunctionArithmSimpleDim(v, null);
							break;
						case EVariableType.NUMERIC:
							if (v.dimension==1)
								ff= new SDBFunctionArithmNumeric(v, null);
							else
								ff= new SDBFunctionArithmNumericDim(v, null);
							break;
					}
					break;

				// LOGIC and NBRESP ignore the variable type and pick only by dimension.
				case EFunctionType.LOGIC:
					if (v.dimension==1)
						ff= new SDBFunctionLogicMultiple(v, null);
					else
						ff= new SDBFunctionLogicMultipleDim(v, null);
					break;

				case EFunctionType.NBRESP:
					if (v.dimension==1)
						ff= new SDBFunctionNbRespSimple(v, null);
					else
						ff= new SDBFunctionNbRespSimpleDim(v, null);
					break;

				// NBVAL ignores both the variable type and the dimension.
				case EFunctionType.NBVAL:
					ff= new SDBFunctionNbValSimple(v, null);
					break;

				// SUMVAL picks by variable type only, whatever the dimension.
				case EFunctionType.SUMVAL:
					switch (v.type)
					{
						case EVariableType.SIMPLE:
							ff= new SDBFunctionSumValSimple(v, null);
							break;
						case EVariableType.NUMERIC:
							ff= new SDBFunctionSumValNumeric(v, null);
							break;
						case EVariableType.MULTIPLE:
							ff= new SDBFunctionSumValMultiple(v, null);
							break;
					}
					break;

				case EFunctionType.DICHO1:
					ff= new SDBFunctionDicho1SimpleDim(v, null);
					break;
				
				case EFunctionType.DICHO2:
					ff= new SDBFunctionDicho2Multiple(v, null);
					break;

				case EFunctionType.GETLEV:
					ff= new SDBFunctionGetLev(v, null);
					break;

				case EFunctionType.NBLEV:
					if (v.dimension==1)
						ff= new SDBFunctionNbLevSimple(v, null);
					else
						ff= new SDBFunctionNbLevSimpleDim(v, null);
					break;

				case EFunctionType.SUMLEV:
					switch (v.type)
					{
						case EVariableType.SIMPLE:
							if (v.dimension==1)
								ff= new SDBFunctionSumLevSimple(v, null);
							else
								ff= new SDBFunctionSumLevSimpleDim(v, null);
							break;
						case EVariableType.MULTIPLE:
							if (v.dimension==1)
								ff= new SDBFunctionSumLevMultiple(v, null);
							else
								ff= new SDBFunctionSumLevMultipleDim(v, null);
							break;
						case EVariableType.NUMERIC:
							if (v.dimension==1)
								ff= new SDBFunctionSumLevNumeric(v, null);
							else
								ff= new SDBFunctionSumLevNumericDim(v, null);
							break;
					}
					break;

				case EFunctionType.RANK:
					ff= new SDBFunctionRankSimple(v, null);
					break;

				case EFunctionType.RANKNF:
					ff= new SDBFunctionRankNfSimple(v, null);
					break;

				case EFunctionType.CONST:
					switch (v.type)
					{
						case EVariableType.SIMPLE:
							if (v.dimension==1)
								ff= new SDBFunctionConstSimple(v, null);
							else
								ff= new SDBFunctionConstSimpleDim(v, null);
							break;
						case EVariableType.MULTIPLE:
							if (v.dimension==1)
								ff= new SDBFunctionConstMultiple(v, null);
							else
								ff= new SDBFunctionConstMultipleDim(v, null);
							break;
						case EVariableType.NUMERIC:
							if (v.dimension==1)
								ff= new SDBFunctionConstNumeric(v, null);
							else
								ff= new SDBFunctionConstNumericDim(v, null);
							break;
						case EVariableType.TEXT:
							if (v.dimension==1)
								ff= new SDBFunctionConstText(v, null);
							else
								ff= new SDBFunctionConstTextDim(v, null);
							break;
					}
					break;

				case EFunctionType.TABLE:
					switch (v.type)
					{
						case EVariableType.SIMPLE:
							if (v.dimension==1)
								ff= new SDBFunctionTableSimple(v, null);
							else
								ff= new SDBFunctionTableSimpleDim(v, null);
							break;
						case EVariableType.MULTIPLE:
							if (v.dimension==1)
								ff= new SDBFunctionTableMultiple(v, null);
							else
								ff= new SDBFunctionTableMultipleDim(v, null);
							break;
						case EVariableType.NUMERIC:
							if (v.dimension==1)
								ff= new SDBFunctionTableNumeric(v, null);
							else
								ff= new SDBFunctionTableNumericDim(v, null);
							break;
						case EVariableType.TEXT:
							if (v.dimension==1)
								ff= new SDBFunctionTableText(v, null);
							else
								ff= new SDBFunctionTableTextDim(v, null);
							break;
					}
					break;

				// CONCAT always builds a Dim class, whatever the dimension.
				case EFunctionType.CONCAT:
					switch (v.type)
					{
						case EVariableType.SIMPLE:
							ff= new SDBFunctionConcatSimpleDim(v, null);
							break;
						case EVariableType.MULTIPLE:
							ff= new SDBFunctionConcatMultipleDim(v, null);
							break;
						case EVariableType.NUMERIC:
							ff= new SDBFunctionConcatNumericDim(v, null);
							break;
						case EVariableType.TEXT:
							ff= new SDBFunctionConcatTextDim(v, null);
							break;
					}
					break;

				case EFunctionType.MIN:
					if (v.dimension==1)
						ff= new SDBFunctionMinSimple(v, null);
					else
						ff= new SDBFunctionMinSimpleDim(v, null);
					break;

				case EFunctionType.MAX:
					if (v.dimension==1)
						ff= new SDBFunctionMaxSimple(v, null);
					else
						ff= new SDBFunctionMaxSimpleDim(v, null);
					break;

				case EFunctionType.CONV:
					switch (v.type)
					{
						case EVariableType.SIMPLE:
							if (v.dimension==1)
								ff= new SDBFunctionConvSimple(v, null);
							else
								ff= new SDBFunctionConvSimpleDim(v, null);
							break;
						case EVariableType.BASE:
							if (v.dimension==1)
								ff= new SDBFunctionConvBase(v, null);
							else
								ff= new SDBFunctionConvBaseDim(v, null);
							break;
						case EVariableType.TEXT:
							if (v.dimension==1)
								ff= new SDBFunctionConvText(v, null);
							else
								ff= new SDBFunctionConvTextDim(v, null);
							break;
					}
					break;

				case EFunctionType.CURDATE:
					ff= new SDBFunctionCurDateText(v, null);
					break;

				case EFunctionType.CURTIME:
					ff= new SDBFunctionCurTimeText(v, null);
					break;

				case EFunctionType.YEAR:
					ff= new SDBFunctionYearSimple(v, null);
					break;

				case EFunctionType.MONTH:
					ff= new SDBFunctionMonthSimple(v, null);
					break;

				case EFunctionType.QUARTER:
					ff= new SDBFunctionQuarterSimple(v, null);
					break;

				case EFunctionType.DAYWEEK:
					ff= new SDBFunctionDayWeekSimple(v, null);
					break;

				case EFunctionType.DAYYEAR:
					ff= new SDBFunctionDayYearSimple(v, null);
					break;

				case EFunctionType.WEEK:
					ff= new SDBFunctionWeekSimple(v, null);
					break;

				case EFunctionType.DIFFTIME:
					ff= new SDBFunctionDiffTimeSimple(v, null);
					break;

				case EFunctionType.ADDTIME:
					ff= new SDBFunctionAddTimeText(v, null);
					break;

				case EFunctionType.CHAIN:
					ff= new SDBFunctionChainText(v, null);
					break;

				case EFunctionType.SUBSTR:
					if (v.dimension==1)
						ff= new SDBFunctionSubStrText(v, null);
					else
						ff= new SDBFunctionSubStrTextDim(v, null);
					break;

				case EFunctionType.POSSTR:
					if (v.dimension==1)
						ff= new SDBFunctionPosStrSimple(v, null);
					else
						ff= new SDBFunctionPosStrSimpleDim(v, null);
					break;

				case EFunctionType.IMPORTCSV:
					switch (v.type)
					{
						case EVariableType.SIMPLE:
							if (v.dimension==1)
								ff= new SDBFunctionImportCsvSimple(v, null);
							else
								ff= new SDBFunctionImportCsvSimpleDim(v, null);
							break;
						case EVariableType.BASE:
							if (v.dimension==1)
								ff= new SDBFunctionImportCsvBase(v, null);
							else
								ff= new SDBFunctionImportCsvBaseDim(v, null);
							break;
						case EVariableType.MULTIPLE:
							if (v.dimension==1)
								ff= new SDBFunctionImportCsvMultiple(v, null);
							else
								ff= new SDBFunctionImportCsvMultipleDim(v, null);
							break;
						case EVariableType.NUMERIC:
							if (v.dimension==1)
								ff= new SDBFunctionImportCsvNumeric(v, null);
							else
								ff= new SDBFunctionImportCsvNumericDim(v, null);
							break;
						case EVariableType.TEXT:
							if (v.dimension==1)
								ff= new SDBFunctionImportCsvText(v, null);
							else
								ff= new SDBFunctionImportCsvTextDim(v, null);
							break;
					}
					break;
				case EFunctionType.TMUTS:
					switch (v.type)
					{
						case EVariableType.SIMPLE:
							if (v.dimension==1)
								ff= new Sytaria.Functions.TmutS.SDBFunctionTmutSSimple(v);
							else
								ff= new Sytaria.Functions.TmutS.SDBFunctionTmutSSimpleDim(v);
							break;
					}
					break;
			
				// PROCEDURE gets a script function for any variable type.
				case EFunctionType.PROCEDURE:
					ff = new SDBScript(v);
					break;
				
				}

				return ff;
		}
		#endregion 
	}

}
