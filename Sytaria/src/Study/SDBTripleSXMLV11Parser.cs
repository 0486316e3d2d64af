/*
 * Builds study variables from an XML survey description. Parse loads the document, matches element
 * names case-insensitively by XPath, and passes each variable element under the first survey's
 * records to the processor chosen in the constructor: AddVariableCsv for CSV data,
 * AddVariableAscii otherwise. Both processors create a variable with an input function, fill it
 * from the child elements in document order, and add it to the study at the end. ProcessValues
 * attaches code labels, and GetAttribute accepts attribute names in exact, upper or lower case.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Sytaria.Functions;

namespace Sytaria.Study
{
    public class SDBTripleSXMLV11Parser
    {
        private readonly SDBStudy m_study;
        private readonly AddVariableProcessor m_processor;

        public SDBTripleSXMLV11Parser(SDBStudy study, string dataFileFormat)
        {
            m_study = study;
            // Only the exact string CSV selects the CSV processor. Any other value, including null
            // or csv, selects fixed-column reading.
            if (dataFileFormat == "CSV")
            {
                m_processor = AddVariableCsv;
            }
            else
            {
                m_processor = AddVariableAscii;
            }
        }

        private EVariableType StringToType(string stype)
        {
            // Type names are matched after lowercasing, so SINGLE and Single both map. Unknown
            // names give NONE.
            switch (stype.ToLower())
            {
                case "single":
                    return EVariableType.SIMPLE;

                case "multiple":
                    return EVariableType.MULTIPLE;

                case "quantity":
                    return EVariableType.NUMERIC;

                case "logical":
                    return EVariableType.BASE;

                case "character":
                    return EVariableType.TEXT;
            }
            return EVariableType.NONE;
        }

        private XmlAttribute GetAttribute(XmlNode xmlNode, string name)
        {
            // Tries the name as given, then in all upper case, then in all lower case. A
            // mixed-case attribute such as Code therefore matches only when that exact form is
            // passed.
            XmlAttribute value = xmlNode.Attributes[name];
            if (value != null)
            {
                return value;
            }
            value = xmlNode.Attributes[name.ToUpper()];
            if (value != null)
            {
                return value;
            }
            value = xmlNode.Attributes[name.ToLower()];
            if (value != null)
            {
                return value;
            }
            return null;
        }

        private void ProcessValues(SDBVariable variable, XmlNode xmlValues)
        {
            // Only coded types get labels. The text of each value element becomes the label for
            // its code attribute.
            if (variable.type != EVariableType.SIMPLE && variable.type != EVariableType.MULTIPLE)
            {
                return;
            }
            if (xmlValues.ChildNodes.Count <= 0)
            {
                return;
            }
            // Labels are keyed by variable.name as set so far, so a name element must come before
            // values for the keys to match the variable.
            variable.labels = variable.name;
            var labels = m_study.AddLabels(variable.labels);
            // When AddLabels returns null, the variable keeps pointing at that label name but no
            // codes are added.
            if (labels == null)
            {
                return;
            }
            labels.type = variable.type;
            foreach (XmlNode value in xmlValues)
            {
                if (value.Name.ToLower().Equals("value"))
                {
                    labels.AddKey(GetAttribute(value, "code").Value, value.InnerText);
                }
            }
        }

        private void AddVariableCsv(XmlNode xmlVariable)
        {
            var variable = new SDBVariable(null);
            variable.type = StringToType(GetAttribute(xmlVariable, "type").Value);
            variable.run = SDBFunction.newFunction(EFunctionType.INPUTCSV, variable) as SDBFunctionInputCsv;
            var run = variable.run as SDBFunctionInputCsv;
            // MULTIPLE variables switch ByValue off and OneValuePerColumn on before any position
            // is read.
            if (variable.type == EVariableType.MULTIPLE)
            {
                run.ByValue = false;
                run.OneValuePerColumn = true;
            }
            foreach (XmlNode childNode in xmlVariable.ChildNodes)
            {
                switch (childNode.Name.ToLower())
                {
                    case "name":
                        variable.name = childNode.InnerText;
                        break;

                    case "label":
                        variable.title = childNode.InnerText;
                        break;

                    case "position":
                        if (run == null)
                        {
                            break;
                        }
                        // Field is the start column. Single-valued types span one field.
                        run.Field = Convert.ToInt32(GetAttribute(childNode, "start").Value);
                        if (variable.type != EVariableType.MULTIPLE)
                        {
                            variable.size = 1;
                            run.NbValues = variable.size;
                            run.ValueStep = 1;
                            break;
                        }
                        // For MULTIPLE, the range from start to finish counts the fields: start 4
                        // and finish 9 give a size and NbValues of 6.
                        var nf = Convert.ToInt32(GetAttribute(childNode, "finish").Value);
                        variable.size = nf - run.Field + 1;
                        run.NbValues = variable.size;
                        run.ValueStep = 1;
                        break;

                    case "values":
                        ProcessValues(variable, childNode);
                        break;
                }
            }
            m_study.AddVariable(variable);
        }

        private void AddVariableAscii(XmlNode xmlVariable)
        {
            var variable = new SDBVariable(null);
            variable.type = StringToType(GetAttribute(xmlVariable, "type").Value);
            variable.run = SDBFunction.newFunction(EFunctionType.INPUT, variable) as SDBFunctionInput;
            var run = variable.run as SDBFunctionInput;
            if (variable.type == EVariableType.MULTIPLE)
            {
                run.ByValue = false;
            }
            foreach (XmlNode childNode in xmlVariable.ChildNodes)
            {
                switch (childNode.Name.ToLower())
                {
                    case "name":
                        variable.name = childNode.InnerText;
                        break;

                    case "label":
                        variable.title = childNode.InnerText;
                        break;

                    case "position":
                        if (run == null)
                        {
                            break;
                        }
                        // finish is optional, and without it the variable occupies only the start
                        // column. ValueStep becomes the column width, for example 3 for columns 10
                        // to 12.
                        run.From = Convert.ToInt32(GetAttribute(childNode, "start").Value);
                        var finish = GetAttribute(childNode, "finish");
                        if (finish != null)
                        {
                            run.To = Convert.ToInt32(finish.Value);
                        }
                        else
                        {
                            run.To = run.From;
                        }
                        run.ValueStep = run.To - run.From + 1;
                        variable.size = 1;
                        break;

                    case "spread":
                        // spread reads run.From and run.To, so it relies on a position element
                        // appearing earlier in the same variable.
                        var subfields = Convert.ToInt32(GetAttribute(childNode, "subfields").Value);
                        var width = 0;
                        if (GetAttribute(childNode, "width") != null)
                        {
                            width = Convert.ToInt32(GetAttribute(childNode, "width").Value);
                        }
                        variable.size = subfields;
                        // An explicit width narrows To to the first field: From 10 with width 2
                        // gives To 11 and ValueStep 2.
                        if (width > 0)
                        {
                            run.To = run.From + width - 1;
                            run.ValueStep = width;
                        }
                        else if (variable.type == EVariableType.MULTIPLE)
                        {
                            // Without a width, a MULTIPLE splits the position range evenly by
                            // integer division: 10 to 15 with 3 subfields gives ValueStep 2 and To
                            // 11. A subfields value of 0 throws here and ends the whole parse in
                            // Parse's handler.
                            run.ValueStep = (run.To - run.From + 1) / subfields;
                            run.To = run.From + run.ValueStep - 1;
                        }
                        run.NbValues = subfields;
                        // spread always turns ByValue on, which overrides the false set for
                        // MULTIPLE at the start.
                        run.ByValue = true;
                        break;

                    case "size":
                        Convert.ToInt32(childNode.InnerText);
                        break;

                    case "values":
                        ProcessValues(variable, childNode);
                        break;
                }
            }
            m_study.AddVariable(variable);
        }

        public void Parse(string file, Encoding encoding)
        {
            try
            {
                var doc = new XmlDocument();
                if (encoding != null)
                {
                    // With an encoding, the document is read through a StreamReader in that
                    // encoding. Otherwise XmlDocument detects the encoding from the file.
                    doc.Load(new StreamReader(file, encoding));
                }
                else
                {
                    doc.Load(file);
                }
                // translate lowercases the ASCII letters of each local name, so sss and survey
                // match in any case and with any namespace prefix. Only the first survey is used.
                XmlNodeList sss = doc.DocumentElement.SelectNodes(
                    "/*[translate(local-name(.),'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz') = 'sss']/*[translate(local-name(.),'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz')='survey']");
                if (sss.Count > 0)
                {
                    XmlNodeList xmlVariables = sss[0].SelectNodes("./*[translate(local-name(.),'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz')='record']/*[translate(local-name(.),'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz')='variable']");
                    foreach (XmlNode xmlVariable in xmlVariables)
                    {
                        m_processor(xmlVariable);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a missing type attribute, stops the loop with the earlier
                // variables already added, and is shown rather than rethrown.
                MessageBox.Show(e.ToString());
            }
        }

        /// <summary>
        /// Signature shared by the two variable processors, so that one of them is fixed per parser
        /// instance.
        /// </summary>
        private delegate void AddVariableProcessor(XmlNode xmlVariable);
    }
}
