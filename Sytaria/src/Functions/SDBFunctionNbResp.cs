/*
 * Implements the "NbResp" function attached to a study variable, which refers to one other
 * variable by name. That name is kept in m_var: Load reads it from the XML "var" attribute,
 * InitFrom copies it and the Var property sets it. Parameters resolves the name, with its title
 * removed, against the study. ToXML writes it back with the numeric type and code. Subclasses set
 * the code and do the counting in their _Run overloads.
 */
using System;
using System.Collections;
using System.Xml;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{

  public class SDBFunctionNbResp : SDBFunction
  {
    protected string m_var;
    protected string m_line = "";
    bool m_valid = true;

    public SDBFunctionNbResp(SDBVariable variable, string line) : base(variable)
    {
      this.m_line = line;
      this.m_name = "NbResp";
      this.m_type = EFunctionType.NBRESP;
    }

    /// <summary>
    /// Reports the referenced variable as a dependency, in used when the study knows it and in
    /// notFound otherwise.
    /// </summary>
    public override void Parameters(Hashtable used, Hashtable notFound)
    {

        string varName = SDBFunction.VarNameWithoutTitle(this.Var);

        SDBVariable v = m_variable.study.GetVariable(varName);
        //Add the variable to used if found, otherwise to notFound
        if (v != null)
        {
            // Hashtable.Add throws on a duplicate key, so a variable already recorded by another
            // function is not added again.
            if (!used.Contains(v.name))
                used.Add(v.name, v);
        }
        else
        {
            this.AddNotFound(notFound, varName);
        }
    }

    public override void ToXML(System.Xml.XmlWriter xmlWriter)
    {
      xmlWriter.WriteStartElement("function");
      // Enum values are written as short integers. Load reads back only "var", because type and
      // code are set again by the constructors.
      xmlWriter.WriteAttributeString("type", ((short)this.m_type).ToString());
      xmlWriter.WriteAttributeString("code", ((short)this.m_code).ToString());
      xmlWriter.WriteAttributeString("var", this.m_var);
      xmlWriter.WriteEndElement();
    }

    public override void Load(XmlNode xmlFunction)
    {
      this.m_var = SDBXmlReader.GetString(xmlFunction, "var");
    }


    public override void InitFrom(SDBFunction from)
    {
        // The cast throws InvalidCastException if the source is not an SDBFunctionNbResp, so
        // functions are only copied between the same kind.
        SDBFunctionNbResp src = (SDBFunctionNbResp)from;
        base.InitFrom(from);
        this.m_var = src.m_var;
    }

    public override string ToString()
    {
        // When no name comes back, for example with Var unset, the text is just "NbResp" without
        // parentheses.
        string varName = SDBFunction.VarNameWithoutTitleOccurOK(this.m_var);
        return this.m_name + ((varName != null) ? ("(" + varName + ")") : ("")); 
    }

    protected override bool PrivateBuild()
    {
      return m_valid;
    }

    public string line { get { return this.m_line; } }


    public string Var
    {
        get
        {
            return m_var;
        }
        set
        {
            m_var = value;
        }
     }

    
  }
}
