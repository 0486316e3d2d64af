/*
 * Derives one study variable's value from another variable it names, as a boolean presence flag,
 * an integer code or a fixed-width text. SDBFunctionConv holds the source reference and the
 * formatting options, writes them to XML and reads them back, copies them from another instance,
 * and reports the source as used or not found. Subclasses override either _Run() for the whole
 * variable or _Run(int index) for one occurrence. Each run stores its result in currentValue[0]
 * and sets NA from that function's failure value: false, int.MinValue or null.
 */
using System;
using System.Collections;
using System.Xml;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions { 

    /// <summary>
    /// Base for the six conversions below. Each subclass only sets m_code in its constructor and
    /// supplies a run method, so serialization, copying and validation are shared.
    /// </summary>
    public class SDBFunctionConv : SDBFunction {
        /// <summary>
        /// Set by the constructor and exposed through the line property; none of the methods here
        /// read it, and ToXML, Load and InitFrom leave it out.
        /// </summary>
        protected string m_line = "";
        /// <summary>
        /// Source variable text. Every method strips it with VarNameWithoutTitle before the study
        /// lookup, but passes the unstripped text to OccOrVar and VarNameWithoutTitleOccurOK.
        /// </summary>
        protected string m_var;
        /// <summary>
        /// Starts true, and only PrivateBuild changes it, setting it to false when the source
        /// variable cannot be found.
        /// </summary>
        private bool m_valid = true;
        /// <summary>
        /// When true, numeric Simple conversions round half up instead of truncating. In Text
        /// conversions it zero-pads numbers and lists multiple-choice codes instead of writing a
        /// bit string.
        /// </summary>
        private bool m_radioButton1 = true;
        /// <summary>
        /// Only consulted when RadioButton1 is false: true pads with spaces on the left
        /// (right-aligned), false pads on the right.
        /// </summary>
        private bool m_radioButton3 = true;
        /// <summary>
        /// Output width for text conversions, and also the number of positions written in the
        /// multiple-choice bit-string mode.
        /// </summary>
        private int m_varLength = 1;
        /// <summary>
        /// Digits after the decimal separator in numeric text output; zero gives a plain integer
        /// format.
        /// </summary>
        private int m_decimals ;

        /// <summary>
        /// Fixes the name and the CONV type. The subclass constructor then sets m_code, and ToXML
        /// writes that code.
        /// </summary>
        public SDBFunctionConv(SDBVariable variable, string line ) : base(variable) {
		    m_line = line;
		    m_name = "Conv";
		    m_type = EFunctionType.CONV;
	    }

        public string line { get { return m_line; } }
        public string Var {
            get {return  m_var;	}
		    set {m_var = value;}
	    }
        public bool RadioButton1 {
            get {return m_radioButton1; }
            set { m_radioButton1 = value; }
        }

        public bool RadioButton3 {
            get {return m_radioButton3; }
            set { m_radioButton3 = value; }
        }
        public int VarLength {
            get { return m_varLength; }
            set { m_varLength = value; }
        }
        public int Decimals {
            get { return m_decimals; }
            set { m_decimals = value; }
        }
        /// <summary>
        /// Adds the source variable to used once, keyed by its name, so repeated calls do not throw
        /// on a duplicate key. An unknown name is passed to AddNotFound instead.
        /// </summary>
        public override void Parameters(Hashtable used, Hashtable notFound) {
            string var = VarNameWithoutTitle(Var);

            SDBVariable v = m_variable.study.GetVariable(var);
            if (v != null) {
                if (!used.ContainsKey(v.name)) used.Add(v.name, v);
            } else {
                AddNotFound(notFound, var);
            }
        }



        /// <summary>
        /// Type and code are written as their numeric short values, and the booleans as "1" or "0".
        /// Load reads back only the five option attributes, because the instance already has its
        /// type and code from its constructor.
        /// </summary>
        public override void ToXML(XmlWriter xmlWriter) {
            xmlWriter.WriteStartElement("function");
            xmlWriter.WriteAttributeString("type", ((short)m_type).ToString());
            xmlWriter.WriteAttributeString("code", ((short)m_code).ToString());
            xmlWriter.WriteAttributeString("var", m_var);
            xmlWriter.WriteAttributeString("radioButton1", (m_radioButton1 == true) ? "1" : "0");
            xmlWriter.WriteAttributeString("radioButton3", (m_radioButton3 == true) ? "1" : "0");
            xmlWriter.WriteAttributeString("varLength", m_varLength.ToString());
            xmlWriter.WriteAttributeString("decimals", m_decimals.ToString());
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// The cast throws InvalidCastException if from is not an SDBFunctionConv. Base state is
        /// copied first, then the five options. m_line and m_valid keep their current values.
        /// </summary>
        public override void InitFrom(SDBFunction from) {
            SDBFunctionConv fromConv = (SDBFunctionConv)from;
            base.InitFrom(from);
            m_var = fromConv.m_var;
            m_radioButton1 = fromConv.m_radioButton1;
            m_radioButton3 = fromConv.m_radioButton3;
            m_varLength = fromConv.m_varLength;
            m_decimals = fromConv.m_decimals;
        }

        public override void Load(XmlNode xmlFunction) {
            m_var = SDBXmlReader.GetString(xmlFunction, "var");
            m_radioButton1 = SDBXmlReader.GetBool(xmlFunction, "radioButton1");
            m_radioButton3 = SDBXmlReader.GetBool(xmlFunction, "radioButton3");
            m_varLength = SDBXmlReader.GetInt(xmlFunction, "varLength");
            m_decimals = SDBXmlReader.GetInt(xmlFunction, "decimals");
        }

        /// <summary>
        /// Gives "Conv(name)" when VarNameWithoutTitleOccurOK returns a name, and just "Conv" when
        /// it returns null.
        /// </summary>
        public override String ToString() {
            string varNameNoOK = SDBFunction.VarNameWithoutTitleOccurOK(m_var);
            string finalText = m_name + ((varNameNoOK != null) ? "(" + varNameNoOK + ")" : "");
            return finalText;
        }

        /// <summary>
        /// Fails the build when the study has no variable under the stripped name.
        /// </summary>
        protected override bool PrivateBuild() {
            if (m_variable.study.GetVariable(VarNameWithoutTitle(m_var)) == null) m_valid = false;
            return m_valid;
        }
    }


    /// <summary>
    /// Sets true with NA false when the source has a usable value, and false with NA true when it
    /// does not.
    /// </summary>
    public class SDBFunctionConvBase : SDBFunctionConv {
        public SDBFunctionConvBase(SDBVariable variable, string line) 
            : base(variable, line){
            m_code = EFunctionCode.BASE;
        }

        protected override void _Run() {
            string strVar = VarNameWithoutTitle(Var);
            SDBVariable v = m_variable.study.GetVariable(strVar);
            object o = OccOrVar(Var, v);
            // Treated as missing: a null value, or a list returned for a variable that is not
            // MULTIPLE. The type test compares the runtime type name with "ArrayList".
            if (o == null || (o.GetType().Name == "ArrayList" && v.type != EVariableType.MULTIPLE)) {
                m_variable.currentValue[0] = false;
                m_variable.NA = true;
            } else if (o.GetType().Name == "ArrayList" && v.type == EVariableType.MULTIPLE) {
                // A multiple-choice answer with no codes selected counts as absent.
                if (((ArrayList)o).Count == 0) {
                    m_variable.currentValue[0] = false;
                    m_variable.NA = true;
                } else {
                    m_variable.currentValue[0] = true;
                    m_variable.NA = false;
                }
            } else {
                m_variable.currentValue[0] = true;
                m_variable.NA = false;
            }
        }
    }


 
    /// <summary>
    /// Per-occurrence version of Base, writing to the occurrence of m_variable at index.
    /// </summary>
    public class SDBFunctionConvBaseDim : SDBFunctionConv {

        public SDBFunctionConvBaseDim(SDBVariable variable, string line)
            : base(variable, line) {
            m_code = EFunctionCode.BASEDIM;
        }
        
        protected override void _Run(int index) {
            string newVarName = VarNameWithoutTitle(Var);
            SDBVariable v = m_variable.study.GetVariable(newVarName);
            SDBOccurence destination = (SDBOccurence)m_variable.occurences[index];
            // Reads the source as one value when it has a single dimension or its reference
            // contains "<". Otherwise it pairs with the source occurrence at the same index.
            if (v.dimension == 1 || VarNameWithoutTitleOccurOK(Var).IndexOf("<") > -1) {
                object o = OccOrVar(Var, v);
                if (o == null || (o.GetType().Name == "ArrayList" && v.type != EVariableType.MULTIPLE)) {
                    destination.currentValue[0] = false;
                    destination.NA = true;
                } else if (o.GetType().Name == "ArrayList" && v.type == EVariableType.MULTIPLE) {
                    if (((ArrayList)o).Count == 0) {
                        destination.currentValue[0] = false;
                        destination.NA = true;
                    } else {
                        destination.currentValue[0] = true;
                        destination.NA = false;
                    }
                } else {
                    destination.currentValue[0] = true;
                    destination.NA = false;
                }
            } else {
                // index must also be valid in v.occurences. Only that occurrence's NA flag decides
                // the result, not its value.
                SDBOccurence orig = (SDBOccurence)v.occurences[index];
                if (!orig.NA) {
                    destination.currentValue[0] = true;
                    destination.NA = false;
                } else {
                    destination.currentValue[0] = false;
                    destination.NA = true;
                }
            }
        }
    }



    /// <summary>
    /// Converts the source into one integer, with int.MinValue marking NA.
    /// </summary>
    public class SDBFunctionConvSimple : SDBFunctionConv {
        public SDBFunctionConvSimple(SDBVariable variable, string line) 
            : base(variable, line) {
            m_code = EFunctionCode.SIMPLE;
        }

        protected override void _Run() {
            String strVar = VarNameWithoutTitle(Var);
            SDBVariable v = m_variable.study.GetVariable(strVar);
            object o = OccOrVar(Var, v);
            int sum = 0;
            if (o == null || (o.GetType().Name == "ArrayList" && v.type != EVariableType.MULTIPLE)) {
                // int.MinValue is the NA marker, so a conversion that genuinely produced
                // int.MinValue would also be flagged NA at the end.
                sum = int.MinValue;
            } else {
                switch (v.type) {

                    case Sytaria.Study.EVariableType.TEXT:
                        string str = (string)o;
                        // The test uses the trimmed text, but int.Parse accepts surrounding
                        // whitespace by default, so " 42 " gives 42.
                        if (IsInteger(str.Trim())) {
                            sum = int.Parse(str);
                        } else sum = int.MinValue;
                        break;

                    case Sytaria.Study.EVariableType.NUMERIC:
                        if (RadioButton1) {
                            string strNumber = o.ToString();
                            // The number goes through text with every comma turned into a dot,
                            // then is parsed with SDBConfiguration.ci. Math.Floor(0.5 + x) rounds
                            // half up: 2.5 gives 3 and -2.5 gives -2.
                            strNumber = strNumber.Replace(",", ".");
                            sum = (int)Math.Floor(0.5 + Double.Parse(strNumber, SDBConfiguration.ci));
                        } else
                            sum = (int)(double)o;
                        break;

                    case Sytaria.Study.EVariableType.MULTIPLE:
                        if (((ArrayList)o).Count == 0) sum = int.MinValue;
                        else {
                            // Each selected code val sets bit val, so codes {0, 3} give 1 + 8 = 9,
                            // and a duplicated code adds its bit twice. The check is done in long
                            // before adding, so 2^31 already exceeds int.MaxValue. In practice
                            // only codes up to 30 avoid NA.
                            foreach (Int32 val in (ArrayList)o) {
                                if (val > 32 || sum + ((long)Math.Pow(2, val)) > int.MaxValue) {
                                    sum = int.MinValue;
                                    break;
                                }
                                sum += ((int)Math.Pow(2, val));
                            }
                        }

                        break;
                }
            }
            m_variable.currentValue[0] = sum;
            m_variable.NA = (int.MinValue == sum);
        }
    }

    
    /// <summary>
    /// Per-occurrence version of Simple. It takes the source either as one value or as the
    /// occurrence at the same index.
    /// </summary>
    public class SDBFunctionConvSimpleDim : SDBFunctionConv {
        public SDBFunctionConvSimpleDim(SDBVariable variable, string line) 
            : base(variable, line) {

            m_code = EFunctionCode.SIMPLEDIM;
        }
       
        protected override void _Run(int index) {

            string newVarName = VarNameWithoutTitle(Var);
            SDBVariable var = m_variable.study.GetVariable(newVarName);
            SDBOccurence destination = (SDBOccurence)m_variable.occurences[index];
            
            // The same single-value test as BaseDim.
            bool isSimpleVar = var.dimension == 1 || VarNameWithoutTitleOccurOK(Var).IndexOf("<") > -1;

            SDBOccurence occorig = null;
            object objorig = null;
            if (isSimpleVar) {
                objorig = OccOrVar(Var,var);
            } else {
                occorig = (SDBOccurence)var.occurences[index];
                // Non-multiple occurrences keep their value in currentValue[0]. For MULTIPLE, the
                // whole currentValue is used, and the switch below casts it to ArrayList.
                if (var.type != EVariableType.MULTIPLE) {
                    objorig = occorig.currentValue[0];
                } else {
                    objorig = occorig.currentValue;
                }
            }
            // A single source is missing when its value is null. A paired occurrence is missing
            // when its NA flag is set, whatever its value.
            if ((isSimpleVar && objorig == null) || (!isSimpleVar && occorig.NA)) { 
                destination.currentValue[0] = int.MinValue;
                destination.NA = true;
                return;
            }
            int sum = 0;
            switch (var.type) {
                case Sytaria.Study.EVariableType.TEXT:
                    string str = (string)objorig;
                    if (IsInteger(str.Trim())) {
                        sum = int.Parse(str);
                    } else sum = int.MinValue;
                    break;
                case Sytaria.Study.EVariableType.NUMERIC:
                    if (RadioButton1) {
                        // The value is cast to double before the comma-to-dot round trip, then
                        // rounded half up as in Simple.
                        string strNumber = ((double)objorig).ToString();
                        strNumber = strNumber.Replace(",", ".");
                        sum = (int)Math.Floor(0.5 + double.Parse(strNumber, SDBConfiguration.ci));
                    } else
                        sum = (int)((double)objorig);
                    break;
                case Sytaria.Study.EVariableType.MULTIPLE:
                    // An empty list sets the NA marker, and the loop then does nothing.
                    if (((ArrayList)objorig).Count == 0) sum = int.MinValue;
                    foreach (Int32 val in (ArrayList)objorig) {
                        if (val > 32 || sum + ((long)Math.Pow(2, val)) > int.MaxValue) {
                            sum = int.MinValue;
                            break;
                        }
                        sum += ((int)Math.Pow(2, val));
                    }
                    break;
            }

            destination.currentValue[0] = sum;
            destination.NA = (int.MinValue == sum);
        }
    }

    /// <summary>
    /// Formats the source as text of width VarLength; any value that does not fit becomes null,
    /// which marks NA.
    /// </summary>
    public class SDBFunctionConvText : SDBFunctionConv {

        public SDBFunctionConvText(SDBVariable variable, string line)
            : base(variable, line) {
            m_code = EFunctionCode.TEXT;
        }

        protected override void _Run() {
            String strVar = VarNameWithoutTitle(Var);
            SDBVariable v = m_variable.study.GetVariable(strVar);
            object o = OccOrVar(Var, v);

            if (o == null) {
                m_variable.currentValue[0] = null;
                m_variable.NA = true;
                return;
            }

            string str = "";
            // A list for a non-multiple variable yields null. For types the switch does not
            // handle, str stays "" and is not NA.
            if (o.GetType().Name == "ArrayList" && v.type != EVariableType.MULTIPLE) {
                str = null;
            } else {
                switch (v.type) {
                    case Sytaria.Study.EVariableType.SIMPLE:
                        if (RadioButton1) {
                            // With RadioButton1 on and width 3, the value 7 becomes "007";
                            // RadioButton3 gives "  7", otherwise "7  ". The value 1234 is longer
                            // than 3, so it becomes null.
                            str = ((int)o).ToString().PadLeft(VarLength, '0');
                        } else if (RadioButton3) {
                            str = ((int)o).ToString().PadLeft(VarLength);
                        } else {
                            str = ((int)o).ToString().PadRight(VarLength);
                        }
                        if (str.Length > VarLength) {
                            str = null;
                        }
                        break;

                    case Sytaria.Study.EVariableType.NUMERIC:
                        if (RadioButton1) {
                            // Builds a custom format string: Decimals 2 gives "0.00", so 3.14159
                            // formats as 3.14 with ci's decimal separator, and zero-padding to
                            // width 6 gives "003.14".
                            string formatNumeric = "0";
                            if (Decimals > 0) {
                                formatNumeric += ".";
                            }
                            for (int ind = 0; ind < Decimals; ind++) {
                                formatNumeric += "0";
                            }
                            str = ((double)o).ToString(formatNumeric, SDBConfiguration.ci);
                            str = str.PadLeft(VarLength, '0');
                        } else {
                            string formatNumeric = "0";
                            if (Decimals > 0) {
                                formatNumeric += ".";
                            }
                            for (int ind = 0; ind < Decimals; ind++) {
                                formatNumeric += "0";
                            }
                            str = ((double)o).ToString(formatNumeric, SDBConfiguration.ci);
                            if (RadioButton3) {
                                str = str.PadLeft(VarLength);
                            } else {
                                str = str.PadRight(VarLength);
                            }
                        }
                        // Padding never shortens text, so only a number longer than VarLength
                        // fails this check.
                        if (str.Length > VarLength) {
                            str = null;
                        }
                        break;

                    case Sytaria.Study.EVariableType.MULTIPLE:
                        if (RadioButton1) {
                            // Each code is right-aligned in a VarLength-wide field and the fields
                            // are joined: width 2 with codes {3, 12} gives " 312". An empty list
                            // leaves "", which is not NA.
                            foreach (Int32 val in (ArrayList)o) {
                                // The "g" format gives the plain digits with any minus sign, so
                                // the length test compares the code's printed width with the field
                                // width.
                                if (val.ToString("g").Length > VarLength) {
                                    str = null;
                                    break;
                                }
                                str += val.ToString("g").PadLeft(VarLength);
                            }
                        } else {
                            // Writes one character per code 0 to VarLength-1: width 4 with codes
                            // {0, 2} gives "1010". Codes at or above VarLength leave no trace, and
                            // RadioButton3 is ignored here.
                            for (int i = 0; i < VarLength; i++) {
                                if (((ArrayList)o).Contains(i)) {
                                    str += "1";
                                } else {
                                    str += "0";
                                }
                            }
                        }
                        break;
                }
            }
            m_variable.currentValue[0] = str;
            m_variable.NA = (str == null);
        }
    }


    
    /// <summary>
    /// Per-occurrence version of Text, with the same source pairing as SimpleDim and null marking
    /// NA.
    /// </summary>
    public class SDBFunctionConvTextDim : SDBFunctionConv {

        public SDBFunctionConvTextDim(SDBVariable variable, string line) 
            : base(variable, line) {
            m_code = EFunctionCode.TEXTDIM;
        }

        protected override void _Run(int index) {

            string newVarName = VarNameWithoutTitle(Var);
            SDBVariable var = m_variable.study.GetVariable(newVarName);
            SDBOccurence destination = (SDBOccurence)m_variable.occurences[index];

            bool isSimpleVar = var.dimension == 1 || VarNameWithoutTitleOccurOK(Var).IndexOf("<") > -1;

            SDBOccurence occorig = null;
            object objorig = null;
            if (isSimpleVar) {
                objorig = OccOrVar(Var, var);
            } else {
                occorig = (SDBOccurence)var.occurences[index];
                if (var.type != EVariableType.MULTIPLE) {
                    objorig = occorig.currentValue[0];
                } else {
                    objorig = occorig.currentValue;
                }
            }
            // A missing source writes null before any formatting, so the switch below always
            // receives a value.
            if ((isSimpleVar && objorig == null) || (!isSimpleVar && occorig.NA)) {
                destination.currentValue[0] = null;
                destination.NA = true;
                return;
            }
            string str = "";
            switch (var.type) {
                // Same padding rules as Text: the result must fit in VarLength characters.
                case Sytaria.Study.EVariableType.SIMPLE:
                    if (RadioButton1) {
                        str = ((int)objorig).ToString().PadLeft(VarLength, '0');
                    } else if (RadioButton3) {
                        str = ((int)objorig).ToString().PadLeft(VarLength);
                    } else {
                        str = ((int)objorig).ToString().PadRight(VarLength);
                    }
                    if (str.Length > VarLength)
                        str = null;
                    break;

                case Sytaria.Study.EVariableType.NUMERIC:
                    // Same format construction as Text; only zero-padding is applied in this
                    // branch.
                    if (RadioButton1) {
                        string formatNumeric = "0";
                        if (Decimals > 0) {
                            formatNumeric += ".";
                        }
                        for (int ind = 0; ind < Decimals; ind++) {
                            formatNumeric += "0";
                        }
                        str = ((double)objorig).ToString(formatNumeric, SDBConfiguration.ci);
                        str = str.PadLeft(VarLength, '0');
                    } else {
                        string formatNumeric = "0";
                        if (Decimals > 0) {
                            formatNumeric += ".";
                        }
                        for (int ind = 0; ind < Decimals; ind++) {
                            formatNumeric += "0";
                        }
                        str = ((double)objorig).ToString(formatNumeric, SDBConfiguration.ci);
                        if (RadioButton3) {
                            str = str.PadLeft(VarLength);
                        } else {
                           str = str.PadRight(VarLength);
                        }
                    }
                    if (str.Length > VarLength) {
                        str = null;
                    }
                    break;

                // Same two layouts as Text: fixed-width code columns when RadioButton1 is on,
                // otherwise a VarLength-character bit string.
                case Sytaria.Study.EVariableType.MULTIPLE:
                    if (RadioButton1) {
                        // The codes are read from the paired occurrence in objorig.
                        foreach (Int32 val in (ArrayList)objorig) {
                            if (val.ToString("g").Length > VarLength) {
                                str = null;
                                break;
                            }
                            str += val.ToString("g").PadLeft(VarLength);
                        }
                    } else {
                        for (int i = 0; i < VarLength; i++) {
                            if (((ArrayList)objorig).Contains(i)) {
                                str += "1";
                            } else {
                                str += "0";
                            }
                        }
                    }
                    break;
            }
            // The destination occurrence is NA exactly when formatting produced null.
            destination.currentValue[0] = str;
            destination.NA = (str == null);
        }
    }
}
