/*
 * Holds one study variable's definition (name, level, type, dimension, labels, base and computing
 * function) together with its current value during a run. Definitions come in through Load from
 * XML or through the indexed SetValue/GetValue attribute grid, and go out through ToXML. Build
 * must run before values are read: it resolves labels, base, import links and record types, and
 * caches the input, counter and import flags. Values sit in m_currentValue as typed slots with a
 * per-type NA marker, which the m_SetNAHandler delegate chosen by ResetNAHandler writes. Variables
 * of dimension above one keep their values in occurrence objects and forward reset, build, NA and
 * dump calls to them, while StartTransaction, Commit and Rollback save and restore the definition
 * around edits.
 */
using System;
using System.Collections;
using System.Xml;
using System.Text.RegularExpressions;
using Sytaria.Functions;
using Sytaria.Topics;
using Sytaria.Utils;

namespace Sytaria.Study
{
	/// <summary>
	/// Specifies what are the different type of variables
	/// </summary>
	public class SDBVariable : SDBCollection
	{
		/// <summary>
		/// Represents the delegate 
		/// </summary>
		/// <param name="variable"></param>
		protected delegate void SetNA(SDBVariable variable);

		#region Attributes
		/// <summary>
		///  Indicates the name of the variable
		/// </summary>
		protected string m_name;

		/// <summary>
		/// Indicates how to read the variable in the source file
		/// </summary>
		protected int m_level;

		/// <summary>
		/// The type of variable
		/// </summary>
		protected EVariableType m_type;

		/// <summary>
		/// The dimension of the variable (one for simple variables)
		/// </summary>
		protected int m_dimension;

		/// <summary>
		/// Name of the labels used by the variable
		/// </summary>
		protected string m_labels;

		/// <summary>
		/// Initialized from Labels name
		/// </summary>
		protected SDBLabels m_vLabels;

		/// <summary>
		/// The variable title (no title for numeric variables)
		/// </summary>
		protected string m_title;

		/// <summary>
		/// A string version of the variable's function
		/// </summary>
		protected string m_function;

		/// <summary>
		/// Indicates the function of the variable (one function for each variable)
		/// </summary>
		protected int m_functionCode;

		/// <summary>
		/// The name of the base variable
		/// </summary>
		protected string m_base;

		/// <summary>
		/// The object for the base variable
		/// </summary>
		protected SDBVariable m_baseVariable;

		/// <summary>
		/// Column size in source file (from 1 to ...)
		/// </summary>
		protected int m_size;

		/// <summary>
		/// Value slots of a variable of dimension one: one entry for SIMPLE, NUMERIC, TEXT and
		/// BASE, and any number of codes for MULTIPLE; it stays null until InitCurrentValueArray
		/// runs.
		/// </summary>
		protected ArrayList m_currentValue;
		/// <summary>
		/// Array set aside by Restore and put back by Dump(SDBVariableData), so a restored snapshot
		/// can be swapped in and then out again.
		/// </summary>
		protected ArrayList m_copyCurrentValue;

		protected SDBStudy m_study;
		/// <summary>
		/// True when the variable has no value; setting it true through the NA property also writes
		/// the type's NA marker into the value slots.
		/// </summary>
		protected bool m_NA;
		/// <summary>
		/// Snapshot taken by StartTransaction; a non-null value means a transaction is open, and
		/// Commit or Rollback clear it.
		/// </summary>
		protected SDBVariable m_copyVariable;
		/// <summary>
		/// The occurrence objects themselves as they stood at StartTransaction, so Rollback can put
		/// the same instances back in their order.
		/// </summary>
		protected ArrayList m_occurencesCopy;
		/// <summary>
		/// The function that reads or computes the value; its type decides the input, counter and
		/// import flags that Build stores in the fields below.
		/// </summary>
		protected SDBFunction m_run;
		protected bool m_isInputVariable;
		protected bool m_isConstantVariable;
		protected bool m_isCounterVariable;
		protected bool m_isImportVariable;
		protected bool m_isImportCsvVariable;
		protected SDBImportLink m_importLink;
		protected SDBImportLink m_importCsvLink;
		protected SDBTopicData m_topic;
		protected bool m_isReadOnly;
		/// <summary>
		/// Writes the NA marker matching m_type; chosen by ResetNAHandler and shared with every
		/// occurrence.
		/// </summary>
		protected SetNA m_SetNAHandler;
		#endregion


		/// <summary>
		/// Starts as a SIMPLE variable of dimension one, level one and size one, with no value
		/// array yet, so InitCurrentValueArray or Build has to run before currentValue is used.
		/// </summary>
		public SDBVariable(SDBStudy study)
		{
			m_name = "";
			m_level = 1;
			m_type = EVariableType.SIMPLE;
			m_SetNAHandler = new SetNA(SetSimpleToNA);
			m_dimension = 1;
			m_labels = "";
			m_title = "";
			m_size = 1;
			m_function = "";
			m_functionCode = 0;
			m_base = "";

			m_study = study;
			m_currentValue	= null;
			m_NA			= true;
		}

	
		/// <summary>
		/// 1-based position of the variable in its study's list, or 0 when it has no study.
		/// </summary>
		public int number
		{
			get
			{
				return GetNumber();
			}
		}

		public virtual string variableName
		{
			get
			{
				return name;
			}
		}

		/// <summary>
		/// The name of the variable
		/// </summary>
		public virtual string name
		{
			get { return m_name; }
			// The study is asked to rename first; if RenameVariable returns false the old name
			// stays. Without a study, as for clones and transaction copies, the name is set
			// directly.
			set
			{
				if(m_study != null)
				{
					if(m_study.RenameVariable(m_name,value))
					{
						m_name = value;
					}
				}
				else
				{
					m_name = value;
				}
			}
		}


		/// <summary>
		/// The level in the source file or -1 for image studies.
		/// </summary>
		public int	level
		{
			get { return m_level; }
			// SetLevel ignores a value that is out of range for the study.
			set { SetLevel(value); }
		}
		

		/// <summary>
		/// The variable type (SIMPLE, MULTIPLE, NUMERIC or BASE)
		/// </summary>
		public EVariableType type
		{
			get { return m_type; }
			// Changing the type rebuilds the function, the NA handler and the value array; setting
			// the same type again does nothing.
			set { SetType(value); }
		}

	 
		/// <summary>
		/// The column size in the source file.
		/// </summary>
		public int	size
		{
			get { return m_size; }
			set  { m_size = value; }
		}

		/// <summary>
		/// Returns the type of the variable, base on the type's type (to choose between simple, multiple, ...)
		/// </summary>
		public static EVariableType StringToType(String s)
		{		 
			// Compares the string with the localized type names from FMain.message; a string
			// matching none of them gives NONE, which SetValue treats as leaving the type
			// unchanged.
			EVariableType et = EVariableType.NONE;
			if (s.Equals(FMain.message("Study.Variable.VariableType.Simple")))
			{
				et = EVariableType.SIMPLE;
			}
			else if (s.Equals(FMain.message("Study.Variable.VariableType.Multiple")))
			{
				et = EVariableType.MULTIPLE;
			}
			else if (s.Equals(FMain.message("Study.Variable.VariableType.Numeric")))
			{
				et = EVariableType.NUMERIC;
			}
			else if (s.Equals(FMain.message("Study.Variable.VariableType.Text")))
			{
				et = EVariableType.TEXT;
			}
			else if (s.Equals(FMain.message("Study.Variable.VariableType.Base")))
			{
				et = EVariableType.BASE;
			}
			return et;
		}

