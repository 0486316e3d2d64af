/*
 * Reads fields of CSV records into study variables. Each function finds the record for the current
 * key through the variable's CSV import link, fetches one or more numbered fields, and converts
 * them into a boolean, integer, number, text or list of codes. The base class holds the field
 * position, value count, steps and blank handling, and saves them to and loads them from a
 * "function" XML element. It also turns raw field text into numbers, with Int32.MinValue or NaN
 * meaning no value. Each subclass sets its code and overrides one of two _Run forms: the plain
 * form fills the variable itself, while the form taking an index fills that occurrence and shifts
 * the field by index times the occurrence step.
 */
using System;
using System.Collections;
using System.Xml;
using Sytaria.Utils;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// base class for csv import functions.
	/// </summary>
	public class SDBFunctionImportCsv : SDBFunction
	{
		/// <summary>
		/// Blank fields are read as zero if true.
		/// </summary>
		protected bool m_spaceToZero = false;
		/// <summary>
		/// Index of the "variable card" used.
		/// </summary>
		protected int m_index = 0;
		/// <summary>
		/// Reading start position in the record.
		/// </summary>
		protected int m_field = 1;
		/// <summary>
		/// Number of column to read.
		/// </summary>
		protected int m_nbValues = 1;
		/// <summary>
		/// Step value between each field to read.
		/// </summary>
		protected int m_valueStep = 1;
		/// <summary>
		/// Read field by field or one by one.
		/// </summary>
		protected bool m_byValue = true;			
		/// <summary>
		/// Step in occurences.
		/// </summary>
		protected int m_occurStep = 1;
		/// <summary>
		/// Function model.
		/// </summary>
		protected string m_line = "";
		/// <summary>
		/// Number of the "variable card" used in the Csv function.
		/// </summary>
		protected int m_importCsvLinkIndex = -1;
		/// <summary>
		/// Just a flag to say that the function could build or not.
		/// </summary>
		private bool m_valid = true;
		/// <summary>
		/// Constructor.
		/// </summary>
		public SDBFunctionImportCsv(SDBVariable variable, string line) : base(variable)
		{
			// Keeps the function model text; InitFrom copies it and the Line property exposes it
			// without a setter.
			m_line = line;
			// Set the type and the code name
			m_name = "ImportCsv";
			// The type is the same for every CSV import function; each subclass constructor then
			// sets only m_code, which picks the kind of variable it fills.
			m_type = EFunctionType.IMPORTCSV;			
		}
		/// <summary>
		/// Convert a string to an integer.
		/// if the string is empty and m_spaceToZero,
		/// return 0 else return Integer.minValue.
		/// </summary>
		protected int GetInt(string item)
		{
			// Int32.MinValue is the no-value marker: the Simple functions set NA when they get it
			// back, and the Base and Multiple functions drop it because it is not above zero.
			int int_val = Int32.MinValue;
			try
			{
				// Without blank-to-zero the text is trimmed first, so an all-blank field becomes
				// empty, skips conversion and keeps the marker.
				if(!m_spaceToZero)
					item = item.Trim();
				// With blank-to-zero the untrimmed text is always converted, even when empty, so a
				// blank field throws and reaches the catch below.
				if(item.Length != 0 || m_spaceToZero) 
				{
					// Text that is not an integer, or an integer outside the Int32 range, throws
					// and falls into the catch.
					int_val = Convert.ToInt32(item);
				}
			}
			catch(Exception)
			{
				// Only a blank field under blank-to-zero becomes 0; non-numeric or overflowing
				// text keeps Int32.MinValue. Example: "  " gives 0 with the flag and
				// Int32.MinValue without it.
				if(item.Trim().Length == 0 && m_spaceToZero)
					// the field is '' and m_spaceToZero is true, return 0
					int_val = 0;
			}
			return int_val;
		}
		/// <summary>
		/// Convert a string to an numeric.
		/// if the string is empty and m_spaceToZero,
		/// return 0.0 else return NaN.
		/// </summary>
		protected double GetNumeric(string item)
		{
			// NaN is the no-value marker here; the Numeric functions set NA from Double.IsNaN on
			// the result.
			double double_val = Double.NaN;
			try
			{
				if(!m_spaceToZero)
					item = item.Trim();
				// Follows the same flow as GetInt: blank text under blank-to-zero is passed on,
				// its conversion throws, and the catch yields 0.0.
				if(item.Length>0 || m_spaceToZero) 
				{
					// The shared configuration culture decides the decimal separator, so the same
					// field text can parse differently depending on that setting.
					double_val = Convert.ToDouble(item, SDBConfiguration.ci);
				}
			}
			catch(Exception)
			{
				// Only blank text becomes 0.0; any other text that fails to convert stays NaN.
				if(item.Trim().Length == 0 && m_spaceToZero)
					// the field is '' and m_spaceToZero is true, return 0
					double_val = 0.0;
			}
			return double_val;
		}
		/// <summary>
		/// Override the ToString method.
		/// </summary>
		public override string ToString()
		{
			// Array list for the different links
			ArrayList linksList = new ArrayList();
			// Loop
			foreach( SDBImportLink link in m_variable.study.ImportLinks)
			{
				// Only links whose first external key is a CSV key are kept, so
				// m_importCsvLinkIndex counts positions in this filtered list, not in the study's
				// full link list.
				if(link.ExternalKeys[0].GetType().Name == "SDBExternalCsvKey")
				{
					// Add the link
					linksList.Add(link);
				}
			}
			// Init function name
			string funcName = "";
			// Currently link
			if (m_importCsvLinkIndex > -1)
				funcName = ((SDBImportLink)linksList[m_importCsvLinkIndex]).Name;
			// Define the result
			string res = null;
			// Step
			if (m_occurStep != 0)
				res = m_name + "(" + funcName + " / " +
					m_field.ToString()
					+ (m_variable.type == EVariableType.MULTIPLE && m_byValue ? " * " + m_nbValues.ToString() : "")
					+ (!m_byValue ? " / byRank" : "")
					+ (m_variable.dimension > 1 ? " / Step=" + m_occurStep.ToString() : "")
					+ (m_spaceToZero ? " / b" : "")
					+ ")";
			else
				res = m_name + "(" + funcName + " / " +
					m_field.ToString()
					+ (m_variable.type == EVariableType.MULTIPLE && m_byValue ? " * " + m_nbValues.ToString() : "")
					+ (!m_byValue ? " / byRank" : "")
					+ (m_spaceToZero ? " / b" : "")
					+ ")";
			// Example: field 5 of link L, on a multiple variable read by value with 3 values,
			// dimension above 1, occurrence step 2 and blank-to-zero, gives "ImportCsv(L / 5 * 3 /
			// Step=2 / b)". With occurrence step 0 the Step part is left out.
			return res;			
		}
		/// <summary>
		/// Load into this function the same narameters
		/// of the given function.
		/// </summary>
		public override void InitFrom(SDBFunction from)
		{	
			// The cast requires the source to be a CSV import function; passing any other
			// SDBFunction makes it throw InvalidCastException.
			SDBFunctionImportCsv func = (SDBFunctionImportCsv)from;
			// Base parameters are copied first, then the CSV reading settings and the chosen link
			// index.
			base.InitFrom(from);
			m_field = func.Field;
			m_nbValues = func.NbValues;
			m_valueStep = func.ValueStep;
			m_spaceToZero = func.SpaceToZero;
			m_byValue = func.ByValue;
			m_occurStep = func.OccurStep;
			m_line = func.Line;
			m_importCsvLinkIndex =func.ImportCsvLinkIndex;
		}

		/// <summary>
		/// Load from an xml file.
		/// </summary>
		public override void Load(XmlNode xmlFunction)	
		{
			// Attribute names match those written by ToXML, so a saved function reloads with the
			// same reading settings.
			m_field =  SDBXmlReader.GetInt(xmlFunction, "field");
			m_nbValues = SDBXmlReader.GetInt(xmlFunction, "nbValues");				
			m_spaceToZero = SDBXmlReader.GetBool(xmlFunction, "spaceToZero");
			m_occurStep =  SDBXmlReader.GetInt(xmlFunction, "occurStep");
			m_byValue = SDBXmlReader.GetBool(xmlFunction, "byValue");
			m_valueStep =  SDBXmlReader.GetInt(xmlFunction, "valueStep");
			// The variable's size follows the value count, and the Multiple functions use that
			// size as the number of fields read in by-value mode.
			m_variable.size = m_nbValues;
			// A value of -1 means no link is chosen, which makes PrivateBuild return false.
			m_importCsvLinkIndex = SDBXmlReader.GetInt(xmlFunction, "importCsvLinkIndex");
		}
		/// <summary>
		/// Export to xml format.
		/// </summary>
		public override void ToXML(XmlWriter xmlWriter)		
		{
			// Type and code are saved as their short integer values, followed by the reading
			// settings, with booleans written as "1" or "0".
			xmlWriter.WriteStartElement("function");
			// Save also the type
			xmlWriter.WriteAttributeString("type", ((short)m_type).ToString());
			// Save the code
			xmlWriter.WriteAttributeString("code", ((short)m_code).ToString());
			xmlWriter.WriteAttributeString("field", m_field.ToString());
			xmlWriter.WriteAttributeString("nbValues", m_nbValues.ToString());
			xmlWriter.WriteAttributeString("spaceToZero", (m_spaceToZero ? "1" : "0"));
			xmlWriter.WriteAttributeString("occurStep", m_occurStep.ToString());
			xmlWriter.WriteAttributeString("byValue", (m_byValue ? "1" : "0"));
			xmlWriter.WriteAttributeString("valueStep", m_valueStep.ToString());
			xmlWriter.WriteAttributeString("importCsvLinkIndex",  m_importCsvLinkIndex.ToString());
			xmlWriter.WriteEndElement();
		}
		/// <summary>
		/// Method to overload for the building specific to each functions.
		/// </summary>
		protected override bool PrivateBuild()
		{
			// A function with no CSV link chosen fails to build.
			m_valid = (m_importCsvLinkIndex != -1);
			// A build succeeds only when a CSV link has been chosen; the result is also kept in
			// m_valid.
			return m_valid;
		}

		/// <summary>
		/// Accessors.
		/// </summary>
		public int Field
		{
			get 
			{
				return m_field;
			}
			set 
			{
				// Changing Field moves the first field read; the Dim functions add index times
				// OccurStep to it.
				m_field = value;
			}
		}
		public int NbValues
		{
			get 
			{
				return m_nbValues;
			}
			set 
			{
				m_nbValues = value;
			}
		}
		public bool SpaceToZero
		{
			get 
			{
				return m_spaceToZero;
			}
			set 
			{
				m_spaceToZero = value;
			}
		}
		public int OccurStep
		{
			get 
			{
				return m_occurStep;
			}
			set 
			{
				// An occurrence step of 0 makes every occurrence read the same field, and ToString
				// then drops its Step part.
				m_occurStep = value;
			}
		}
		public bool ByValue
		{
			get 
			{
				return m_byValue;
			}
			set 
			{
				m_byValue = value;
			}
		}
		public int ValueStep
		{
			get 
			{
				return m_valueStep;
			}
			set 
			{
				// ValueStep is the field stride between successive values in the Multiple by-value
				// loops.
				m_valueStep = value;
			}
		}
		public string Line
		{
			get 
			{
				// No setter: the value comes only from the constructor or from InitFrom.
				return m_line;
			}
		}
		public int ImportCsvLinkIndex
		{
			get 
			{
				return m_importCsvLinkIndex;
			}
			set 
			{
				m_importCsvLinkIndex = value;
			}
		}
	}

	/// <summary>
	/// Importation function in variable Base (boolean value)
	/// </summary>
	public class SDBFunctionImportCsvBase : SDBFunctionImportCsv
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SDBFunctionImportCsvBase(SDBVariable variable, string line) :
			base(variable, line)
		{
			// BASE: the variable holds one boolean taken from a single field.
			m_code = EFunctionCode.BASE;
        }

        /// <summary>
        /// Execute to the function.
        /// </summary>
        protected override void _Run()
        {
            try
            {
                // The link, key lookup and fetch all sit inside this outer try, so any failure
                // ends as false and NA. That includes a key absent from IndexHT, whose null entry
                // cannot be unboxed to Int64.
                SDBImportLink link = variable.importCsvLink;
                string compositeKey = link.GetCompositeKey();
                // Check
                if (compositeKey == null)
                {
                    // With no key, only NA is set and the stored value is left as it was.
                    variable.NA = true;
                    return;
                }
                Int64 pos = (Int64)link.IndexHT[compositeKey];
                Int32 recordLength = link.RecordLength;
                // Return the answer				 		
                try
                {
                    // The field becomes true only when it parses to an integer above zero; blank,
                    // zero, negative or non-numeric text gives false.
                    string respons = link.FetchCsv(pos, Field);
                    m_variable.currentValue[0] = (GetInt(respons) > 0);
                    // NA mirrors the boolean, so a false answer is reported as missing rather than
                    // as a recorded false.
                    m_variable.NA = !(bool)m_variable.currentValue[0];
                }
                catch (Exception)
                {
                    // A fetch or parse failure gives the same false-and-NA result as the outer
                    // catch.
                    m_variable.currentValue[0] = false;
                    m_variable.NA = true;
                }
                return;
            }
            catch (Exception)
            {
                m_variable.currentValue[0] = false;
                m_variable.NA = true;
            }
        }
    }

    /// <summary>
    /// Importation function in variable Base (boolean value) in dimension.
    /// </summary>
    public class SDBFunctionImportCsvBaseDim : SDBFunctionImportCsv
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SDBFunctionImportCsvBaseDim(SDBVariable variable, string line) :
			base(variable, line)
		{
			// BASEDIM: one boolean per occurrence, each read from its own field.
			m_code = EFunctionCode.BASEDIM;
        }

        /// <summary>
        /// Execute to the function.
        /// </summary>
        protected override void _Run(int index)
        {
            // Every outcome below writes to the occurrence fetched next, not to the parent
            // variable.
            SDBImportLink link = variable.importCsvLink;
            // Get the occurence
            SDBVariable occurence = m_variable.GetOccurence(index);
            try
            {
                // The key depends on the occurrence index, so each occurrence can point at a
                // different record.
                string compositeKey = link.GetCompositeKey(index);
                if (compositeKey == null)
                {
                    occurence.currentValue[0] = false;
                    occurence.NA = true;
                    return;
                }
                Int64 pos = (Int64)link.IndexHT[compositeKey];
                Int32 recordLength = link.RecordLength;
                // Return the answer				 		
                try
                {
                    // The occurrence index shifts the field: with Field 3 and an occurrence step
                    // of 2, occurrence 4 reads field 3 + 4 * 2 = 11.
                    string respons = link.FetchCsv(pos, Field + index * m_occurStep);
                    occurence.currentValue[0] = (GetInt(respons) > 0);
                    // As in the plain form, false and NA always go together.
                    occurence.NA = !(bool)occurence.currentValue[0];
                }
                catch (Exception)
                {
                    occurence.currentValue[0] = false;
                    occurence.NA = true;
                }
                return;
            }
            catch (Exception)
            {
                occurence.currentValue[0] = false;
                occurence.NA = true;
            }
        }
    } 
	/// <summary>
	/// Importation function in variable Multiple.
	/// </summary>
	public class SDBFunctionImportCsvMultiple : SDBFunctionImportCsv
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SDBFunctionImportCsvMultiple(SDBVariable variable, string line) :
			base(variable, line)
		{
			// MULTIPLE: the variable holds a list of codes, built either from several fields (by
			// value) or from the characters of one field (by rank).
			m_code = EFunctionCode.MULTIPLE;
        }

        /// <summary>
        /// Execute to the function.
        /// </summary>
        protected override void _Run()
        {
            // The list is emptied first so that codes from the previous record never carry over,
            // even when the run stops early.
            m_variable.currentValue.Clear();
            string csvItem = null;
            // start is a field number; by-value mode advances it by m_valueStep, while by-rank
            // mode reads only this first field.
            int start = Field;
            SDBImportLink link = variable.importCsvLink;
            string compositeKey = link.GetCompositeKey();
            // Check
            if (compositeKey == null)
            {
                variable.NA = true;
                return;
            }
            Int64 pos = (Int64)link.IndexHT[compositeKey];
            Int32 recordLength = link.RecordLength;
            // Return the answer				 		
            if (ByValue)
            {
                // By value, m_variable.size fields are read. Example: Field 4, step 2 and size 3
                // read fields 4, 6 and 8, and a field holding 7 adds code 7.
                for (int i = 0; i < m_variable.size; i++)
                {
                    try
                    {
                        // A fetch failure stops the loop and marks the whole variable NA; codes
                        // already added stay in the list.
                        csvItem = link.FetchCsv(pos, start);
                    }
                    catch (Exception)
                    {
                        m_variable.NA = true;
                        return;
                    }
                    try
                    {
                        if (csvItem != null)
                        {
                            int v = GetInt(csvItem);
                            // Only positive codes are kept; 0, negatives and the Int32.MinValue
                            // no-value marker are dropped.
                            if (v > 0)
                                m_variable.currentValue.Add(v);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error(Convert.ToString(e));
                    }
                    start += m_valueStep;
                }
            }
            else
            {
                try
                {
                    csvItem = link.FetchCsv(pos, start);
                }
                catch (Exception)
                {
                    m_variable.NA = true;
                    return;
                }
                if (csvItem != null)
                {
                    // By rank, each character that is neither '0' nor a space selects its 1-based
                    // position. Example: "0 1x0" selects 3 and 4.
                    for (int i = 0; i < csvItem.Length; i++)
                    {
                        if (('0' != csvItem[i]) && (' ' != csvItem[i]))
                        {
                            m_variable.currentValue.Add(i + 1);
                        }
                    }
                }
            }
            ArrayToSet(m_variable.currentValue);
            // NA follows from the list ending empty, whichever mode filled it.
            m_variable.NA = (m_variable.currentValue.Count == 0);
        }
    }

    /// <summary>
    /// Importation function in variable Multiple in dimension.
    /// </summary>
    public class SDBFunctionImportCsvMultipleDim : SDBFunctionImportCsv
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SDBFunctionImportCsvMultipleDim(SDBVariable variable, string line) :
			base(variable, line)
		{
			// MULTIPLEDIM: a code list per occurrence, read by value or by rank as in MULTIPLE.
			m_code = EFunctionCode.MULTIPLEDIM;
        }

        /// <summary>
        /// Execute to the function.
        /// </summary>
        protected override void _Run(int index)
        {
            // Get the occurence
            SDBVariable occurence = m_variable.GetOccurence(index);
            // Each occurrence's own list is cleared and filled, while the value count still comes
            // from the parent variable's size.
            occurence.currentValue.Clear();
            string csvItem = null;
            // The first field is shifted by occurrence: Field 2, occurrence step 5 and occurrence
            // 3 start at field 2 + 3 * 5 = 17.
            int start = Field + index * m_occurStep;
            SDBImportLink link = variable.importCsvLink;
            string compositeKey = link.GetCompositeKey(index);
            // Check
            if (compositeKey == null)
            {
                occurence.NA = true;
                return;
            }
            Int64 pos = (Int64)link.IndexHT[compositeKey];
            Int32 recordLength = link.RecordLength;
            // Return the answer				 		
            if (ByValue)
            {
                for (int i = 0; i < m_variable.size; i++)
                {
                    try
                    {
                        csvItem = link.FetchCsv(pos, start);
                    }
                    catch (Exception)
                    {
                        occurence.NA = true;
                        return;
                    }
                    try
                    {
                        if (csvItem != null)
                        {
                            int v = GetInt(csvItem);
                            if (v > 0)
                                occurence.currentValue.Add(v);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error(Convert.ToString(e));
                    }
                    // Within one occurrence, fields are spaced by m_valueStep, independently of
                    // the occurrence step.
                    start += m_valueStep;
                }
            }
            else
            {
                try
                {
                    csvItem = link.FetchCsv(pos, start);
                }
                catch (Exception)
                {
                    m_variable.NA = true;
                    return;
                }
                if (csvItem != null)
                {
                    for (int i = 0; i < csvItem.Length; i++)
                    {
                        if (('0' != csvItem[i]) && (' ' != csvItem[i]))
                        {
                            occurence.currentValue.Add(i + 1);
                        }
                    }
                }
            }
            ArrayToSet(occurence.currentValue);
            // NA is decided per occurrence, from that occurrence's own list.
            occurence.NA = (occurence.currentValue.Count == 0);
        }
    }

    /// <summary>
    /// Importation function in variable Numeric.
    /// </summary>
    public class SDBFunctionImportCsvNumeric : SDBFunctionImportCsv
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SDBFunctionImportCsvNumeric(SDBVariable variable, string line) :
			base(variable, line)
		{
			// NUMERIC: one double read from a single field.
			m_code = EFunctionCode.NUMERIC;
		}
		protected override void _Run()
		{
			try 
			{
				SDBImportLink link = variable.importCsvLink;
				string compositeKey = link.GetCompositeKey();
				// Check
				if(compositeKey == null)
				{
					variable.NA = true;
					return;
				}
				Int64 pos = (Int64)link.IndexHT[compositeKey];
				Int32 recordLength = link.RecordLength;
				// Return the answer				 		
				try
				{
					string respons = link.FetchCsv(pos, Field);
					// Blank text gives NaN, or 0.0 under blank-to-zero; the configured culture
					// governs the rest of the parse.
					double numeric = GetNumeric(respons);
					m_variable.currentValue[0]	= numeric;
					// NA comes only from NaN, so 0.0 counts as a real value here, unlike in the
					// Base functions.
					m_variable.NA	 =	Double.IsNaN(numeric);
				}	
				catch(Exception)
				{
					m_variable.currentValue[0]	= Double.NaN;
					m_variable.NA = true;
				}
				return;
			}
			catch(Exception)
			{
				// Failure paths store NaN so that the value and NA stay consistent.
				m_variable.currentValue[0] = Double.NaN;
				m_variable.NA = true;						
			}
		}
	}

    /// <summary>
    /// Importation function in variable Numeric in dimension.
    /// </summary>
    public class SDBFunctionImportCsvNumericDim : SDBFunctionImportCsv
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SDBFunctionImportCsvNumericDim(SDBVariable variable, string line) :
			base(variable, line)
		{
			// NUMERICDIM: one double per occurrence.
			m_code = EFunctionCode.NUMERICDIM;
        }

        /// <summary>
        /// Execute to the function.
        /// </summary>
        protected override void _Run(int index)
        {
            SDBImportLink link = variable.importCsvLink;
            // Get the occurence
            SDBVariable occurence = m_variable.GetOccurence(index);
            try
            {
                string compositeKey = link.GetCompositeKey(index);
                // Check
                if (compositeKey == null)
                {
                    occurence.currentValue[0] = Double.NaN;
                    occurence.NA = true;
                    return;
                }
                Int64 pos = (Int64)link.IndexHT[compositeKey];
                Int32 recordLength = link.RecordLength;
                // Return the answer				 		
                try
                {
                    // The field is shifted by index times the occurrence step, as in the other Dim
                    // functions.
                    string respons = link.FetchCsv(pos, Field + index * m_occurStep);
                    double numeric = GetNumeric(respons);
                    occurence.currentValue[0] = numeric;
                    occurence.NA = Double.IsNaN(numeric);
                }
                catch (Exception)
                {
                    occurence.currentValue[0] = Double.NaN;
                    occurence.NA = true;
                }
                return;
            }
            catch (Exception)
            {
                occurence.currentValue[0] = Double.NaN;
                occurence.NA = true;
            }
        }
    }
	/// <summary>
	/// Importation function in variable Simple.
	/// </summary>
	public class SDBFunctionImportCsvSimple : SDBFunctionImportCsv
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SDBFunctionImportCsvSimple(SDBVariable variable, string line) :
			base(variable, line)
		{
			// SIMPLE: one integer read from a single field.
			m_code = EFunctionCode.SIMPLE;
        }

        /// <summary>
        /// Execute to the function.
        /// </summary>
        protected override void _Run()
        {
            try
            {
                SDBImportLink link = variable.importCsvLink;
                string compositeKey = link.GetCompositeKey();
                // Check
                if (compositeKey == null)
                {
                    variable.NA = true;
                    return;
                }
                Int64 pos = (Int64)link.IndexHT[compositeKey];
                Int32 recordLength = link.RecordLength;
                // Return the answer				 		
                try
                {
                    string respons = link.FetchCsv(pos, Field);
                    // Int32.MinValue marks no value; 0 and negatives are kept as real values.
                    int int_val = GetInt(respons);
                    m_variable.currentValue[0] = int_val;
                    m_variable.NA = (int_val == Int32.MinValue);
                }
                catch (Exception)
                {
                    // Failure paths store the same marker so that the value and NA agree.
                    m_variable.currentValue[0] = Int32.MinValue;
                    m_variable.NA = true;
                }
                return;
            }
            catch (Exception)
            {
                m_variable.currentValue[0] = Int32.MinValue;
                m_variable.NA = true;
            }
        }
    }

    /// <summary>
    /// Importation function in variable Simple in diemension.
    /// </summary>
    public class SDBFunctionImportCsvSimpleDim : SDBFunctionImportCsv
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SDBFunctionImportCsvSimpleDim(SDBVariable variable, string line) :
			base(variable, line)
		{
			// SIMPLEDIM: one integer per occurrence.
			m_code = EFunctionCode.SIMPLEDIM;
        }

        /// <summary>
        /// Execute to the function.
        /// </summary>
        protected override void _Run(int index)
        {
            SDBImportLink link = m_variable.importCsvLink;
            // Get the occurence
            SDBVariable occurence = m_variable.GetOccurence(index);
            try
            {
                string compositeKey = link.GetCompositeKey(index);
                // Check
                if (compositeKey == null)
                {
                    occurence.currentValue[0] = Int32.MinValue;
                    occurence.NA = true;
                    return;
                }
                Int64 pos = (Int64)link.IndexHT[compositeKey];
                Int32 recordLength = link.RecordLength;
                // Return the answer				 		
                try
                {
                    // With Field 1 and occurrence step 4, occurrence 2 reads field 9.
                    string respons = link.FetchCsv(pos, Field + index * m_occurStep);
                    int int_val = GetInt(respons);
                    occurence.currentValue[0] = int_val;
                    occurence.NA = (int_val == Int32.MinValue);
                }
                catch (Exception)
                {
                    occurence.currentValue[0] = Int32.MinValue;
                    occurence.NA = true;
                }
                return;
            }

            catch (Exception)
            {
                occurence.currentValue[0] = Int32.MinValue;
                occurence.NA = true;
            }
        }
    }
	/// <summary>
	/// Importation function in variable Text.
	/// </summary>
	public class SDBFunctionImportCsvText : SDBFunctionImportCsv
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SDBFunctionImportCsvText(SDBVariable variable, string line) :
			base(variable, line)
		{
			// TEXT: one trimmed string read from a single field.
			m_code = EFunctionCode.TEXT;
        }

        /// <summary>
        /// Execute to the function.
        /// </summary>
        protected override void _Run()
        {
            try
            {
                SDBImportLink link = variable.importCsvLink;
                string compositeKey = link.GetCompositeKey();
                // Check
                if (compositeKey == null)
                {
                    variable.NA = true;
                    return;
                }
                // Check the key exist
                if (link.IndexHT.Contains(compositeKey))
                {
                    // The key was checked against IndexHT just above, so this unboxing has an
                    // entry to convert; a missing key goes to the else branch and sets NA.
                    Int64 pos = (Int64)link.IndexHT[compositeKey];
                    Int32 recordLength = link.RecordLength;
                    // Return the answer				 		
                    try
                    {
                        string respons = link.FetchCsv(pos, Field);
                        // A null or all-blank field is stored as empty text and marked NA.
                        if (respons == null || respons.Trim().Length == 0)
                        {
                            m_variable.currentValue[0] = "";
                            m_variable.NA = true;
                        }
                        else
                        {
                            // Stored text is trimmed, so "  ab " becomes "ab".
                            m_variable.currentValue[0] = respons.Trim();
                            m_variable.NA = false;
                        }
                    }

                    catch (Exception)
                    {
                        // On a fetch failure only NA changes; the previous text stays in the
                        // value.
                        m_variable.NA = true;
                    }
                }
                else
                    m_variable.NA = true;
                return;
            }

            catch (Exception)
            {
                m_variable.NA = true;
            }
        }
    }

    /// <summary>
    /// Importation function in variable Text in dimension.
    /// </summary>
    public class SDBFunctionImportCsvTextDim : SDBFunctionImportCsv
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SDBFunctionImportCsvTextDim(SDBVariable variable, string line) :
			base(variable, line)
		{
			// TEXTDIM: one trimmed string per occurrence.
			m_code = EFunctionCode.TEXTDIM;
        }

        /// <summary>
        /// Execute to the function.
        /// </summary>
        protected override void _Run(int index)
        {
            SDBImportLink link = m_variable.importCsvLink;
            // Get the occurence
            SDBVariable occurence = m_variable.GetOccurence(index);
            try
            {
                string compositeKey = link.GetCompositeKey(index);
                // Check
                if (compositeKey == null)
                {
                    occurence.NA = true;
                    return;
                }
                // Check the key exist
                if (link.IndexHT.Contains(compositeKey))
                {
                    Int64 pos = (Int64)link.IndexHT[compositeKey];
                    Int32 recordLength = link.RecordLength;
                    // Return the answer				 		
                    try
                    {
                        // The field is shifted by index times the occurrence step, and blank text
                        // is handled as in the plain Text function.
                        string respons = link.FetchCsv(pos, Field + index * m_occurStep);
                        if (respons == null || respons.Trim().Length == 0)
                        {
                            occurence.currentValue[0] = "";
                            occurence.NA = true;
                        }
                        else
                        {
                            occurence.currentValue[0] = respons.Trim();
                            occurence.NA = false;
                        }
                    }

                    catch (Exception)
                    {
                        occurence.NA = true;
                    }
                }
                else
                    occurence.NA = true;
                return;
            }

            catch (Exception)
            {
                occurence.NA = true;
            }
        }
    }
}
