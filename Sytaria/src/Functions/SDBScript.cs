/*
 * Runs a CPL script as the procedure behind a study variable and exposes study variables to CPL.
 * SDBScript parses its stored text into an SDBCPLScriptWrapper at build time. Each run executes
 * the script's Begin block when the per-occurrence flag array says so, then Main, and RunEndScript
 * executes End separately. Exceptions raised by Main drive the study's stop flag and its error
 * reporting. SDBStudyVariableValueWrapper adapts an SDBVariable to ICPLValue, passing NA,
 * dimension and current values through to the variable, and SDBStudyVariableWrapper.Wrap binds
 * such a value to a named CPLVariable.
 */
using System;
using System.IO;
using System.Collections;
using System.Linq;
using System.Xml;

using CPLLib;
using Sytaria.Study;
using Sytaria.Misc;
using Sytaria.Utils;

namespace Sytaria.Functions
{
    public class SDBScript : SDBFunction
    {
        private SDBCPLScriptWrapper m_scriptEngine;
        private CPLLib.ICPLOutput m_debugOutput;
        private string m_text = "";
        /// <summary>
        /// Holds one flag per occurrence telling a run whether to execute Begin before Main. The
        /// array is sized from the variable's dimension at construction, and every flag starts
        /// false.
        /// </summary>
        private bool[] m_runBeginScript;

        public bool RunBeginScript
        {
            set 
            {
                SetRunBeginScript(value);
            }
        }

        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public SDBCPLScriptWrapper ScriptEngine
        {
            get { return m_scriptEngine; }
            set { m_scriptEngine = value; }
        }

        public CPLLib.ICPLOutput DebugOutput
        {
            get { return m_debugOutput; }
            set { m_debugOutput = value; }
        }

        public SDBScript(SDBVariable variable) : base(variable)
        {
            m_name = "Script";
            m_type = EFunctionType.PROCEDURE;
            m_code = EFunctionCode.NONE;
            m_runBeginScript = new bool[m_variable.dimension];
        }

        /// <summary>
        /// Creates a fresh engine on every call and parses m_text into it. Parse errors propagate
        /// as exceptions, which PrivateBuild turns into a build error, so the method returns true
        /// whenever it returns at all.
        /// </summary>
        public bool UnsafeBuild()
        {
            m_scriptEngine = new SDBCPLScriptWrapper(m_variable.name, m_variable.study);
            m_scriptEngine.FileWriterFactory = (ICPLFileWriterFactory)m_variable.study.FileWriterFactory;
            var reader = new StringReader(m_text);
            m_scriptEngine.Parse(new CPLStreamReader(reader));
            return true;
        }

        /// <summary>
        /// Copies only the variable and the script text, not the engine, so the copy needs its own
        /// build before it can run.
        /// </summary>
        public override void InitFrom(SDBFunction from)
        {
            m_variable = from.variable;
            m_text = (from as SDBScript).Text;
        }

        protected override bool PrivateBuild()
        {
            // Dimensioned variables are rejected before any parsing takes place.
            if (m_variable.dimension > 1)
            {
                m_buildError = SDBMessages.GetMessage("SDBStudy.Errors.CPLReturnValueIsDimensioned");
                return false;
            }

            try
            {
                UnsafeBuild();
            }
            catch (System.Exception)
            {
                m_buildError = SDBMessages.GetMessage("SDBStudy.Errors.CPLParsingError");
                return false;
            }

            return true;
        }

        public override void Parameters(System.Collections.Hashtable used, System.Collections.Hashtable notFound)
        {
            // Rebuilding parses the script again, so the engine's Used table reflects the current
            // text. Entries already present in used keep their existing value.
            if (PrivateBuild())
            {
                foreach (DictionaryEntry var in m_scriptEngine.Used)
                {
                    if (!used.Contains(var.Key))
                    {
                        used.Add(var.Key, var.Value);
                    }
                }
            }
        }