		public static string TypeToString(EVariableType type)
		{
			// NONE, and any type not listed, gives an empty string.
			string s = "";
			switch(type)
			{
				case EVariableType.SIMPLE: s = FMain.message("Study.Variable.VariableType.Simple"); break;
				case EVariableType.MULTIPLE: s = FMain.message("Study.Variable.VariableType.Multiple"); break;
				case EVariableType.NUMERIC : s = FMain.message("Study.Variable.VariableType.Numeric"); break;
				case EVariableType.TEXT : s = FMain.message("Study.Variable.VariableType.Text"); break;
				case EVariableType.BASE: s = FMain.message("Study.Variable.VariableType.Base"); break;
			}
			return s;
		}

		public string typeAsString
		{ 
			get
			{ 
				return TypeToString(m_type);
			}
		}

		/// <summary>
		/// The number of occurences for multiple variables (1 for non-multiple ones).
		/// </summary>
		public int dimension
		{
			get { return m_dimension; }
			// Goes through SetDimension, which also grows or trims the occurrence list.
			set { SetDimension(value); }
		}

		public int occurence
		{
			get { return GetOccurenceIndex(); }
		}


		/// <summary>
		/// The name of the labels. This parameter is obsolete and only left for the backward compatibility in the code (used to
		/// define value formats).
		/// </summary>
		public string labels
		{
			get	{ return m_labels;}
			set { m_labels=value;  }
		}
		
		public SDBLabels vLabels
		{
			get	{ return m_vLabels;}
			set { m_vLabels=value; }
		}

		public bool hasSimpleLabels
		{
			get
			{ 
				bool hasSimpleLabels = false;
				// Looks the labels up by name on each call, so it needs a study; true only if the
				// labels object lists at least one simple label.
				SDBLabels labs = m_study.GetLabels(m_labels);
				if(labs != null)
				{
					ArrayList al = labs.BuildSimpleLabelsList();
					if(al.Count > 0)
						hasSimpleLabels = true;
				}
				return hasSimpleLabels;
			}
		}


		/// <summary>
		/// The variable's title. This parameter is obsolete and to left for the backward compatibility in the code (used to
		/// define value labels).
		/// </summary>
		public string title
		{
			get { return m_title; }
			set { m_title = value; }
		}

		public string function
		{
			// Returns the text form of run when one is set, otherwise the stored string.
			get { return GetFunction(); }
			set { m_function = value; }
		}

		public SDBFunction run
		{
			get { return m_run; }
			set { m_run = value; }
		}

		public bool IsInputVariable
		{
			get{ return m_isInputVariable; }
		}

		public bool IsConstantVariable
		{
			get{ return m_isConstantVariable; }
		}

		public bool IsImportVariable
		{
			get{ return m_isImportVariable; }
		}

		public bool IsImportCsvVariable
		{
			get{ return m_isImportCsvVariable; }
		}

		public bool IsCounterVariable
		{
			get{ return m_isCounterVariable; }
		}

		public SDBImportLink importLink
		{
			get{ return m_importLink; }
		}

		public SDBImportLink importCsvLink
		{
			get{ return m_importCsvLink; }
		}

		public ArrayList recordTypes
		{
			get{ return m_recordTypes; }
		}

		public Hashtable VarsUsedHT
		{
			get{ return m_varsUsedHT; }
			set{ m_varsUsedHT = value; }
		}

		public string vbase
		{
			get { return m_base; }
			set { m_base = value; }
		}
		
		public SDBVariable baseVariable
		{
			get { return m_baseVariable; }
			set { m_baseVariable = value; }
		}				
		
		public bool NA
		{
			get { return m_NA; }
			set 
			{ 
				// Setting false only clears the flag and leaves the value slots as they are;
				// setting true also runs the NA handler.
				m_NA = value;
				if(m_NA && m_SetNAHandler != null)
				{
					m_SetNAHandler(this);
				}
			}
		}

		public ArrayList currentValue
		{
			get
			{ 
				return	m_currentValue;
			}
			set
			{
				// The base SetCurrentValueArray stores the given list itself as the value array
				// rather than copying its items.
				SetCurrentValueArray(value);
			}
		}

		public override bool IsReadOnly
		{
			get{ return m_isReadOnly; }
			set{ m_isReadOnly = value; }
		}


		public SDBStudy study
		{
			set  
			{ 
				if(value != null)
				{
					m_study=value;

					// Occurrences only exist for multiple variables, so the new study is passed on
					// to them only when the dimension is above one.
					if(m_dimension > 1)
					{
						for(int i=0; i < m_occurences.Count; i++)
						{
							SDBOccurence occ = ((SDBOccurence) m_occurences[i]);
							occ.study = value;
						}
					}
				}
				else
				{
					m_study = null;

				}
			}
			get { return m_study; }
		}

		public SDBTopicData Topic
		{
			get{ return m_topic; }
			set{ m_topic = value; }
		}


		/// <summary>
		/// For multiple variables only: title for each occurence
		/// </summary>
		protected ArrayList m_occurences = new ArrayList();

		/// <summary>
		/// For multiple variables only: title for each occurence
		/// </summary>
		public ArrayList occurences
		{
			get { return m_occurences; }
		}
		
		public void SetOccurence(int key,string value)
		{
			SDBOccurence newOcc = new SDBOccurence(value,this);
			// key is 1-based: key 1 replaces the first entry. The slot must already exist; the
			// list is not grown here.
			m_occurences[key-1] = newOcc;
		}

		public void AddOccurence(string value)
		{
			SDBOccurence newOcc = new SDBOccurence(value,this);
			m_occurences.Add(newOcc);			
		}

		public void AddOccurence(SDBOccurence occurence)
		{
			m_occurences.Add(occurence);			
		}

		public bool RemoveOccurence(int key)
		{
			try
			{
				// key is 1-based here too; an out-of-range key makes RemoveAt throw before the
				// decrement, so the result is false and the dimension is unchanged.
				m_occurences.RemoveAt(key-1);
				m_dimension--;
				return true;
			}
			catch(Exception ex)
			{
			}
			return false;
		}

		public SDBVariable GetOccurence(int key)
		{
			try
			{
				// Unlike SetOccurence and RemoveOccurence, key is 0-based here; a variable of
				// dimension one returns itself for any key, and a bad index gives null.
				if(m_dimension > 1)
				{
					return (SDBVariable) m_occurences[key];
				}
				else
				{
					return this;
				}
			}
			catch(Exception ex)
			{
			}
			return null;
		}


