/*
 * Base for functions that compute a variable's value from a list of SDBArithmLine terms. The terms
 * are written under a "function" element with type, code and valid attributes and an "arithmLines"
 * child, and Load reads them back. Parameters reports which study variables the terms use and
 * which operand texts can't be resolved. PrivateBuild checks the operands before running.
 * Subclasses set m_code, create the Postfix evaluator and do the evaluation.
 */
using System.Collections;
using System.Text.RegularExpressions;
using System.Xml;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
  public class SDBFunctionArithm : SDBFunction
  {
    // line
    protected string m_line = "";
    // class wich compiles math expressions
    protected Postfix m_postfix;
    //arithmetic expressions
    protected ArrayList m_arithmLines = new ArrayList();
    // valid boolean to know if operation is possible
    private bool m_valid = true;

    /// <summary>
    /// Name and type are fixed here; the function code is set by each subclass.
    /// </summary>
    public SDBFunctionArithm(SDBVariable variable, string line)
      : base(variable)
    {
      m_line = line;
      m_name = "Arithm";
      m_type = EFunctionType.ARITHM;
    }

    public string line
    {
      get
      {
        return m_line;
      }
    }
    public ArrayList ArithmLines
    {
      get
      {
        return m_arithmLines;
      }
      set
      {
        m_arithmLines = value;
      }
    }
    public bool Valid
    {
      get
      {
        return m_valid;
      }
      set
      {
        m_valid = value;
      }
    }
    
    /// <summary>
    /// An operand that names a study variable is recorded once in used, keyed by the variable's
    /// ToString(). Otherwise a quoted word such as "\"abc\"" or a number such as "-3.5" counts as a
    /// literal, and any other text, e.g. "x1" with no such variable, goes to AddNotFound.
    /// </summary>
    public override void Parameters(Hashtable used, Hashtable notFound)
    {
      foreach (SDBArithmLine e in ArithmLines)
      {
        string text = e.VarOrConst;
        SDBVariable variable = m_variable.study.GetVariable(text);
        if (variable != null)
        {
          text = variable.ToString();
          if (!used.Contains(text))
          {
            used.Add(text, variable);
          }
        }
        else if (!Regex.IsMatch(text, "^\\\"([\\w])+\\\"$") && !Regex.IsMatch(text, "^-?\\d+(\\.\\d+)?$"))
        {
          AddNotFound(notFound, text);
        }
      }
    }

    /// <summary>
    /// Writing stops at the first line whose ToXML returns false, but both enclosing elements are
    /// still closed.
    /// </summary>
    public override void ToXML(XmlWriter xmlWriter)
    {
      xmlWriter.WriteStartElement("function");
      xmlWriter.WriteAttributeString("type", ((short)m_type).ToString());
      xmlWriter.WriteAttributeString("code", ((short)m_code).ToString());
      xmlWriter.WriteAttributeString("valid", m_valid ? "1" : "0");
      xmlWriter.WriteStartElement("arithmLines");
      for (int i = 0; i < m_arithmLines.Count; i++)
      {
        // write arithm line to xml
        SDBArithmLine line = (SDBArithmLine)m_arithmLines[i];
        if (!line.ToXML(xmlWriter))
          break;
      }

      xmlWriter.WriteEndElement();
      xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Every child node becomes one line, in document order, and its name is not checked.
    /// </summary>
    protected ArrayList LoadArithmLines(XmlNode xmlArithmLines)
    {
      ArrayList arrLines = new ArrayList();
      foreach (XmlNode childNode in xmlArithmLines.ChildNodes)
      {
        SDBArithmLine e = new SDBArithmLine(childNode);
        arrLines.Add(e);
      }
      return arrLines;
    }

    public override string ToString()
    {
      return m_name;
    }

    /// <summary>
    /// Expects an "arithmLines" child element; the function's code and type are not read here.
    /// </summary>
    public override void Load(XmlNode xmlArithm)
    {
      m_valid = SDBXmlReader.GetBool(xmlArithm, "valid");
      m_arithmLines = LoadArithmLines(xmlArithm["arithmLines"]);
    }
    /// <summary>
    /// Only the first character decides whether an operand is a constant, so an empty VarOrConst
    /// throws. m_valid is never set back to true here, so once it is false it stays false until
    /// Valid or Load changes it.
    /// </summary>
    protected override bool PrivateBuild()
    {
      foreach (SDBArithmLine e in ArithmLines)
      {
        char c = e.VarOrConst[0];
        if (!(IsNumber(c) || m_variable.study.GetVariable(e.VarOrConst) != null))
        {
          m_valid = false;
          break;
        }
      }
      return m_valid;
    }

    /// <summary>
    /// The list reference is shared with from, so later changes to one function's terms show in the
    /// other.
    /// </summary>
    public override void InitFrom(SDBFunction from)
    {
      SDBFunctionArithm arithm = (SDBFunctionArithm)from;
      base.InitFrom(from);
      m_arithmLines = arithm.m_arithmLines;
    }
  }
}
