/*
 * Year extracts the calendar year from a date held as a string in another variable of the study.
 * It keeps only the source variable reference, persists it in the "var" XML attribute, and reports
 * the source to Parameters as used or not found. The Simple code writes the year into the owning
 * variable's current value. It flags the value NA when the source gives no string or its text
 * cannot be read as a date.
 */
using System;
using System.Xml;
using Sytaria.Misc;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
    public class SDBFunctionYear : SDBFunction
    {
        protected string m_var;
        protected string m_line = "";
        private bool m_valid = true;
        public SDBFunctionYear(SDBVariable variable, string line) : base(variable)
        {
            m_line = line;
            m_name = "Year";
            m_type = EFunctionType.YEAR;
        }

        public override void Parameters(System.Collections.Hashtable used,
         System.Collections.Hashtable notFound)
        {
            string var = VarNameWithoutTitle(Var);
            SDBVariable variable = m_variable.study.GetVariable(var);

            if(variable != null)
            {
                // Each source is added once, keyed by name, so repeated calls do not make
                // Hashtable.Add throw on a duplicate key.
                if(!used.Contains(variable.name))
                {
                    used.Add(variable.name, variable);
                }
            }
            else
            {
                AddNotFound(notFound, var);
            }
        }
            
        public override void ToXML(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("function");
            xmlWriter.WriteAttributeString("type", ((Int16) m_type).ToString()); 
            xmlWriter.WriteAttributeString("code", ((Int16) m_code).ToString()); 
            xmlWriter.WriteAttributeString("var", m_var); 
            xmlWriter.WriteEndElement();
        }        

        public override void Load(XmlNode xmlFunction)
        {
            m_var = SDBXmlReader.GetString(xmlFunction, "var");
        }

        public override void InitFrom(SDBFunction from)
        {
            SDBFunctionYear function = (SDBFunctionYear) from;
            base.InitFrom(from);

            m_var = function.m_var;
        }

        public string line
        {
            get {return m_line;}
        }

        public string Var
        {
            get {return m_var;}
            set {m_var = value;}
        }

        public override string ToString()
        {
            string varname = VarNameWithoutTitleOccurOK(m_var);
            return m_name + (varname != null ? "(" + varname + ")" : "");
        }

        protected override bool PrivateBuild()
        {
            // Unlike Dicho1, building does not look up the source variable, and m_valid keeps its
            // initial true in this class.
            return m_valid;
        }
    }

    public class SDBFunctionYearSimple : SDBFunctionYear
    {
        public SDBFunctionYearSimple(SDBVariable variable,
         string line) : base(variable, line)
        {
            m_code = EFunctionCode.SIMPLE;
        }

        protected override void _Run()
        {
            var var = VarNameWithoutTitle(Var);
            SDBVariable variable = m_variable.study.GetVariable(var);
            
            string dteVar = OccOrVarString(Var, variable);
            // A null string means the source has no usable value, so the result is NA without any
            // attempt to parse.
            if (dteVar == null)
            {
                m_variable.currentValue[0] = DateTime.MinValue;
                m_variable.NA = true;
                return;
            }
            try
            {
    
                // The first eight characters are read as four year digits, two month digits and
                // two day digits. Inserting at 4 and then at 7 (the string is one character longer
                // after the first insert) yields the yyyy/MM/dd form passed to DateTime.Parse.
                // Anything after the eighth character is ignored.
                dteVar = dteVar.Substring(0, 8);
                dteVar = dteVar.Insert(4, "/");
                dteVar = dteVar.Insert(7, "/");
                var date = DateTime.Parse(dteVar);
                int year = date.Year;

                // Success stores the year as an int, while the NA paths store DateTime.MinValue,
                // so readers must check NA before using the value.
                m_variable.currentValue[0] = year;
                m_variable.NA = false;
            }
            catch (Exception)
            {
                m_variable.currentValue[0] = DateTime.MinValue;
                m_variable.NA = true;
            }
        }
    }
}