		/// <summary>
		/// For dichotomized variables only (built with IMPORT) : the list of the record types that are used 
		/// to build this variable's dictionary.
		/// </summary>
		protected ArrayList m_recordTypes = new ArrayList();


		/// <summary>
		/// For compute variables only: the list of each variable used to compute this variable
		/// </summary>
		protected Hashtable m_varsUsedHT = new Hashtable();
		
		
		/// <summary>
		/// return value at a key.
		/// </summary>
		/// <param name="key">Index of the variable attribute (Name, Labels, Dimension,...)</param>
		protected override object GetValue(int index)
		{
			// Without levels the grid has no level column, so every index above 1 moves up by one:
			// grid index 2 reads slot 3 (dimension), and GetCount drops from 9 to 8 to match.
			if(!m_study.hasLevels)
			{
				if(index > 1)
				{
					index++;
				}
			}

			switch(index)
			{
				case 0: return GetNumber();
				case 1: return m_name;
				case 2: return m_level;
				case 3: return m_dimension;
				case 4: return m_type;
				case 5: return m_labels;
				case 6: return m_title;
				case 7: return m_run;
				case 8: return m_base;
				case 9: return m_currentValue;
				// Indices outside 0 to 9 give an empty string.
				default: return "";
			}
		}


		public void Reset()
		{
			// Counter variables hand the reset to their function when one is set; multiple
			// variables reset each occurrence; all others are set NA, which writes the type's NA
			// marker.
			if(m_isCounterVariable)
			{
				if(  m_run != null )
				{
					m_run.Reset();
				}
				else
				{
					NA = true;
				}
			}
			else if(m_dimension > 1)
			{
				foreach(SDBOccurence occ in m_occurences)
				{
					occ.Reset();
				}
			}
			else
			{
				NA = true;
			}
		}



		public virtual void Reset(int index)
		{
			// Same index shift as GetValue. Slots 0 (number) and 4 (type) have no default and are
			// ignored.
			if(!m_study.hasLevels)
			{
				if(index > 1)
				{
					index++;
				}
			}

			switch(index)
			{
				case 1 : name		=	""; break;
				case 2 : level		=	1;	break;
				case 3 : dimension	=	1;	break;
				case 5 : labels		=	"";	break;
				case 6 : title      =	"";	break;
				case 7 : run		=	null; break;
				case 8 : vbase		=	"";	break;
			}
		}

		public void ResetRun()
		{
			if( m_run != null)
			{
				// Builds a fresh function of the same type bound to this variable and copies the
				// old settings into it, so the function follows a type or dimension change; if
				// newFunction gives null for that type, run is cleared.
				SDBFunction func = SDBFunction.newFunction(m_run.type,this);
				if(func != null)
				{
					func.InitFrom(m_run);
					m_run = func;
				}
				else
				{
					m_run = null;
				}
			}
		}


		protected void SetType(EVariableType type)
		{
			if(type != m_type)
			{
				// m_type is set first because ResetNAHandler and InitCurrentValueArray both pick
				// their behaviour from it.
				m_type = type;
				ResetRun();
				ResetNAHandler();
				InitCurrentValueArray();
			}
		}
		
		/// <summary>
		/// Gives a value for a variable
		/// </summary>
		/// <param name="key">Index of the variable attribute (Name,Labels, Dimension,...)</param>
		/// <param name="value">Value to be attributed</param>
		protected override void SetValue(int index, Object value)
		{
			if(!m_study.hasLevels)
			{
				if(index > 1)
				{
					index++;
				}
			}

			switch (index)
			{
				case 1 :name		= value.ToString(); break;
				case 2 :level		= Convert.ToInt32(value);	break;
				case 3 :dimension	= Convert.ToInt32(value);	break;
				case 4 :	// Type of the variable
					// A string is taken as a localized type name; an unknown name leaves the type
					// unchanged.
					if(value.GetType().Name.Equals("String"))
					{
						EVariableType st = SDBVariable.StringToType((string) value);
						if(st != EVariableType.NONE)
						{
							type = st;
						}
						break;
					}
					else
					{
						type = (EVariableType) value;
					}
					break;
				case 5 :	// Labels
					// Labels are only accepted when they exist in the study and their type fits:
					// TEXT labels for TEXT variables, SIMPLE or MULTIPLE labels for SIMPLE or
					// MULTIPLE variables. Any other value is dropped without notice.
					if(type != EVariableType.NUMERIC) // No label for numeric variables
					{
						string strLabels = value.ToString();
						SDBLabels labs = m_study.GetLabels(strLabels);
						if(labs != null)
						{
							if(	(labs.type == EVariableType.TEXT && type == EVariableType.TEXT) ||
								((labs.type == EVariableType.SIMPLE || labs.type == EVariableType.MULTIPLE) &&
								(type == EVariableType.SIMPLE || type == EVariableType.MULTIPLE)))
							{
								labels		= value.ToString();
							}
						}
					}

					break;
				case 6 :title		= value.ToString();	break;
				case 7 :
				{
					if( value != null)
					{
						// An existing function is updated in place, keeping its binding to this
						// variable; otherwise the given function is cloned.
						if( run != null )
						{
							run.InitFrom((SDBFunction)value);
						}
						else
						{
							run = ((SDBFunction) value).Clone();
						}
					}
					else
					{
						run = null;
					}
					break;
				}
				case 8 :vbase= value.ToString(); break;
			}
		}


		/// <summary>
		/// Clone a variable
		/// </summary>
		/// <returns></returns>
		public SDBVariable Clone()
		{
			// The clone has no study, so its name is set without a rename request and its level
			// without a range check.
			SDBVariable v = new SDBVariable(null);
			v.InitFrom(this);
			if(m_dimension > 1)
			{
				for(int i = 0; i < m_occurences.Count; i++)
				{
					SDBOccurence occ = (SDBOccurence) m_occurences[i];
					// Each occurrence slot is replaced by a new occurrence owned by the clone and
					// carrying the source occurrence's title.
					v.occurences[i] = new SDBOccurence(occ.title,v);
				}
			}
			return v;
		}


		public void InitFrom(SDBVariable org)
		{
			// Properties, not fields, are used so each value passes its setter: the dimension
			// creates the occurrence slots that the title loop below fills, and the type setter
			// rebuilds the NA handler and value array.
			name		=	org.name;
			level		=	org.level;
			dimension	=	org.dimension;
			size        =   org.size;

			// When the type differs, SetType rebuilds the value array; as the dimension is already
			// set, that work goes to the occurrences when it is above one.
			type		=	org.type;
			if(type != EVariableType.NUMERIC)
			{
				labels		=	org.labels;
			}
			title		=	org.title;

			if(org.run != null)
			{
				// The copied function is pointed at this variable, not at the source.
				run			=	org.run.Clone();
				run.variable = this;
			}
			else
			{
				run			=   null;
			}
	
			vbase		=	org.vbase;
			
			// Set straight into the field, so the study of any occurrences is not updated here.
			m_study		=	org.study;

			//We have to get occurence titles from this function to handle well our multidimensionnal variable
			if(dimension > 1)
			{
				// Occurrence titles are read from the source by 0-based index through
				// GetOccurence, while m_occurences here already has one entry per dimension from
				// the dimension setter.
				for(int i=0; i<dimension;i++)
				{
					((SDBOccurence)m_occurences[i]).title = org.GetOccurence(i).title;
				}
			}
		}
		
