/*
 * Dicho1 turns one categorical source variable into a set of yes/no occurrences. The function
 * stores only the source variable's reference string, which is saved and restored through the
 * "var" XML attribute. Parameters and PrivateBuild resolve that string against the study:
 * Parameters reports the source as used or not found, and PrivateBuild marks the function invalid
 * when the source is missing. At run time the SimpleDim code is evaluated for an occurrence index
 * of the owning variable. It sets that occurrence to 1 when the source holds the matching category
 * and to NA otherwise.
 */
using System;
using System.Collections;
using System.Xml;
using Sytaria.Misc;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
    public class SDBFunctionDicho1 : SDBFunction
    {
        /// <summary>
        /// Raw reference to the source variable. It is passed through VarNameWithoutTitle before
        /// each lookup, while the unmodified string is what gets saved and copied.
        /// </summary>
        protected string m_var;
        protected string m_line = "";
        /// <summary>
        /// Starts true and is cleared by PrivateBuild; only the Valid setter can set it back.
        /// </summary>
        private bool m_valid = true;
        public SDBFunctionDicho1(SDBVariable variable, string line) : base(variable)
        {
            m_line = line;
            m_name = "Dicho1";
            m_type = EFunctionType.DICHO1;
        }

        public override void Parameters(System.Collections.Hashtable used,
         System.Collections.Hashtable notFound)
        {
            string varName = VarNameWithoutTitle(Var);
            SDBVariable variable = m_variable.study.GetVariable(varName);

            if(variable != null)
            {
                // Each source variable is recorded once, keyed by its name, so several functions
                // sharing one source do not make Hashtable.Add throw on a duplicate key.
                if(!used.Contains(variable.name))
                {
                    used.Add(variable.name, variable);
                }
            }
            else
            {
                AddNotFound(notFound, varName);
            }
        }
            
        public override void ToXML(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("function");
            // Type and code are written as their numeric values, but Load here reads back only the
            // var attribute.
            xmlWriter.WriteAttributeString("type", ((Int16) m_type).ToString()); 
            xmlWriter.WriteAttributeString("code", ((Int16) m_code).ToString()); 
            xmlWriter.WriteAttributeString("var", m_var); 
            xmlWriter.WriteEndElement();
        }        

        public override void Load(XmlNode xmlFunction)
        {
            m_var = SDBXmlReader.GetString(xmlFunction, "var");
        }

        public override string ToString()
        {
            string varname = VarNameWithoutTitleOccurOK(m_var);
            // When no name can be resolved the text is just the function name, for example Dicho1
            // instead of Dicho1(x).
            return m_name + (varname != null ? "(" + varname + ")" : "");
        }

        protected override bool PrivateBuild()
        {
            // Once the source variable is found missing, the function stays invalid even if a
            // later build finds it, because nothing here resets m_valid to true.
            if (m_variable.study.GetVariable(VarNameWithoutTitle(m_var)) == null) m_valid = false;
            return m_valid;
        }

        public override void InitFrom(SDBFunction from)
        {
            // The cast requires from to be a Dicho1 function. Base fields are copied before the
            // variable reference.
            SDBFunctionDicho1 function = (SDBFunctionDicho1) from;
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

        public bool Valid
        {
            get{return m_valid;}
            set{m_valid = value;}
        }
    }

    public class SDBFunctionDicho1SimpleDim : SDBFunctionDicho1
    {
        public SDBFunctionDicho1SimpleDim(SDBVariable variable,
         string line) : base(variable, line)
        {
            m_code = EFunctionCode.SIMPLEDIM;
        }

        protected override void _Run(int index)
        {
            string varName = VarNameWithoutTitle(Var);
            SDBVariable variable = m_variable.study.GetVariable(varName);
            // The occurrence being written belongs to the owning variable, while the source
            // variable's value is read through OccOrVar.
            SDBOccurence occurrence = (SDBOccurence)m_variable.occurences[index]; 
         
             switch(variable.type)
             {
                 case EVariableType.SIMPLE:
                 {
                     // Occurrence indexes are 0-based while category values are 1-based, so index
                     // 2 gets 1 only when the source value is 3.
                     if(index + 1 == (int) OccOrVar(Var, variable))
                    {
                       occurrence.currentValue[0] = 1;
                    }
                    else
                    {
                       occurrence.currentValue[0] = int.MinValue;
                    }
                    break;
                }
    
                 case EVariableType.MULTIPLE:
                    {
                        // For a multiple-choice source the value is a list of chosen categories,
                        // so index 0 is set to 1 when the list contains 1.
                        if(((ArrayList) OccOrVar(Var, variable)).Contains(index + 1))
                        {
                           occurrence.currentValue[0] = 1;
                        }
                        else
                        {
                           occurrence.currentValue[0] = int.MinValue;
                        }
                        break;
                    }
             }
            // int.MinValue is the missing marker, so NA follows directly from the value. For any
            // other source type the previous value is left unchanged and NA is derived from it.
            occurrence.NA = int.MinValue == (int)occurrence.currentValue[0];
        }
    }
}
