using System;
using System.Xml;
using System.Xml.XPath;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
    /// <summary>
    /// An input function reads data in a line form the data file and put it into a Variable.
    /// It transforms the data record into one or more variables.
    /// </summary>
    public abstract class SDBFunctionInput : SDBFunctionInputBaseImpl
    {
        /* (fromField [ - toField] [ * nbOccur [/ PARRANG|B|PAS=xxx] )
           B = Bas : blank become 0 instead of being ignored x:xxxxxxxxxxxx x(* 8 / b)
           PARRANG = by rank (occurences number)  ex : 8/ParRang
           NunberOccurences 
        */

        protected bool m_spaceToZero;
        protected int m_index;
        protected int m_from = 1;		// relative to data record start
        protected int m_to = 1;				// last position in record to extract,  relative to data record start
        protected int m_nbValues = 1;		// number of occurences
        protected int m_valueStep = 1;		// step between 2 occurences
        protected string m_recordTypes = "";	// recordType concerne
        protected bool m_byValue = true;		// extraction par VALEUR ou par RANG
        protected int m_occurStep = 1;		// step between two occurences  (case of input 01 of table 40 of CPL97RA.GS4) 
        protected string m_line = "";
        protected string m_byRank = "";
        protected string m_step = "";
        private bool m_valid = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="variable">variable on which the function is applied</param>
        /// <param name="line">study program line corresponding to the function</param>
        public SDBFunctionInput( SDBVariable variable, string line )
            : base( variable )
        {
            this.m_line = line;
            m_name = "Input";

            m_type = EFunctionType.INPUT;

            // Reads the localized words used by ToString for the by-rank option and the step
            // option. If the resource or either node is missing, construction throws.
            string xmlString = null;
            System.Resources.ResourceManager texts = new System.Resources.ResourceManager("Sytaria.Resources.strings", System.Reflection.Assembly.GetExecutingAssembly());
            if (texts != null)
            {
                xmlString = texts.GetString("Data");
            }

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlString);

            m_byRank = doc.SelectSingleNode("//byRank/text()").Value;
            m_step = doc.SelectSingleNode("//step/text()").Value;
        }

        /// <summary>
        /// Moves end past spaces starting at start. Returns true when it reaches the end of s,
        /// meaning nothing is left to parse.
        /// </summary>
        private bool SkipBlanks( string s, int start, ref int end )
        {
            end = start;
            while ((end < s.Length)
                   && (s[ end ] == ' '))
            {
                ++end;
            }
            return (end >= s.Length);
        }

        /// <summary>
        /// Get integer from s[ from ], until non-digit char found.
        /// Return integer value and end position in 'to'
        /// </summary>
        /// <param name="s"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        private int GetInt( string s, int from, ref int to )
        {
            // If no digit is found, Substring is empty and Convert.ToInt32 throws. So a digit must
            // be present at from, otherwise Parse fails with an exception rather than returning
            // false.
            to = from;
            int n = 0;
            while (to < s.Length)
            {
                if ((s[ to ] >= '0')
                    && (s[ to ] <= '9'))
                {
                    ++to;
                }
                else
                {
                    n = Convert.ToInt32( s.Substring( from, to - from ) );
                    break;
                }
            }
            // This handles digits that run to the end of the string, where the loop exits without
            // converting.
            if (to == s.Length)
            {
                n = Convert.ToInt32( s.Substring( from, to - from ) );
            }

            return n;
        }

        /// <summary>
        /// Create a new object instance of this function.
        /// </summary>
        /// <param name="variable"></param>
        /// <param name="line"></param>
        /// <returns></returns>
        public static SDBFunction Parse( SDBVariable variable, string line )
        {
            // newFunction picks the concrete subclass. Parse's true/false result is kept in
            // m_valid, so a malformed line yields a function that does not build.
            SDBFunctionInput f = (SDBFunctionInput)SDBFunction.newFunction( EFunctionType.INPUT, variable );
            if (f != null)
            {
                f.line = line;
                f.m_valid = f.Parse();
                return f;
            }
            return f;
        }

        /// <summary>
        /// Parse input line.
        /// </summary>
        /// <returns></returns>
        protected bool Parse()
        {
            // With no parentheses, or with ")" before "(", parenCount is 0 or less and the method
            // returns false.
            int beginParen = m_line.IndexOf( "(" );
            int endParen = m_line.LastIndexOf( ")" );
            int parenCount = endParen - beginParen - 1;
            if (parenCount > 0)
            {
                // Obtenir la chaine contenue dans les parentheses
                string s = m_line.Substring( beginParen + 1, parenCount );
                // From here on beginParen and endParen are reused as cursors inside s.
                beginParen = 0;

                m_from = GetInt( s, beginParen, ref endParen );
                m_to = m_from;

                // second number if a dash is found
                beginParen = endParen;
                if (SkipBlanks( s, beginParen, ref beginParen ))
                {
                    return true;
                }
                if (s[ beginParen ] == '-')
                {
                    // Example: "12-15" gives m_from 12, m_to 15 and a value width of 4.
                    m_to = GetInt( s, beginParen + 1, ref endParen );
                    m_valueStep = (m_to - m_from + 1);
                    // endParen is on the character that ended the number. Only spaces are skipped
                    // afterwards.
                    beginParen = endParen;
                }

                // Si une * est trouvee, on extraYt n_occursField( peut etre negatif= &)).
                if (SkipBlanks( s, beginParen, ref beginParen ))
                {
                    return true;
                }
                if (s[ beginParen ] == '*')
                {
                    if (SkipBlanks( s, beginParen + 1, ref beginParen ))
                    {
                        return false;
                    }
                    // The occurrence count also sets the variable size, which the Multiple readers
                    // use as the number of slots to read.
                    m_nbValues = GetInt( s, beginParen, ref endParen );
                    m_variable.size = m_nbValues;
                    beginParen = endParen;
                }

                if (SkipBlanks( s, beginParen, ref beginParen ))
                {
                    return true;
                }

                // Options repeat as "/X". Each must be PARRANG, B or PAS=n, and they are compared
                // without regard to case.
                while (beginParen < parenCount)
                {
                    // Si il reste des caracteres non traites, on s'attend a trouver une '/'
                    if (s[ beginParen ] == '/')
                    {
                        ++beginParen;
                        SkipBlanks( s, beginParen, ref beginParen );

                        // "parrang" is tested before "b" and "pas", because it would otherwise be
                        // read as another option.
                        if ((s.Length >= (beginParen + 7)) && s.Substring( beginParen, 7 ).ToLower().Equals( "parrang" ))
                        {
                            m_byValue = false;
                            beginParen += 7;
                        }
                        else if ((s.Length >= (beginParen + 1)) && s.Substring( beginParen, 1 ).ToLower().Equals( "b" ))
                        {
                            m_spaceToZero = true;
                            ++beginParen;
                        }
                        else if ((s.Length >= (beginParen + 3)) && s.Substring( beginParen, 3 ).ToLower().Equals( "pas" ))
                        {
                            SkipBlanks( s, beginParen + 3, ref beginParen );
                            if (beginParen >= parenCount)
                            {
                                return false;	// "/PAS" sans rien derriere ...
                            }
                            if (s[ beginParen ] != '=')
                            {
                                return false;	// Attendu '=' apres /PAS
                            }
                            // GetInt leaves beginParen on the character after the number, so the
                            // next "/" is found directly.
                            m_occurStep = GetInt( s, beginParen + 1, ref beginParen );
                        }
                        else
                        {
                            return false;	// unkonw option.
                        }
                        if (SkipBlanks( s, beginParen, ref beginParen ))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return false;	// ni une '/', ni la fin: erreur
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns int.MinValue for empty or unparsable input. With /B, a field of spaces becomes
        /// 0. Without /B the text is trimmed first, so blanks stay int.MinValue.
        /// </summary>
        protected int GetInt( string item )
        {
            int value = int.MinValue;
            if (item == null)
            {
                item = "";
            }
            if (!m_spaceToZero)
            {
                item = item.Trim();
            }
            // A successful TryParse overwrites value. A failed one sets it to 0, so it is reset
            // to int.MinValue unless /B turns a blank field into 0.
            if ((item.Length != 0) && (!int.TryParse( item, out value )))
            {
                value = int.MinValue;
                if ((item.Trim().Length == 0)
                    && (m_spaceToZero == true))
                {
                    value = 0;
                }
            }

            return value;
        }

        /// <summary>
        /// Returns NaN for empty input. With /B, a field of spaces fails conversion and is turned
        /// into 0.0 in the catch. Parsing uses the configured culture.
        /// </summary>
        protected double GetNumeric( string item )
        {
            double dValue = double.NaN;

            try
            {
                if (!m_spaceToZero)
                {
                    item = item.Trim();
                }
                if (item.Length > 0)
                {
                    // A null item would throw at Trim or Length. The catch then calls Trim again
                    // and rethrows.
                    dValue = Convert.ToDouble( item, SDBConfiguration.ci );
                }
            }
            catch (Exception )
            {
                if ((item.Trim().Length == 0)
                    && (m_spaceToZero == true))
                {
                    dValue = 0.0;
                }
            }

            return dValue;
        }

        protected override bool isToProcess()
        {
            return true;
        }

        protected override bool isToProcess( int index )
        {
            return true;
        }

        /// <summary>
        /// convert to string
        /// </summary>
        /// <returns>string representation of this function</returns>
        public override string ToString()
        {
            // Rebuilds the input syntax, for example "Input(T=A/10-11 * 8 / b)". The "*" part
            // appears only for MULTIPLE variables, and the step part only when dimension is
            // greater than 1.
            return m_name + "(" +
                (((m_recordTypes != null) && (m_recordTypes.Length > 0)) ? "T=" + m_recordTypes + "/" : "") +
                m_from.ToString() + ((m_from != m_to) ? "-" + m_to.ToString() : "") +
                ((m_variable.type == EVariableType.MULTIPLE) ? " * " + m_nbValues.ToString() : "") +
                ((m_byValue == false) ? " / " + m_byRank : "") +
                ((m_variable.dimension > 1) ? " / " + m_step + "=" + m_occurStep.ToString() : "") +
                ((m_spaceToZero == true) ? " / b" : "") +
                ")";
        }

        public override void InitFrom( SDBFunction from )
        {
            // from must itself be an SDBFunctionInput, or this cast throws.
            SDBFunctionInput fi = (SDBFunctionInput)from;
            base.InitFrom( from );

            m_from = fi.From;
            m_to = fi.To;
            m_nbValues = fi.NbValues;
            m_valueStep = fi.ValueStep;
            m_spaceToZero = fi.SpaceToZero;
            m_recordTypes = fi.RecordTypes;
            m_byValue = fi.ByValue;
            m_occurStep = fi.OccurStep;
            m_line = fi.line;
        }

        /// <summary>
        /// Load function from xml study description.
        /// </summary>
        /// <param name="xmlFunction">xml description for this function</param>
        public override void Load( System.Xml.XmlNode xmlFunction )
        {
            m_from = SDBXmlReader.GetInt( xmlFunction, "from" );
            m_to = SDBXmlReader.GetInt( xmlFunction, "to" );
            m_nbValues = SDBXmlReader.GetInt( xmlFunction, "nbValues" );
            m_spaceToZero = SDBXmlReader.GetBool( xmlFunction, "spaceToZero" );
            m_occurStep = SDBXmlReader.GetInt( xmlFunction, "occurStep" );
            m_byValue = SDBXmlReader.GetBool( xmlFunction, "byValue" );
            m_valueStep = SDBXmlReader.GetInt( xmlFunction, "valueStep" );
            // Size follows nbValues, the same way the "*" clause does in Parse.
            m_variable.size = m_nbValues;
            m_recordTypes = SDBXmlReader.GetString( xmlFunction, "recordTypes" );
        }

        /// <summary>
        /// Save function as xml.
        /// </summary>
        /// <param name="xmlWriter">xml output stream</param>
        public override void ToXML( XmlWriter xmlWriter )
        {
            xmlWriter.WriteStartElement( "function" );

            xmlWriter.WriteAttributeString( "type", ((int)m_type).ToString() );
            xmlWriter.WriteAttributeString( "code", ((int)m_code).ToString() );
            xmlWriter.WriteAttributeString( "from", m_from.ToString() );
            xmlWriter.WriteAttributeString( "to", m_to.ToString() );
            xmlWriter.WriteAttributeString( "nbValues", m_nbValues.ToString() );
            xmlWriter.WriteAttributeString( "spaceToZero", (m_spaceToZero) ? "1" : "0" );
            xmlWriter.WriteAttributeString( "occurStep", m_occurStep.ToString() );
            xmlWriter.WriteAttributeString( "byValue", (m_byValue) ? "1" : "0" );
            xmlWriter.WriteAttributeString( "valueStep", m_valueStep.ToString() );
            xmlWriter.WriteAttributeString( "recordTypes", m_recordTypes );

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Propagates NA from the base variable. For a dimensioned variable this is done occurrence
        /// by occurrence over m_variable.dimension, which assumes the base has at least that many
        /// occurrences.
        /// </summary>
        public override void ApplyBase()
        {
            if (m_vBase == null)
            {
                return;
            }
            if (m_variable.dimension > 1)
            {
                // Buyild base for dimensionned variable
                // if the base variable is NA for an index indicate that the variable is NA
                // this a problem because of the offset beeween the dimension if the variable is dimensionned 
                // by another variable because the number of file sections
                for (int index = 0; index < m_variable.dimension; index++)
                {
                    if (m_vBase.GetOccurence( index ).NA)
                    {
                        m_variable.GetOccurence( index ).NA = true;
                    }
                }

                return;
            }

            // The base only ever sets NA and never clears it.
            if (m_vBase.NA)
            {
                m_variable.NA = true;
            }
        }

        protected override bool PrivateBuild()
        {
            return m_valid;
        }
        #region Accesseurs

        /// <summary>
        /// A width of 0 gives "{0,0}", which means no padding. A positive width pads on the left,
        /// so the value is right-aligned.
        /// </summary>
        protected override string Format( int length, string value )
        {
            return string.Format( "{0," + length.ToString() + "}", value );
        }

        protected override string Format( int length, int intValue )
        {
            return string.Format( "{0," + length.ToString() + "}", intValue );
        }

        protected override string Format( int length, double doubleValue )
        {
            return string.Format( SDBConfiguration.ci, "{0," + length.ToString() + "}", doubleValue );
        }

        public int From
        {
            get { return m_from; }
            set { m_from = value; }
        }

        public int To
        {
            get { return m_to; }
            set { m_to = value; }
        }

        public int NbValues
        {
            get { return m_nbValues; }
            set { m_nbValues = value; }
        }

        public bool SpaceToZero
        {
            get { return m_spaceToZero; }
            set { m_spaceToZero = value; }
        }

        public int OccurStep
        {
            get { return m_occurStep; }
            set { m_occurStep = value; }
        }

        public string RecordTypes
        {
            get { return m_recordTypes; }
            set { m_recordTypes = value; }
        }

        public bool ByValue
        {
            get { return m_byValue; }
            set { m_byValue = value; }
        }

        public int ValueStep
        {
            get { return m_valueStep; }
            set { m_valueStep = value; }
        }

        public string line
        {
            get { return m_line; }
            set { m_line = value; }
        }
        #endregion
    }
}