		//For edit fields
		public string InitFromString(string value)
		{
			// SDBValuesParser returns true when the text gave no value; null means the value was
			// taken, "Failed" means the variable is now NA.
			m_NA = SDBValuesParser.InitFromString(type,value, m_currentValue);
			if(!m_NA)
				return null; // No change
			
			return "Failed";  // For the moment return value is not check
		}

		public void InitFromForConcat(SDBVariable org, bool updateTitles, EVariableType type)
		{
			// Converts the source value to the type given by the type argument, which may differ
			// from this variable's own type. Example: a NUMERIC source holding 3.7 copied into
			// SIMPLE becomes 3 through the int cast; a SIMPLE 4 copied into NUMERIC becomes 4.0.
			if(!org.NA)
			{
				switch(type)
				{
					case EVariableType.SIMPLE:	// No mutliple allowed
						if(org.type == EVariableType.NUMERIC)
						{
							double d = (double) org.currentValue[0];
							m_currentValue[0] = (int)d;
						}
						else
						{
							m_currentValue[0] = (int) org.currentValue[0];
						}
						break;
					case EVariableType.NUMERIC: // Simple and Numeric supported
						if(org.type == EVariableType.SIMPLE)
						{
							int i = (int) org.currentValue[0];
							m_currentValue[0] = (double) i;
						}
						else
						{
							m_currentValue[0] = org.currentValue[0];
						}
						break;
					case EVariableType.MULTIPLE: // Multiple, Simple and Numeric supported
					{
						// The MULTIPLE list is rebuilt from scratch: all codes of a MULTIPLE
						// source, or the single value of any other source.
						m_currentValue.Clear();

						if(org.type == EVariableType.MULTIPLE)
						{
							foreach(int val in org.currentValue)
							{
								m_currentValue.Add(val);
							}
						}
						else
						{
							m_currentValue.Add(org.currentValue[0]);
						}
						break;
					}
					case EVariableType.TEXT: // Only for Text
						m_currentValue[0] = org.currentValue[0];
						break;
				}

				m_NA = false;
				return;
			}

			// No value : put an explicit NA value
			switch(type)
			{
				// A source with no value writes the explicit NA marker of the target type:
				// int.MinValue, an empty list, NaN or null.
				case EVariableType.SIMPLE:
				{	
					m_currentValue[0] = int.MinValue;
					break;
				}
				case EVariableType.MULTIPLE:
				{
					m_currentValue.Clear();
					break;
				}
				case EVariableType.NUMERIC:
				{
					m_currentValue[0] = double.NaN;
					break;
				}
				case EVariableType.TEXT:
				{
					m_currentValue[0] = null;
					break;
				}
			}
			m_NA = true;
		}
		
		/// <summary>
		/// Used to start a transaction (used when the variable dialog is 
		/// opened) : copy all the variable's attributes to be able to 
		/// undo the modifications.
		/// </summary>
		public override void StartTransaction()
		{
			// Only the first call takes a snapshot, so nested calls keep the state from when the
			// transaction opened. The copy has no study while InitFrom copies the name, so no
			// rename is requested for it.
			if(m_copyVariable == null)
			{
				m_copyVariable = new SDBVariable(null);
				m_copyVariable.InitFrom(this);

				// The same occurrence objects are kept, not copies; each saves its own state
				// through its StartTransaction.
				m_occurencesCopy = new ArrayList();
				for(int i=0; i < m_occurences.Count; i++)
				{
					SDBOccurence occ = (SDBOccurence)m_occurences[i];
					occ.StartTransaction();
					m_occurencesCopy.Add(occ);
				}
			}
		}

		/// <summary>
		/// Remove the copy (accept the modifications).
		/// </summary>
		public override void Commit()
		{
			if(m_copyVariable != null)
			{
				// Drops the saved occurrence list and commits every current occurrence before
				// closing the transaction.
				m_occurencesCopy.Clear();
				for(int i=0; i < m_occurences.Count; i++)
				{
					((SDBOccurence)m_occurences[i]).Commit();
				}
				m_copyVariable = null;
			}
		}

		/// <summary>
		/// Actually cancels the modifications on the variable by restoring the copy's content to variable.
		/// </summary>
		public override void Rollback()
		{
			if(m_copyVariable != null)
			{
				// InitFrom goes through the setters, so with a study present the name is restored
				// through RenameVariable, and the dimension setter rebuilds occurrence slots that
				// are then replaced by the saved objects.
				InitFrom(m_copyVariable);
				m_occurences.Clear();

				// Each saved occurrence rolls back its own state and is put back in its original
				// order.
				for(int i=0; i < m_occurencesCopy.Count; i++)
				{
					SDBOccurence occ = (SDBOccurence) m_occurencesCopy[i];
					occ.Rollback();
					m_occurences.Add(occ);
				}

				m_copyVariable = null;
			}
		}

		protected override int GetCount()
		{						 
			// One column fewer without levels, matching the index shift in GetValue and SetValue.
			if(!m_study.hasLevels)
			{
				return 8;
			}
			else
			{
				return 9;
			}
		}


		/// <summary>
		/// Writes the variable in "sytaria.xml" file.
		/// </summary>
		/// <param name="xmlWriter"></param>
		/// <returns></returns>
		public virtual bool ToXML(XmlWriter xmlWriter)
		{
			
			try
			{
		
				xmlWriter.WriteStartElement("variable");

				xmlWriter.WriteAttributeString("name",m_name);
				xmlWriter.WriteAttributeString("level",m_level.ToString());
				// The type is written as its numeric value, which Load casts back; readonly is
				// written as "1" or "0", and topic only when one is set.
				xmlWriter.WriteAttributeString("type",((short)m_type).ToString());
				xmlWriter.WriteAttributeString("dimension",m_dimension.ToString());
				xmlWriter.WriteAttributeString("labels",m_labels);
				xmlWriter.WriteAttributeString("title",m_title);
				xmlWriter.WriteAttributeString("base",m_base);
				xmlWriter.WriteAttributeString("size",m_size.ToString());
				xmlWriter.WriteAttributeString("readonly",m_isReadOnly?"1":"0");
				if(null != m_topic)
				{
					xmlWriter.WriteAttributeString("topic",m_topic.Key.ToString());
				}

				if(m_run != null)
				{
					m_run.ToXML(xmlWriter);
				}

				if(m_occurences.Count > 0)
				{
					xmlWriter.WriteStartElement("occurences");
					for(int i=0; i < m_occurences.Count; i++)
					{
						((SDBOccurence) m_occurences[i]).ToXML(xmlWriter);
					}
					xmlWriter.WriteEndElement();
				}

				// Only the names of the used variables are written; the table's values are not
				// stored.
				if(m_varsUsedHT.Count > 0)
				{

					xmlWriter.WriteStartElement("varsUsed");

					IDictionaryEnumerator ide = m_varsUsedHT.GetEnumerator();
					string key;
					ide.Reset();
					while(ide.MoveNext())
					{
						key = (string) ide.Key;
						xmlWriter.WriteStartElement("varUsed");
						xmlWriter.WriteAttributeString("var",key);
						xmlWriter.WriteEndElement();
					}

					xmlWriter.WriteEndElement();
				}

        xmlWriter.WriteEndElement();
				return true;
			}
			catch(Exception e)
			{
				Logger.Error(e.ToString());
			}
			return false;
		}

