/*
 * Holds one term of an arithmetic expression: an operand text, which is a variable name or a
 * constant, and the operator written after it. The two strings are reachable by index through the
 * SDBCollection overrides (0 for the operand, 1 for the operator), as a pair through GetValues,
 * and as named properties. They are saved as one "arithmLine" element with two attributes and read
 * back by Load. Load and ToXML log any exception and return false instead of throwing.
 */
using System;
using System.Collections;
using System.Xml;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
  public class SDBArithmLine : SDBCollection
  {
    private string m_varOrConst;
    private string m_operator;

    #region constructors

    public SDBArithmLine()
    {
      m_varOrConst = "";
      m_operator = "";
    }
    public SDBArithmLine(object varOrConst, object oper)
    {
      m_varOrConst = (string)varOrConst;
      m_operator = (string)oper;
    }
    /// <summary>
    /// Load's result is ignored here, so if reading fails, any field not read yet stays null.
    /// </summary>
    public SDBArithmLine(XmlNode xmlLogicLine)
    {
      Load(xmlLogicLine);
    }

    #endregion

    /// <summary>
    /// Any index other than 0 or 1 reads as an empty string.
    /// </summary>
    protected override object GetValue(int index)
    {
      switch (index)
      {
        case 0:
          return m_varOrConst;
        case 1:
          return m_operator;
      }
      return "";
    }
    public override object GetValues()
    {
      return new ArrayList() { m_varOrConst, m_operator };
    }
    public override void SetValues(object o)
    {
      // Copies both strings from another line; o must be an SDBArithmLine or the cast throws.
      SDBArithmLine line = (SDBArithmLine)o;
      m_varOrConst = line.VarOrConst;
      m_operator = line.Operator;
    }
    /// <summary>
    /// Stores value.ToString(), so a null value throws; indexes other than 0 and 1 are ignored.
    /// </summary>
    protected override void SetValue(int index, object value)
    {
      switch (index)
      {
        case 0:
          m_varOrConst = value.ToString();
          break;
        case 1:
          m_operator = value.ToString();
          break;
      }
    }

    public bool ToXML(XmlWriter xmlWriter)
    {
      try
      {
        xmlWriter.WriteStartElement("arithmLine");
        xmlWriter.WriteAttributeString("varOrConst", m_varOrConst.ToString());
        xmlWriter.WriteAttributeString("operator", m_operator.ToString());
        xmlWriter.WriteEndElement();
        return true;
      }
      catch (Exception ex)
      {
        Logger.Error(ex.ToString());
        return false;
      }
    }

    /// <summary>
    /// The operand is read before the operator, so if the second read throws, the operand already
    /// holds its new value when false is returned.
    /// </summary>
    public bool Load(XmlNode xmlLogicLine)
    {
      try
      {
        m_varOrConst = SDBXmlReader.GetString(xmlLogicLine, "varOrConst");
        m_operator = SDBXmlReader.GetString(xmlLogicLine, "operator");
        return true;
      }
      catch (Exception ex)
      {
        Logger.Error(ex.ToString());
        return false;
      }
    }

    public void ResetItem()
    {
      m_varOrConst = "";
      m_operator = "";
    }

    public string VarOrConst
    {
      get
      {
        return m_varOrConst;
      }
      set
      {
        m_varOrConst = value;
      }
    }
    public string Operator
    {
      get
      {
        return m_operator;
      }
      set
      {
        m_operator = value;
      }
    }
  }
}
