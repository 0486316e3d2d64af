using System;
using System.Collections;
using System.Xml;
using Sytaria.Utils;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// base class for import functions.
	/// </summary>
	public class SDBFunctionImport : SDBFunction
	{
		/// <summary>
		/// Blank fields are read as zero if true.
		/// </summary>
		protected bool m_spaceToZero = false;
		/// <summary>
		/// Index of the "import card" used.
		/// </summary>
		protected int m_index = 0;
		/// <summary>
		/// Reading start position in the record.
		/// </summary>
		protected int m_from = 1;
		/// <summary>
		/// Reading end position in the record.
		/// </summary>
		protected int m_to = 1;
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
		/// Number of the "import card" used in the function.
		/// </summary>
		protected int m_importLinkIndex = -1;
		/// <summary>
		/// Just a flag to say that the function could build or not.
		/// </summary>
		private bool m_valid = true;
		/// <summary>
		/// Constructor.
		/// </summary>
		public SDBFunctionImport(SDBVariable variable, string line) : base(variable)
		{
			m_line = line;
			// Set the type and the code name
			m_name = "Import";
			m_type = EFunctionType.IMPORT;			
		}
		/// <summary>
		/// Convert a string to an integer.
		/// if the string is empty and m_spaceToZero,
		/// return 0 else return Integer.minValue.
		/// </summary>
		protected int GetInt(string item)
		{
			int value = Int32.MinValue;
			try
			{
				if(!m_spaceToZero)
					item = item.Trim();
				if(item.Length != 0) 
				{
					value = Convert.ToInt32(item);
				}
			}
			catch(Exception)
			{
				if(item.Trim().Length == 0 && m_spaceToZero)
					// the field is '' and m_spaceToZero is true, return 0
					value = 0;
			}
			return value;
		}
		/// <summary>
		/// Convert a string to an numeric.
		/// if the string is empty and m_spaceToZero,
		/// return 0.0 else return NaN.
		/// </summary>
		protected double GetNumeric(string item)
		{
			double value = Double.NaN;
			try
			{
				if(!m_spaceToZero)
					item = item.Trim();
				if(item.Length>0) 
				{
					value = Convert.ToDouble(item, SDBConfiguration.ci);
				}
			}
			catch(Exception)
			{
				if(item.Trim().Length == 0 && m_spaceToZero)
					// the field is '' and m_spaceToZero is true, return 0
					value = 0.0;
			}
			return value;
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
				// Only links whose first external key is a standard key are listed, so
				// m_importLinkIndex counts positions among those links only.
				if(link.ExternalKeys[0].GetType().Name == "SDBExternalStdKey")
				{
					// Add the link
					linksList.Add(link);
				}
			}
			// Init function name
			string funcName = "";
			// Currently link
			if (m_importLinkIndex > -1)
				funcName = ((SDBImportLink)linksList[m_importLinkIndex]).Name;
			// Define the result
			string res = null;
			// Step
			if (m_occurStep != 0)
				res = m_name + "(" + funcName + " / " + m_from.ToString() + (m_from != m_to ? "-" + m_to.ToString() : "") + (m_variable.type == EVariableType.MULTIPLE ? " * " + m_nbValues.ToString() : "") + (!m_byValue ? " / byRank" : "") + (m_variable.dimension > 1 ? " / Step=" + m_occurStep.ToString() : "") + (m_spaceToZero ? " / b" : "") + ")";
			else
				res = m_name + "(" + funcName + " / " + m_from.ToString() + (m_from != m_to ? "-" + m_to.ToString() : "") + (m_variable.type == EVariableType.MULTIPLE ? " * " + m_nbValues.ToString() : "") + (!m_byValue ? " / byRank" : "") + (m_spaceToZero ? " / b" : "") + ")";
			return res;			
		}
		/// <summary>
		/// Load into this function the same narameters
		/// of the given function.
		/// </summary>
		public override void InitFrom(SDBFunction from)
		{	
			SDBFunctionImport func = (SDBFunctionImport)from;
			base.InitFrom(from);
			m_from = func.From;
			m_to = func.To;
			m_nbValues = func.NbValues;
			m_valueStep = func.ValueStep;
			m_spaceToZero = func.SpaceToZero;
			m_byValue = func.ByValue;
			m_occurStep = func.OccurStep;
			m_line = func.Line;
			m_importLinkIndex =func.ImportLinkIndex;
		}

		/// <summary>
		/// Load from an xml file.
		/// </summary>
		public override void Load(XmlNode xmlFunction)	
		{
			m_from =  SDBXmlReader.GetInt(xmlFunction, "from");
			m_to =  SDBXmlReader.GetInt(xmlFunction, "to");
			m_nbValues = SDBXmlReader.GetInt(xmlFunction, "nbValues");				
			m_spaceToZero = SDBXmlReader.GetBool(xmlFunction, "spaceToZero");
			m_occurStep =  SDBXmlReader.GetInt(xmlFunction, "occurStep");
			m_byValue = SDBXmlReader.GetBool(xmlFunction, "byValue");
			m_valueStep =  SDBXmlReader.GetInt(xmlFunction, "valueStep");
			// The variable size follows nbValues, so the byValue loop reads nbValues slices.
			m_variable.size = m_nbValues;
			m_importLinkIndex = SDBXmlReader.GetInt(xmlFunction, "importLinkIndex");
		}
		/// <summary>
		/// Export to xml format.
		/// </summary>
		public override void ToXML(XmlWriter xmlWriter)		
		{
			xmlWriter.WriteStartElement("function");
			// Save also the type
			xmlWriter.WriteAttributeString("type", ((short)m_type).ToString());
			// Save the code
			xmlWriter.WriteAttributeString("code", ((short)m_code).ToString());
			xmlWriter.WriteAttributeString("from", m_from.ToString());
			xmlWriter.WriteAttributeString("to", m_to.ToString());
			xmlWriter.WriteAttributeString("nbValues", m_nbValues.ToString());
			xmlWriter.WriteAttributeString("spaceToZero", (m_spaceToZero ? "1" : "0"));
			xmlWriter.WriteAttributeString("occurStep", m_occurStep.ToString());
			xmlWriter.WriteAttributeString("byValue", (m_byValue ? "1" : "0"));
			xmlWriter.WriteAttributeString("valueStep", m_valueStep.ToString());
			xmlWriter.WriteAttributeString("importLinkIndex",  m_importLinkIndex.ToString());
			xmlWriter.WriteEndElement();
		}
		/// <summary>
		/// Method to overload for the building specific to each functions.
		/// </summary>
		protected override bool PrivateBuild()
		{
			// A function with no import link chosen fails to build.
			m_valid = (m_importLinkIndex != -1);
			return m_valid;
		}

		/// <summary>
		/// Accessors.
		/// </summary>
		public int From
		{
			get 
			{
				return m_from;
			}
			set 
			{
				m_from = value;
			}
		}
		public int To
		{
			get 
			{
				return m_to;
			}
			set 
			{
				m_to = value;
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
				m_valueStep = value;
			}
		}
		public string Line
		{
			get 
			{
				return m_line;
			}
		}
		public int ImportLinkIndex
		{
			get 
			{
				return m_importLinkIndex;
			}
			set 
			{
				m_importLinkIndex = value;
			}
		}
	}

	/// <summary>
	/// Importation function in variable Base (boolean value)
	/// </summary>
	public class SDBFunctionImportBase : SDBFunctionImport
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SDBFunctionImportBase(SDBVariable variable, string line) :
			base(variable, line)
		{
			m_code = EFunctionCode.BASE;
        }

        /// <summary>
        /// Execute to the function.
        /// </summary>
        protected override void _Run()
        {
            try
            {
                SDBImportLink link = variable.importLink;
                string compositeKey = link.GetCompositeKey();
                // Check
                if (compositeKey == null)
                {
                    variable.NA = true;
                    return;
                }
                Int64 pos = (Int64)link.IndexHT[compositeKey];
                Int32 recordLength = link.RecordLength;
                // Check the range
                if (To > recordLength)
                {
                    m_variable.currentValue[0] = false;
                    m_variable.NA = true;
                    return;
                }
                // Return the answer				 		
                try
                {
                    string response = link.Fetch(pos, From, To);
                    // Any value above zero is a yes; blank, zero or unreadable values give false.
                    m_variable.currentValue[0] = (GetInt(response) > 0);
                    m_variable.NA = !(bool)m_variable.currentValue[0];
                }
                catch (Exception)
                {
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
    public class SDBFunctionImportBaseDim : SDBFunctionImport
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SDBFunctionImportBaseDim(SDBVariable variable, string line) :
			base(variable, line)
		{
			m_code = EFunctionCode.BASEDIM;
        }

        /// <summary>
        /// Execute to the function.
        /// </summary>
        protected override void _Run(int index)
        {
            SDBImportLink link = variable.importLink;
            // Get the occurence
            SDBVariable occurence = m_variable.GetOccurence(index);
            try
            {
                string compositeKey = link.GetCompositeKey(index);
                if (compositeKey == null)
                {
                    occurence.currentValue[0] = false;
                    occurence.NA = true;
                    return;
                }
                Int64 pos = (Int64)link.IndexHT[compositeKey];
                Int32 recordLength = link.RecordLength;
                // Check the range
                if (To + (index * m_occurStep) > recordLength)
                {
                    occurence.currentValue[0] = false;
                    occurence.NA = true;
                    return;
                }
                // Return the answer				 		
                try
                {
                    string response = link.Fetch(pos, From + (index * m_occurStep), To + (index * m_occurStep));
                    occurence.currentValue[0] = (GetInt(response) > 0);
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
	public class SDBFunctionImportMultiple : SDBFunctionImport
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SDBFunctionImportMultiple(SDBVariable variable, string line) :
			base(variable, line)
		{
			m_code = EFunctionCode.MULTIPLE;
        }

        protected override void _Run()
        {
            m_variable.currentValue.Clear();
            string csvItem = "";
            SDBImportLink link = variable.importLink;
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
                // The whole record is read once and sliced below, with columns counted from 1.
                csvItem = link.Fetch(pos, 1, recordLength);
            }
            catch (Exception)
            {
                m_variable.NA = true;
                return;
            }
            // Compute the valueStep to parse the read field.
            m_valueStep = m_to - m_from + 1;
            if (ByValue)
            {
                // Columns are one-based, so From 5 starts at string index 4.
                int start = m_from - 1;
                for (int i = 0; i < m_variable.size; i++)
                {
                    try
                    {
                        // Slices starting past the record end are skipped; a slice that starts
                        // inside but runs past the end throws and is only logged.
                        if (start < csvItem.Length)
                        {
                            int v = GetInt(csvItem.Substring(start, m_valueStep));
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
                int start = m_from - 1;
                // In byRank mode each column from From to To stands for one item, and a column
                // other than '0' or space marks item i+1.
                for (int i = 0; i < m_valueStep; i++)
                {
                    try
                    {
                        if (start < csvItem.Length)
                        {
                            string cell = csvItem.Substring(start, 1);
                            if (("0" != cell)
                                    && (" " != cell))
                            {
                                m_variable.currentValue.Add(i + 1);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error(Convert.ToString(e));
                    }
                    start += 1;
                }
            }
            // Duplicate codes are merged before deciding NA.
            ArrayToSet(m_variable.currentValue);
            m_variable.NA = (m_variable.currentValue.Count == 0);
        }
    }
}