		/// <summary>
		/// Read a variable from "sytaria.xml" file
		/// </summary>
		/// <param name="xmlVariable"></param>
		/// <returns></returns>
		public virtual bool Load(XmlNode xmlVariable)
		{
			try
			{

				// Fields are set directly, bypassing the setters, so no rename request, level
				// check, occurrence resizing or NA handler rebuild happens while reading;
				// ResetNAHandler and InitCurrentValueArray are called at the end instead.
				m_name			=	SDBXmlReader.GetString(xmlVariable, "name");
				m_level			=	SDBXmlReader.GetInt(xmlVariable,    "level");
				m_type			=	(EVariableType) SDBXmlReader.GetInt(xmlVariable, "type");
				m_dimension		=	SDBXmlReader.GetInt(xmlVariable,    "dimension");
				m_labels		=	SDBXmlReader.GetString(xmlVariable, "labels");
				m_title			=	SDBXmlReader.GetString(xmlVariable, "title");
				m_base			=	SDBXmlReader.GetString(xmlVariable, "base");
				m_size			=	SDBXmlReader.GetInt(xmlVariable,    "size");
				m_isReadOnly	=	SDBXmlReader.GetBool(xmlVariable,   "readonly");
				// The topic is looked up through the study by its stored key, so m_study must be
				// set before Load.
				m_topic			 =	m_study.Topics.GetTopic(SDBXmlReader.GetInt(xmlVariable,"topic"));

				LoadOccurences(xmlVariable["occurences"]); // has to be done before run because for sum variables, sum file to load is define in occurences

				LoadFunction(xmlVariable["function"]);

				LoadVardUsed(xmlVariable["varsUsed"]);

				// A missing or zero dimension is read as a single variable.
				if(m_dimension == 0)
				{
					m_dimension = 1;
				}

				ResetNAHandler();
				InitCurrentValueArray();

				return true;
			}
			catch(Exception e)
			{
				// Any exception is logged and reported as false; fields read before it keep their
				// new values.
				Logger.Error(e.ToString());
			}
			return false;
		}

		private void LoadFunction(XmlNode xmlFunction)
		{
			string fname = "None";
			EFunctionType type    = EFunctionType.NONE;
			EFunctionCode code    = EFunctionCode.NONE;
			if( xmlFunction != null)
			{
				type   = (EFunctionType) SDBXmlReader.GetInt(xmlFunction,      "type");
				code   = (EFunctionCode) SDBXmlReader.GetInt(xmlFunction,      "code");

				// Entries with neither type nor code fall back to the name, where "Input" selects
				// an INPUT function.
				if(  type == EFunctionType.NONE 
					&& code == EFunctionCode.NONE )
				{
					fname = SDBXmlReader.GetString(xmlFunction, "name");
					if(!String.IsNullOrEmpty(fname) && fname.Equals("Input"))
					{
						type = EFunctionType.INPUT;
					}				
				}
				
				run = SDBFunction.newFunction(type,this);

				if( run != null )
				{
					run.Load(xmlFunction);
				}
			}

			// A missing function element or an unknown type leaves run null, which is only logged.
			if(run == null)
			{
				Logger.Error(String.Format("Run is null for {0} {1} {2} {3}", name, fname, type, code));
			}
		}

		private void LoadOccurences(XmlNode xmlOccurences)
		{
			if(xmlOccurences != null)
			{
				foreach(XmlNode node in xmlOccurences.ChildNodes)
				{
					// Each occurrence gets the study before loading its own content.
					SDBOccurence occ = new SDBOccurence("",this);
					occ.study = study;
					occ.Load(node);
					AddOccurence(occ);
				}
			}
		}

		private void LoadVardUsed(XmlNode xmlVarsUsed)
		{
			if(xmlVarsUsed != null)
			{
				foreach(XmlNode node in xmlVarsUsed.ChildNodes)
				{
					string varUsed = SDBXmlReader.GetString(node,"var");
					// AddToVarsUsed keeps only names the study already knows, each once.
					AddToVarsUsed(varUsed);
				}
			}
		}	

		/// <summary>
		/// Indicates weither the variable is a constant variable (Not used)
		/// </summary>
		public bool isConstantVariable()
		{		
			// Always false, so Build always leaves m_isConstantVariable false.
			return false; 
		}

