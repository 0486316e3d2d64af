/*
 * Holds one record's values for a variable as they are read from a binary stream. Explanatory
 * variables keep integer codes and response variables keep doubles. The two factory classes
 * implement ISDBRescutVariableFactory, so a caller can build either kind from an SDBVariable with
 * or without a code list. Explanatory variables are chosen by variable type (simple, multiple or
 * text), and response variables are formatted only when a non-empty code list is given. After
 * construction, each explanatory Read overwrites values and read with the next record from the
 * reader.
 */
using System;
using System.IO;
using System.Collections;
using Sytaria.Study;

namespace Sytaria.Rescut
{
	public abstract class SDBRescutVariable
	{
		protected SDBRescutVariable()
		{
		}
	}

	public class SDBRescutExplanatoryVariableFactory : ISDBRescutVariableFactory
	{
		public SDBRescutVariable New(SDBVariable variable)
		{
			// The one-argument form passes an empty code list, so nbCodes is 0 and a MULTIPLE
			// variable gets a zero-length values array.
			return SDBRescutExplanatoryVariable.New(variable,new ArrayList());
		}

		public SDBRescutVariable New(SDBVariable variable, ArrayList codes)
		{
			return SDBRescutExplanatoryVariable.New(variable,codes);
		}
	}

	public class SDBRescutResponseVariableFactory : ISDBRescutVariableFactory
	{
		public SDBRescutVariable New(SDBVariable variable)
		{
			return SDBRescutResponseVariable.New(variable);
		}

		public SDBRescutVariable New(SDBVariable variable, ArrayList codes)
		{
			return SDBRescutResponseVariable.New(variable,codes);
		}
	}

	public abstract class SDBRescutExplanatoryVariable : SDBRescutVariable
	{
		protected SDBVariable m_variable;
		protected ArrayList m_codesList;
		protected Hashtable m_codes;
		/// <summary>
		/// Number of valid entries at the front of m_values after the last Read. It is 0 or 1 for
		/// simple and text variables, and the count taken from the stream for multiple ones.
		/// </summary>
		protected int m_read;
		protected int[] m_values;

		public SDBVariable variable
		{
			get {return m_variable;}
			set {m_variable = value;}
		}

		public int nbCodes
		{
			get {return m_codes.Count;}
		}

		public Hashtable codes
		{
			get {return m_codes;}
		}

		public int read
		{
			get {return m_read;}
		}

		public int[] values
		{
			get {return m_values;}
		}

		protected SDBRescutExplanatoryVariable(SDBVariable variable, ArrayList codes)
		{
			m_variable = variable;
			m_codesList = codes;

			// Maps each code to its position in the list, so a code can be turned back into an
			// index. Hashtable.Add throws ArgumentException if the same code appears twice in the
			// list.
			m_codes = new Hashtable();
			for (int i = 0;i < codes.Count;i++)
			{
				m_codes.Add(codes[i],i);
			}
			
			m_read = 0;
		}

		public static SDBRescutExplanatoryVariable New(SDBVariable v, ArrayList codes)
		{
			switch(v.type)
			{
				case EVariableType.SIMPLE: return new SDBRescutSimpleExplanatoryVariable(v,codes);
				case EVariableType.MULTIPLE: return new SDBRescutMultipleExplanatoryVariable(v,codes);
				case EVariableType.TEXT: return new SDBRescutTextExplanatoryVariable(v,codes);
				// Any other variable type is rejected, with the type's name as the exception
				// message.
				default: throw new InvalidCastException(v.typeAsString);
			}
		}

		public abstract void Read(BinaryReader reader);		
	}

	public class SDBRescutSimpleExplanatoryVariable : SDBRescutExplanatoryVariable
	{
		public SDBRescutSimpleExplanatoryVariable(SDBVariable variable, ArrayList codes) : base(variable, codes)
		{
			m_values = new int[1];
		}

		public override void Read(BinaryReader reader)
		{
			m_values[0] = reader.ReadInt32();
			// Int32.MinValue is treated as no value: read becomes 0, while values[0] still holds
			// that marker.
			m_read =  (m_values[0] == Int32.MinValue) ? 0 : 1;
		}
	}

	public class SDBRescutTextExplanatoryVariable : SDBRescutExplanatoryVariable
	{
		public SDBRescutTextExplanatoryVariable(SDBVariable variable, ArrayList codes) : base(variable, codes)
		{
			m_values = new int[1];
		}

		public override void Read(BinaryReader reader)
		{	
			m_values[0] = reader.ReadInt32();
			m_read =  (m_values[0] == Int32.MinValue) ? 0 : 1;
		}
	}

	public class SDBRescutMultipleExplanatoryVariable : SDBRescutExplanatoryVariable
	{
		public SDBRescutMultipleExplanatoryVariable(SDBVariable variable, ArrayList codes) : base(variable, codes)
		{
			// One slot per code. A record whose count exceeds codes.Count makes Read throw
			// IndexOutOfRangeException.
			m_values = new int[codes.Count];
		}

		public override void Read(BinaryReader reader)
		{
			// A multiple record is a count followed by that many Int32 codes. For example, 2, 5, 7
			// sets read to 2 and values[0] and values[1] to 5 and 7. Slots past read keep data
			// from earlier records.
			m_read = reader.ReadInt32();
			for (int i = 0; i < m_read;i++)
			{
				m_values[i] = reader.ReadInt32();
			}
		}
	}

	public abstract class SDBRescutResponseVariable : SDBRescutVariable
	{
		protected SDBVariable m_variable;
		protected ArrayList m_codesList;
		protected Hashtable m_codes;
		protected int m_read;
		protected double[] m_values;

		public ArrayList codesList
		{
			get {return m_codesList;}
		}

		public Hashtable codes
		{
			get {return m_codes;}
		}

		public int read
		{
			get {return m_read;}
		}

		public double[] values
		{
			get {return m_values;}
		}

		public SDBVariable variable
		{
			get {return m_variable;}
		}

		public abstract int nbCodes
		{
			get;
		}

		public abstract int maxCodes 
		{
			get;
		}

		public abstract bool isFormatted
		{
			get;
		}

		protected SDBRescutResponseVariable(SDBVariable variable)
		{
			m_variable = variable;
		}

		public static SDBRescutResponseVariable New(SDBVariable variable)
		{
			return new SDBRescutUnformattedVariable(variable);
		}

		public static SDBRescutResponseVariable New(SDBVariable variable, ArrayList codes)
		{
			// A null list and an empty list both give an unformatted variable; only a non-empty
			// list gives a formatted one.
			if (codes == null || codes.Count == 0)
			{
				return new SDBRescutUnformattedVariable(variable);
			}
			else
			{
				return new SDBRescutFormattedVariable(variable,codes);
			}
		}

		public abstract void Read(BinaryReader reader);
	}
}