        public override void ToXML(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("function");
            // Type and code are written as numbers and the script as CDATA, while Load reads back
            // only the CDATA text.
            xmlWriter.WriteAttributeString("type", ((short)m_type).ToString());
            xmlWriter.WriteAttributeString("code", ((short)m_code).ToString());
            xmlWriter.WriteCData(m_text);
            xmlWriter.WriteEndElement();
        }

        public override void Load(XmlNode xmlFunction)
        {
            m_text = SDBXmlReader.GetCData(xmlFunction);
        }

        public override string ToString()
        {
            return m_variable.name;
        }

        protected override void _Run()
        {
            // Begin runs before Main whenever the flag in slot 0 is set, and RunBegin clears the
            // flags afterwards.
            if (ShouldRunBeginScript())
            {
                RunBegin();
            }

            if (m_scriptEngine != null && m_scriptEngine.Main != null)
            {
                // Main sees the study's current line. A supplied debug output is cleared first, so
                // it holds only this run's output.
                m_scriptEngine.currentLine = m_variable.study.currentLine;
                if (m_debugOutput != null)
                {
                    m_debugOutput.Reset();
                }
                m_scriptEngine.DebugOutput = m_debugOutput;

                try
                {
                    m_scriptEngine.Main.Execute();
                }
                catch (CPLStopException)
                {
                    // ignore it
                    m_variable.study.StopExecution = true;
                }
                catch (CPLWriteToConstException ex)
                {
                    // A write to a constant is reported under the variable's name, stops the
                    // study, and is rethrown to the caller.
                    SDBMessages.DisplayError(m_variable.name, "Error.CPLWriteToConst", null);
                    m_variable.study.StopExecution = true;
                    throw ex;
                }
            }
        }

