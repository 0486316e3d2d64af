/*
 * Holds the settings of a string-position function: the text to search in and the text to search
 * for, each given as a variable name or a constant, a one-based start position, a case flag and a
 * whole-word flag. Parameters reports which study variables these settings refer to. ToXML and
 * Load write and read the same attributes, and InitFrom copies them from another instance. The
 * search itself is run by the subclasses SDBFunctionPosStrSimple and SDBFunctionPosStrSimpleDim,
 * which read these settings through the public properties.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Functions {
  public class SDBFunctionPosStr : SDBFunction {
    #region private/protected member's variables

    /// <summary>
    /// A variable name; when it is non-empty the subclasses read the searched text from that
    /// variable and ignore m_cstSearchIn.
    /// </summary>
    protected String m_varSearchIn;
    protected String m_cstSearchIn;
    /// <summary>
    /// A variable name; when it is non-empty the subclasses take the searched-for text from that
    /// variable and ignore m_cstSearchFor.
    /// </summary>
    protected String m_varSearchFor;
    protected String m_cstSearchFor;
    protected Boolean m_majMin;
    /// <summary>
    /// Exposed as CaseUnsensitive; when it is true the subclasses upper-case both strings before
    /// searching.
    /// </summary>
    protected Boolean m_wordOnly;
    /// <summary>
    /// One-based start position, so the subclasses subtract 1 from it; Load replaces this default
    /// of 1 with the stored value.
    /// </summary>
    protected Int32 m_beginAt = 1;
    /// <summary>
    /// Set only by the constructor and returned by the line property; ToXML, Load and InitFrom
    /// leave it out.
    /// </summary>
    protected String m_line = "";

    #endregion

    #region private member's variables

    /// <summary>
    /// Nothing in this class assigns it after initialization, so PrivateBuild returns true.
    /// </summary>
    private bool m_valid = true;

    #endregion

    #region SDBFunctionPosStr

    public SDBFunctionPosStr(SDBVariable variable, String line) : base(variable) {
      m_line = line;
      m_name = "PosStr";
      m_type = EFunctionType.POSSTR;
    }

    #endregion

    #region Parameters

    /// <summary>
    /// Only a non-empty variable name is looked up, because an empty one means the constant is used
    /// instead. A name that resolves is added to used under the variable's own name, and the
    /// Contains check keeps Hashtable.Add from throwing on a duplicate key. A name that does not
    /// resolve is passed as written to AddNotFound.
    /// </summary>
    public override void Parameters(Hashtable used, Hashtable notFound) {
      if (VarSearchIn != null && VarSearchIn != "") {
        SDBVariable varSearchIn = m_variable.study.GetVariable(VarNameWithoutTitle(VarSearchIn));
        if (varSearchIn != null) {
          if (!used.Contains(varSearchIn.name))
            used.Add(varSearchIn.name, varSearchIn);
        }
        else
          AddNotFound(notFound, VarSearchIn);
      }
      if (VarSearchFor != null && VarSearchFor != "") {
        SDBVariable varSearchFor = m_variable.study.GetVariable(VarNameWithoutTitle(VarSearchFor));
        if (varSearchFor != null) {
          if (!used.Contains(varSearchFor.name))
            used.Add(varSearchFor.name, varSearchFor);
        }
        else
          AddNotFound(notFound, VarSearchFor);
      }
    }

    #endregion

    #region ToXML

    /// <summary>
    /// The enums are written as Int16 numbers and the flags as "1" or "0"; the other attribute
    /// names match the ones that Load reads back.
    /// </summary>
    public override void ToXML(XmlWriter xmlWriter) {
      xmlWriter.WriteStartElement("function");
      xmlWriter.WriteAttributeString("type", ((Int16)m_type).ToString());
      xmlWriter.WriteAttributeString("code", ((Int16)m_code).ToString());
      xmlWriter.WriteAttributeString("varSearchIn", m_varSearchIn);
      xmlWriter.WriteAttributeString("cstSearchIn", m_cstSearchIn);
      xmlWriter.WriteAttributeString("varSearchFor", m_varSearchFor);
      xmlWriter.WriteAttributeString("cstSearchFor", m_cstSearchFor);
      xmlWriter.WriteAttributeString("beginAt", m_beginAt.ToString());
      xmlWriter.WriteAttributeString("majMin", m_majMin ? "1" : "0");
      xmlWriter.WriteAttributeString("wordOnly", m_wordOnly ? "1" : "0");
      xmlWriter.WriteEndElement();
    }

    #endregion

    #region Load

    /// <summary>
    /// Does not read type or code, since the constructors set them.
    /// </summary>
    public override void Load(XmlNode xmlFunction) {
      m_varSearchIn = Sytaria.Utils.SDBXmlReader.GetString(xmlFunction, "varSearchIn");
      m_cstSearchIn = Sytaria.Utils.SDBXmlReader.GetString(xmlFunction, "cstSearchIn");
      m_varSearchFor = Sytaria.Utils.SDBXmlReader.GetString(xmlFunction, "varSearchFor");
      m_cstSearchFor = Sytaria.Utils.SDBXmlReader.GetString(xmlFunction, "cstSearchFor");
      m_beginAt = Sytaria.Utils.SDBXmlReader.GetInt(xmlFunction, "beginAt");
      m_majMin = Sytaria.Utils.SDBXmlReader.GetBool(xmlFunction, "majMin");
      m_wordOnly = Sytaria.Utils.SDBXmlReader.GetBool(xmlFunction, "wordOnly");
    }

    #endregion

    #region public override void InitFrom(SDBFunction from) 

    /// <summary>
    /// The cast comes before base.InitFrom, so a source of another type throws InvalidCastException
    /// before this method changes any state; m_line is not copied.
    /// </summary>
    public override void InitFrom(SDBFunction from) {
      SDBFunctionPosStr func = (SDBFunctionPosStr) from;
      base.InitFrom(from);
      m_varSearchIn = func.m_varSearchIn;
      m_cstSearchIn = func.m_cstSearchIn;
      m_varSearchFor = func.m_varSearchFor;
      m_cstSearchFor = func.m_cstSearchFor;
      m_beginAt = func.m_beginAt;
      m_majMin = func.m_majMin;
      m_wordOnly = func.m_wordOnly;
    }

    #endregion

    #region ToString

    public override String ToString() {
      return m_name;
    }

    #endregion

    #region PrivateBuild

    protected override Boolean PrivateBuild() {
      return m_valid;
    }

    #endregion

    #region public properties

    public String line {
      get { return m_line; }
    }

    public String VarSearchIn {
      get { return m_varSearchIn; }
      set { m_varSearchIn = value; }
    }

    public String CstSearchIn {
      get { return m_cstSearchIn; }
      set { m_cstSearchIn = value; }
    }

    public String VarSearchFor {
      get { return m_varSearchFor; }
      set { m_varSearchFor = value; }
    }

    public String CstSearchFor {
      get { return m_cstSearchFor; }
      set { m_cstSearchFor = value; }
    }

    public Int32 BeginAt {
      get { return m_beginAt; }
      set { m_beginAt = value; }
    }

    public Boolean CaseUnsensitive {
      get { return m_majMin; }
      set { m_majMin = value; }
    }

    public Boolean WordOnly {
      get { return m_wordOnly; }
      set { m_wordOnly = value; }
    }

    #endregion
  }
}