		/// <summary>
		/// Indicates weither the variable is an input variable (initialized by the source file).
		/// </summary>
		public bool isInputVariable()
		{		
			// INPUT and INPUTCSV functions both count as input variables.
			if(m_run != null && m_run.type == EFunctionType.INPUT)
			{
				return true;
			}
			else if(m_run != null && m_run.type == EFunctionType.INPUTCSV)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Indicates weither the variable is a counter variable.
		/// </summary>
		public bool isCounterVariable()
		{
			// Counter variables are those whose function is NBLEV, SUMLEV, RANK, RANKNF, MIN or
			// MAX; Reset hands them to their function.
			if(m_run != null)
			{
				EFunctionType code = m_run.type;
				if(	
					code == EFunctionType.NBLEV
					|| code == EFunctionType.SUMLEV
					|| code == EFunctionType.RANK
					|| code == EFunctionType.RANKNF
					|| code == EFunctionType.MIN
					|| code == EFunctionType.MAX
				)
				{
					return true;
				}
			}
			return false;
		}

		public bool isImportVariable()
		{
			if(m_run != null && m_run.type == EFunctionType.IMPORT)
			{
				return true;
			}
			return false;
		}

		public bool isImportCsvVariable()
		{
			if(m_run != null && m_run.type == EFunctionType.IMPORTCSV)
			{
				return true;
			}
			return false;
		}


		protected static void InitCurrentValueArray(SDBVariable variable)
		{
			// For dimension above one each occurrence builds its own array, and this variable's
			// array is left as it is.
			if( variable.m_dimension > 1 )
			{
				foreach(SDBOccurence occurence in variable.m_occurences)
				{
					occurence.InitCurrentValueArray();
				}
			}
			else
			{
				if(variable.m_currentValue == null)
				{
					variable.m_currentValue	= new ArrayList();
				}
				else
				{
					variable.m_currentValue.Clear();
				}
				// Each type starts as NA with its marker: int.MinValue for SIMPLE, NaN for
				// NUMERIC, an empty string for TEXT, false for BASE, and an empty list for
				// MULTIPLE or any type not listed.
				variable.m_NA = true;

				switch(variable.type)
				{
					case EVariableType.SIMPLE: variable.m_currentValue.Add(int.MinValue); break;
					case EVariableType.MULTIPLE: break;
					case EVariableType.NUMERIC: variable.m_currentValue.Add(double.NaN); break;
					case EVariableType.TEXT: variable.m_currentValue.Add(""); break;
					case EVariableType.BASE: variable.m_currentValue.Add(false); break;
				}
			}
		}

		public void InitCurrentValueArray()
		{
			InitCurrentValueArray(this);
		}


		public virtual void SetCurrentValueArray(ArrayList from)
		{
			m_currentValue = from;
		}

		public bool CheckBase(SDBVariable vBase)
		{
			// A base must be a BASE variable; null or any other type is rejected.
			if(vBase == null || vBase.type != EVariableType.BASE)
				return false;

			int baseDim   = vBase.dimension;
			int baseLevel = vBase.level;

			if(m_run == null)
			{
	 			// Without a function, image studies accept any BASE variable; otherwise the base
	 			// dimension must be 1 or equal this variable's, and the base level must not exceed
	 			// this variable's level unless that level is 0. Example: base of dimension 1 at
	 			// level 2, variable at level 3: accepted; base at level 4: rejected.
	 			return (m_study.IsImage || ((baseDim == 1 || baseDim == m_dimension) && (m_level == 0 || (baseLevel <= m_level))));
			}

				EFunctionType code = m_run.type;
				// Functions built on another variable are checked against that variable's
				// dimension and level; NBLEV and SUMLEV use this variable's dimension but the
				// other variable's level. If that variable is not found, the base is rejected.
				switch (code)
				{
					// No base nor print allowed for some variables
					case EFunctionType.DICHO2:
					{
						SDBVariable sv2 = m_study.GetVariable( ((SDBFunctionDicho2)m_run).Var);
						if(sv2 != null && ((baseDim == 1 || baseDim == sv2.dimension) && (sv2.level==0 || (baseLevel <= sv2.level))))
						{ 
							return true;
						}
						break;
					}
					case EFunctionType.MIN:
					{
						SDBVariable sv2 = m_study.GetVariable( ((SDBFunctionMin)m_run).Var);
						if(sv2 != null && ((baseDim == 1 || baseDim == sv2.dimension) && (sv2.level==0 || (baseLevel <= sv2.level))))
						{ 
							return true;
						}
						break;
					}
					case EFunctionType.MAX:
					{
						SDBVariable sv2 = m_study.GetVariable( ((SDBFunctionMax)m_run).Var);
						if(sv2 != null && ((baseDim == 1 || baseDim == sv2.dimension) && (sv2.level==0 || (baseLevel <= sv2.level))))
						{ 
							return true;
						}
						break;
					}
					case EFunctionType.NBVAL:
					{
						SDBVariable sv2 = m_study.GetVariable( ((SDBFunctionNbVal)m_run).Var);
						if(sv2 != null && ((baseDim == 1 || baseDim == sv2.dimension) && (sv2.level==0 || (baseLevel <= sv2.level))))
						{ 
							return true;
						}
						break;
					}
					case EFunctionType.SUMVAL:
					{
						SDBVariable sv2 = m_study.GetVariable( ((SDBFunctionSumVal)m_run).Var);
						if(sv2 != null && ((baseDim == 1 || baseDim == sv2.dimension) && (sv2.level==0 || (baseLevel <= sv2.level))))
						{ 
							return true;
						}
						break;
					}
					case EFunctionType.NBLEV:
					{
						SDBVariable sv2 = m_study.GetVariable( ((SDBFunctionNbLev)m_run).Var);
						if(sv2 != null && ((baseDim == 1 || baseDim == m_dimension) && (sv2.level==0 || (baseLevel <= sv2.level))))
						{ 
							return true;
						}
						break;
					}
					case EFunctionType.SUMLEV:
					{
						SDBVariable sv2 = m_study.GetVariable( ((SDBFunctionSumLev)m_run).Var);
						if(sv2 != null && ((baseDim == 1 || baseDim == m_dimension) && (sv2.level==0 || (baseLevel <= sv2.level))))
						{ 
							return true;
						}
						break;
					}
					default:
					{
						// All other functions are checked against this variable itself, with no
						// image exception.
						return ((baseDim == 1 || baseDim == m_dimension) && (m_level==0 || (baseLevel <= m_level)));
					}
				}
			return false;
		}


		/// <summary>
		/// Builds the variable (to be usable for run).
		/// </summary>
		/// <returns></returns>
		public virtual bool Build()
		{
			string name = this.name;

			// An empty or non-word name makes the build fail before any state is touched.
			if(string.IsNullOrEmpty(name))
			{
				return false;
			}

			if(!IsValueValidForVariableName(name))
			{
				return false;
			}

			// Values are reset to NA here, so a rebuilt variable starts from empty slots.
			InitCurrentValueArray();
		
			if(m_study != null)
			{
				// A labels name that names no labels object fails the build; an empty name just
				// leaves m_vLabels null.
				m_vLabels = m_study.GetLabels(m_labels);
				if(m_labels != null && m_labels.Length>0 && m_vLabels == null)
				{
					return false;
				}
			}

			m_baseVariable = null;
			// An invalid base is recorded as a study error, but the build goes on and
			// m_baseVariable keeps the looked-up value.
			if(m_base != null && m_base.Length > 0)
			{
				m_baseVariable = m_study.GetVariable(m_base);
				if(!CheckBase(m_baseVariable))
				{
					m_study.AddError(0,0,this,"Study.Errors.InvalidVariableBase");
				}
			}

			// These flags are cached here from the function type and stay as they are until the
			// next Build.
			m_isConstantVariable = isConstantVariable();

			m_isInputVariable = isInputVariable();

			m_isImportVariable = isImportVariable();

			m_isImportCsvVariable = isImportCsvVariable();

			m_isCounterVariable = isCounterVariable();


			if(m_isImportVariable == true)
			{
				// The index is first checked against all import links, then counted only among
				// links whose first external key is an SDBExternalStdKey. Example: with links
				// [csv, std, std], index 1 picks the third link.
				int importLinkIndex = ((SDBFunctionImport)m_run).ImportLinkIndex;
				if(importLinkIndex < 0 || importLinkIndex >= m_study.ImportLinks.Count)
				{
					m_study.AddError(0,0,this,"Study.Errors.InvalidImportLink");
					return false;
				}
				else
				{
					ArrayList temp = new ArrayList();
					foreach(SDBImportLink link in study.ImportLinks)
					{
						if(link.ExternalKeys[0].GetType().Name == "SDBExternalStdKey")
						{
							temp.Add(link);
						}
					}
					if(importLinkIndex >= temp.Count)
					{
						m_study.AddError(0,0,this,"Study.Errors.InvalidImportLink");
						return false;
					}
					m_importLink = (SDBImportLink)temp[importLinkIndex];
					// Each successful Build of an import variable raises the chosen link's Used
					// count by one.
					m_importLink.Used++;
				}
			}

			if(m_isImportCsvVariable == true)
			{
				// Same selection for CSV imports, counted among links whose first external key is
				// an SDBExternalCsvKey.
				int importCsvLinkIndex = ((SDBFunctionImportCsv)m_run).ImportCsvLinkIndex;
				if(importCsvLinkIndex < 0 || importCsvLinkIndex >= m_study.ImportLinks.Count)
				{
					m_study.AddError(0,0,this,"Study.Errors.InvalidImportLink");
					return false;
				}
				else
				{
					ArrayList temp = new ArrayList();
					foreach(SDBImportLink link in study.ImportLinks)
					{
						if(link.ExternalKeys[0].GetType().Name == "SDBExternalCsvKey")
						{
							temp.Add(link);
						}
					}
					if(importCsvLinkIndex >= temp.Count)
					{
						m_study.AddError(0,0,this,"Study.Errors.InvalidImportLink");
						return false;
					}
					m_importCsvLink = (SDBImportLink)temp[importCsvLinkIndex];
					m_importCsvLink.Used++;
				}
			}


			// Find corresponding record types
			m_recordTypes.Clear();
			if(m_isInputVariable && m_study.RecordTypes.Count>0)
			{
				// An input function's record types are a comma-separated list of record numbers
				// such as "1,3". Each number is matched to the study's record type with that
				// recordNumber; numbers with no match are skipped, and an empty list means all
				// record types.
				string[] recordTypesStr = null;
				switch(m_run.type)
				{
					case EFunctionType.INPUT:
					{
						if(((SDBFunctionInput)m_run).RecordTypes.Length>0)
						{
							recordTypesStr=Regex.Split(((SDBFunctionInput)m_run).RecordTypes,",");
						}
						break;
					}
					case EFunctionType.INPUTCSV:
					{
						if(((SDBFunctionInputCsv)m_run).RecordTypes.Length>0)
						{
							recordTypesStr=Regex.Split(((SDBFunctionInputCsv)m_run).RecordTypes,",");
						}
						break;
					}
				}

				SDBRecordTypesList recordTypes = m_study.RecordTypes;
				if(recordTypesStr!=null)
				{
					foreach(string recordTypeStr in recordTypesStr)
					{
						int recordTypeNum=Convert.ToInt32(recordTypeStr);
						foreach(SDBRecordType recordType in recordTypes)
						{
							if(recordType.recordNumber == recordTypeNum)
							{
								m_recordTypes.Add(recordType);
								break;
							}
						}
					}
				}
				else
				{
					foreach(SDBRecordType recordType in recordTypes)
					{
						m_recordTypes.Add(recordType);
					}
				}
			}
			else
			{
				// Non-input variables, or studies with no record types, get every record type of
				// the study.
				foreach(SDBRecordType recordType in m_study.RecordTypes)
				{
					m_recordTypes.Add(recordType);
				}
			}


			// Build occurences (titles).
			if(m_dimension > 1)
			{
				foreach(SDBOccurence occurence in m_occurences)
				{
					occurence.Build();
				}
			}

			return true;
		}


		/// <summary>
		/// Sets the variable's dimension.
		/// </summary>
		/// it dim equals 1, the variable is not a multiple variable.
		/// <param name="dim"></param>
		protected void SetDimension(int dim)
		{
			// A dimension of 0 is stored as 1. The occurrence list is then trimmed or grown to dim
			// entries: from 2 occurrences, dim 4 adds two empty ones; dim 1 repeats RemoveAt(1)
			// until one entry is left; dim 0 empties it.
			m_dimension = (dim == 0 ? 1 : dim);

			int occNb = m_occurences.Count;

			if(dim < occNb)
			{
				for(int i=dim;i<occNb;i++)
					m_occurences.RemoveAt(dim);
			}
			else if (dim > 1)
			{
				for(int i=occNb;i<dim;i++)
					AddOccurence("");
			}
			// The function is rebuilt after every dimension change.
			ResetRun();
		}


		public void Read(string line)
		{
			if( m_run != null)
			{
				// Each source line is passed to the function, which sets the value; a variable
				// without a function ignores it.
				m_run.Run(line);
			}
		}

		public static void ParseArraySyntax(string exp, ref string name, ref int dim, ref int occurence)
		{
			if(exp != null)
			{
				// "NAME[n]" gives name NAME and dimension n, leaving occurence as passed in;
				// "NAME<n>" gives occurence n and dimension 1, the last character being taken as
				// the closing bracket: "AGE<2>" gives AGE and 2. Anything else yields the whole
				// text as name, dimension 1 and occurence 0.
				int pos  = exp.IndexOf("[");
				if( pos>=0 )
				{
					name = exp.Substring(0,pos);
					int end  = exp.Length-1;
					string dimStr  = exp.Substring(pos+1,end-pos-1);
					// Convert.ToInt32 throws on a non-numeric index.
					dim  = Convert.ToInt32(dimStr);
					return;
				}
				else
				{
					pos  = exp.IndexOf("<");
					if( pos>=0 )
					{
						name = exp.Substring(0,pos);
						int end  = exp.Length-1;
						string dimStr  = exp.Substring(pos+1,end-pos-1);
						occurence  = Convert.ToInt32(dimStr);
						dim = 1;
						return;
					}
				}
			}
			occurence = 0;// default
			dim = 1;// default
			name = exp;
			return;
		}

		public virtual int GetOccurenceIndex()
		{
			// A plain variable is not an occurrence, so it reports -1.
			return -1;
		}




		private string GetFunction()
		{
			if( m_run != null)
			{
				return m_run.ToString();
			}
			return m_function;
		}

		public void SetFunction(EFunctionType type)
		{
			// Replaces the function with a new default one of that type; unlike ResetRun, no
			// settings are carried over.
			m_run = SDBFunction.newFunction(type,this);
		}



		protected void SetLevel(int level)
		{
			// With levels, a level is accepted when within 0 to the study's levels for image
			// studies, or within 0 to the count of file structure items; anything else is ignored
			// and the old level stays. Without levels or without a study any value is kept.
			if(m_study != null && m_study.hasLevels)
			{
				if(m_study.IsImage  && (level >= 0 && level <= m_study.levels)) 
				{
					m_level = level;
				}
				else if( level >= 0 && level <= m_study.FileStructureItems.Count)
				{
					m_level = level;
				}
			}
			else
			{
				m_level = level;
			}
		}

		public SDBVariableData Dump()
		{
			// For dimension above one the snapshot is NA only if every occurrence is NA, and holds
			// one nested snapshot per occurrence; otherwise it holds a copy of the value list's
			// items.
			SDBVariableData vd = new SDBVariableData(this);

			if(m_dimension > 1)
			{
				vd.NA = true;
				foreach(SDBVariable occ in m_occurences)
				{
					vd.NA &= occ.NA;
					vd.currentValue.Add(occ.Dump());
				}
			}
			else
			{
				vd.NA = m_NA;
				vd.currentValue.InsertRange(0,m_currentValue);
			}
			return vd;
		}

		/// <summary>
		/// Undoes a Restore: writes the current NA flag back into vd and puts back the value array
		/// Restore set aside; nested snapshots are handed to the occurrences by position.
		/// </summary>
		public void Dump(SDBVariableData vd)
		{
			if( vd != null )
			{
				if(m_dimension > 1)
				{
					vd.NA = m_NA;
					int i = 0;
					foreach(SDBOccurence occ in m_occurences)
					{
						occ.Dump((SDBVariableData)vd.currentValue[i++]);
					}
				}
				else
				{
					vd.NA = m_NA;
					m_currentValue = m_copyCurrentValue;
				}
			}
		}
		
		public void Restore(SDBVariableData vd)
		{
			m_NA = vd.NA;
			// The current array is kept so Dump(SDBVariableData) can put it back; the snapshot's
			// own list then becomes the value array, so later changes to the values also change
			// the snapshot.
			m_copyCurrentValue = m_currentValue;

			if(m_dimension > 1)
			{
				foreach(SDBVariableData var in vd.currentValue)
				{
					if(var != null)
					{
						// Each nested snapshot restores the variable it was taken from.
						var.variable.Restore(var);
					}
				}
			}
			else
			{
				m_currentValue = vd.currentValue;
			}
		}

		
		/// <summary>
		/// By default value is the name of the variable.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return m_name;
		}