        protected override void _Run(int occurence)
        {
            if (ShouldRunBeginScript(occurence))
            {
                RunBegin(occurence);
            }

            if (m_scriptEngine != null && m_scriptEngine.Main != null)
            {
                m_scriptEngine.currentLine = m_variable.study.currentLine;
                if (m_debugOutput != null)
                {
                    m_debugOutput.Reset();
                }
                m_scriptEngine.DebugOutput = m_debugOutput;

                try
                {
                    m_scriptEngine.Main.Execute(occurence);
                }
                catch (CPLStopException)
                {
                    // ignore it
                    m_variable.study.StopExecution = true;
                }
                catch (CPLWriteToConstException ex)
                {
                    // Unlike the single-value run, this error is not displayed here; the variable
                    // name is attached to the exception for the caller to report.
                    ex.Function = m_variable.name;
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Exceptions from Begin are discarded, so Main still runs afterwards.
        /// </summary>
        private void RunBegin()
        {
            if (m_scriptEngine != null && m_scriptEngine.Begin != null)
            {
                try
                {
                    m_scriptEngine.Begin.Execute();
                }
                catch { }
            }
            SetRunBeginScript(false);
        }

        /// <summary>
        /// Executes Begin for one occurrence, then clears the flag of every occurrence. Later
        /// occurrences therefore skip Begin until the flags are set again.
        /// </summary>
        private void RunBegin(int occurence)
        {
            if (m_scriptEngine != null && m_scriptEngine.Begin != null)
            {
                try
                {
                    m_scriptEngine.Begin.Execute(occurence);
                }
                catch { }
            }
            SetRunBeginScript(false);
        }

        /// <summary>
        /// Reparses the script and clears the Begin flags, so Begin will not run again until
        /// SetRunBeginScript(true) is called.
        /// </summary>
        public void ResetScript()
        {
            PrivateBuild();
            SetRunBeginScript(false);
        }

        public void RunEndScript()
        {
            if (m_scriptEngine != null && m_scriptEngine.End != null)
            {
                // A dimensioned variable runs End once per occurrence, from index 0 to dimension
                // minus 1. A failure in one occurrence is discarded and the loop continues.
                if (m_variable.dimension > 1)
                {
                    for (int occurence = 0; occurence < m_variable.dimension; ++occurence)
                    {
                        try
                        {
                            m_scriptEngine.End.Execute(occurence);
                        }
                        catch { }
                    }
                }
                else
                {
                    try
                    {
                        m_scriptEngine.End.Execute();
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Returns null when no engine has been built.
        /// </summary>
        public ArrayList RestoreDebugBuffer()
        {
            if (m_scriptEngine != null)
            {
                return m_scriptEngine.RestoreDebugBuffer(m_variable.study.currentLine);
            }
            else
            {
                return null;
            }
        }

        public override void Reset()
        {
            if (m_scriptEngine != null)
            {
                m_scriptEngine.Reset();
            }
        }

        public void SetRunBeginScript(bool value)
        {
            for (int i = 0; i < m_variable.dimension; ++i)
            {
                m_runBeginScript[i] = value;
            }
        }

        public void SetRunBeginScript(int occurence, bool value)
        {
            // An occurrence outside the array falls back to slot 0, so with dimension 1,
            // occurrence 3 sets slot 0.
            if (m_variable.dimension > occurence)
                m_runBeginScript[occurence] = value;
            else
                m_runBeginScript[0] = value;
        }


        public bool ShouldRunBeginScript()
        {
            // Only slot 0 is consulted by the single-value run.
            return m_runBeginScript[0];
        }

        public bool ShouldRunBeginScript(int occurence)
        {
            // Uses the same fallback to slot 0 as the setter for occurrences beyond the dimension.
            if (occurence < m_variable.dimension)
                return m_runBeginScript[occurence];
            else
                return m_runBeginScript[0];
        }
    }

    public class SDBStudyVariableValueWrapper : CPLLib.ICPLValue
    {
        private SDBVariable m_variable;

        public SDBStudyVariableValueWrapper(SDBVariable variable)
        {
            m_variable = variable;
            // Ensures currentValue exists before CPL reads it through CurrentValue.
            if (m_variable.currentValue == null) // variables that haven't been yet used...
            {
                m_variable.InitCurrentValueArray();
            }
        }

        public ECPLValueType CotabTypeToCPL(EVariableType type)
        {
            // BASE and any unlisted type map to NONE, and NUMERIC maps to QUANTITY.
            switch (type)
            {
                case EVariableType.BASE:
                    return ECPLValueType.NONE;

                case EVariableType.SIMPLE:
                    return ECPLValueType.SIMPLE;

                case EVariableType.TEXT:
                    return ECPLValueType.TEXT;

                case EVariableType.NUMERIC:
                    return ECPLValueType.QUANTITY;

                case EVariableType.MULTIPLE:
                    return ECPLValueType.MULTIPLE;

                default:
                    return ECPLValueType.NONE;
            }
        }

        public CPLLib.ECPLValueType ValueType
        {
            get { return CotabTypeToCPL(m_variable.type); }
        }

        public bool NA
        {
            get { return m_variable.NA; }
            set { m_variable.NA = value; }
        }
        public System.Collections.ArrayList CurrentValue
        {
            get { return m_variable.currentValue; }
        }
        public uint Dimension
        {
            // Dimension is stored as int on the variable and exposed as uint, and the setter
            // writes through to the variable.
            get { return (uint)m_variable.dimension; }
            set { m_variable.dimension = (int)value; }
        }
        public CPLLib.ICPLValue GetOccurence(int index)
        {
            // Each call builds a new wrapper around the occurrence variable.
            return new SDBStudyVariableValueWrapper(m_variable.GetOccurence(index));
        }
        public bool IsReadOnly
        {
            // The value is always writable from CPL.
            get { return false; }
        }

        public string ValueAsString
        {
            get { return m_variable.ToString(); }
        }

        /// <summary>
        /// Nothing needs initialising because the state lives in the variable.
        /// </summary>
        public void Init() { }
    }

    public class SDBStudyVariableWrapper
    {
        /// <summary>
        /// The CPL variable takes the study variable's name and a value that reads and writes the
        /// study variable through SDBStudyVariableValueWrapper.
        /// </summary>
        public static CPLVariable Wrap(CPLScript script, SDBVariable variable)
        {
            SDBStudyVariableValueWrapper valueWrapper = new SDBStudyVariableValueWrapper(variable);
            CPLValue value = CPLValue.NewValue(script, valueWrapper);
            return new CPLVariable(script, variable.name, value);
        }
    };
}
