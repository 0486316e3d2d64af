/*
 * The base for rank functions. It keeps a counter that a subclass increments on each run, and
 * Reset sets that counter back to 0 and marks the variable as NA. The function has no settings of
 * its own: Load reads nothing, and ToXML writes only the type and code attributes.
 */
using System;
using System.Xml;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Functions {
  public class SDBFunctionRank : SDBFunction {
    #region private/protected member's variables

    /// <summary>
    /// The count of runs since the last Reset; SDBFunctionRankSimple uses it for variables that are
    /// not at level 1.
    /// </summary>
    protected Int32 m_count;
    protected String m_line = "";

    #endregion

    #region private member's variables

    private bool m_valid = true;

    #endregion

    #region SDBFunctionRank

    public SDBFunctionRank(SDBVariable variable, String line) : base(variable) {
      m_line = line;
      m_name = "Rank";
      m_type = EFunctionType.RANK;
    }

    #endregion

    #region Reset

    /// <summary>
    /// Sets the count back to 0 so that the next counted run produces 1.
    /// </summary>
    public override void Reset() {
      m_count = 0;
      m_variable.NA = true;
    }

    #endregion

    #region public override string ToString() 

    public override String ToString() {
      return m_name;
    }

    #endregion

    #region Load

    /// <summary>
    /// There are no stored parameters to read.
    /// </summary>
    public override void Load(XmlNode xmlFunction) {
    }

    #endregion

    #region ToXML

    public override void ToXML(XmlWriter xmlWriter) {
      xmlWriter.WriteStartElement("function");
      xmlWriter.WriteAttributeString("type", ((Int16) m_type).ToString());
      xmlWriter.WriteAttributeString("code", ((Int16) m_code).ToString());
      xmlWriter.WriteEndElement();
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

    #endregion
  }
}