		public void AddToVarsUsed(string key)
		{
			// The name is stripped of any title first; only names that are variables of the study
			// are kept, once each, with a null value.
			key = SDBFunction.VarNameWithoutTitle(key);
			if(study.variablesHT.Contains(key) && !m_varsUsedHT.Contains(key))
			{
				m_varsUsedHT.Add(key,null);
			}
		}

		protected virtual int GetNumber()
		{
			if(m_study != null)
			{
				// IndexOf gives -1 for a variable not in the list, so that case also returns 0.
				return m_study.variables.IndexOf(this)+1;
			}
			return 0;
		}

		public virtual bool IsValueValidForVariableName(string value)
		{
			// Letters, digits and underscores only; the empty string matches too, which Build
			// rejects earlier.
			return Regex.IsMatch(value,@"^([\w])*$");
		}

		public void FilterByFormat()
		{
			if(m_dimension > 1)
			{
				foreach(SDBOccurence occurence in m_occurences)
				{
					occurence.FilterByFormat();
				}
			}
			else
			{
				// Applies only when the variable has a value and labels were resolved by Build.
				if(!m_NA && m_vLabels != null)
				{
					switch(m_type)
					{
						case EVariableType.SIMPLE:
						{
							// A SIMPLE or TEXT value without a format becomes NA, but the value
							// slot is left as it is because the flag is set directly, not through
							// the NA property.
							m_NA = (!m_vLabels.valueHasFormat(m_currentValue[0]));
							break;
						}
						case EVariableType.MULTIPLE:
						{
							// MULTIPLE keeps only codes that have a format, in order: codes [1, 5,
							// 7] where 5 has none become [1, 7]; if none remain the variable is
							// NA.
							ArrayList list = new ArrayList();
							foreach(object value in m_currentValue)
							{
								if(m_vLabels.valueHasFormat(value))
								{
									list.Add(value);
								}
							}
							m_currentValue.Clear();
							if(list.Count == 0)
							{
								m_NA = true;
							}
							else
							{
								m_currentValue.InsertRange(0,list);
							}
							break;
						}
						case EVariableType.TEXT:
						{
							m_NA = (!m_vLabels.valueHasFormat(m_currentValue[0]));
							break;
						}
					}
				}
			}
		}


		public Hashtable ReferencedBy()
		{
			// Returns, keyed by name, the other variables whose function parameters name this
			// variable.
			Hashtable htEnum = new Hashtable();
			Hashtable htOccu = new Hashtable();
			Hashtable ht = new Hashtable();

			foreach(SDBVariable variable in m_study.variables)
			{
				if(variable != this && variable.run != null)
				{
					// Each variable's names are collected afresh, so only its own uses count.
					htEnum.Clear();
					htOccu.Clear();
					variable.run.Parameters(htEnum,htOccu);
					if(htEnum.Contains(m_name) && !ht.Contains(variable.name))
					{
						ht.Add(variable.name,variable);
					}
				}
			}

			return ht;
		}

		protected void ResetNAHandler()
		{
			// NONE and unknown types get no handler, so setting NA on them only changes the flag.
			switch(m_type)
			{
				case EVariableType.NONE:
				{
					m_SetNAHandler = null;
					break;
				}
				case EVariableType.SIMPLE:
				{
					m_SetNAHandler = new SetNA(SetSimpleToNA);
					break;
				}
				case EVariableType.MULTIPLE:
				{
					m_SetNAHandler = new SetNA(SetMultipleToNA);
					break;
				}
				case EVariableType.NUMERIC:
				{
					m_SetNAHandler = new SetNA(SetNumericToNA);
					break;
				}
				case EVariableType.TEXT:
				{
					m_SetNAHandler = new SetNA(SetTextToNA);
					break;
				}
				case EVariableType.BASE:
				{
					m_SetNAHandler = new SetNA(SetBaseToNA);
					break;
				}
				default:
				{
					m_SetNAHandler = null;
					break;
				}
			}

			// Occurrences share the parent's handler, so NA on any of them writes the parent
			// type's marker.
			if(m_dimension > 1)
			{
				foreach(SDBOccurence occurence in m_occurences)
				{
					occurence.m_SetNAHandler = m_SetNAHandler;
				}
			}
		}

		protected static void SetSimpleToNA(SDBVariable variable)
		{
			// A missing or empty array is rebuilt by InitCurrentValueArray, which also sets NA and
			// writes the marker for the current type.
			if(variable.currentValue != null && variable.currentValue.Count > 0)
			{
				variable.currentValue[0] = int.MinValue;
			}
			else
			{
				InitCurrentValueArray(variable);
			}
		}

		protected static void SetNumericToNA(SDBVariable variable)
		{
			if(variable.currentValue != null && variable.currentValue.Count > 0)
			{
				variable.currentValue[0] = double.NaN;
			}
			else
			{
				InitCurrentValueArray(variable);
			}
		}

		protected static void SetMultipleToNA(SDBVariable variable)
		{
			// For MULTIPLE, NA is an empty list.
			if(variable.currentValue != null)
			{
				variable.currentValue.Clear();
			}
			else
			{
				InitCurrentValueArray(variable);
			}
		}

		protected static void SetTextToNA(SDBVariable variable)
		{
			if(variable.currentValue != null && variable.currentValue.Count > 0)
			{
				// The TEXT marker here is an empty string, as in InitCurrentValueArray;
				// InitFromForConcat writes null instead.
				variable.currentValue[0]="";
			}
			else
			{
				InitCurrentValueArray(variable);
			}
		}

		protected static void SetBaseToNA(SDBVariable variable)
		{
			if(variable.currentValue != null && variable.currentValue.Count > 0)
			{
				variable.currentValue[0] = false;
			}
			else
			{
				InitCurrentValueArray(variable);
			}
		}

		public bool HasFormat()
		{
			// True when a labels name is set, whether or not it names an existing labels object.
			return !String.IsNullOrEmpty(m_labels);
		}
	}
}
