/*
 * Key that maps a from and to pair of integers in an external table to a study variable. It
 * exposes three indexed values, 0 for from, 1 for to and 2 for the variable, which the standard
 * key template edits and the display wrapper reads. When the wrapper reads from or to, it raises
 * to up to from if from is larger. ToXML writes an externalStdKey element with from, to and
 * variable attributes, and Load reads the same attributes back; both log any exception and return
 * false rather than throwing.
 */
using System;
using System.Collections;
using System.Xml;
using Sytaria.Utils;

namespace Sytaria.Study;

public class SDBExternalStdKey : SDBExternalKey
{
    /// <summary>
    /// Zero means unset for both from and to, and Full treats either one at zero as incomplete.
    /// </summary>
    private int m_from;

    private int m_to;

    public int From
    {
        get
        {
            return this.m_from;
        }
        set
        {
            this.m_from = value;
        }
    }

    public int To
    {
        get
        {
            return this.m_to;
        }
        set
        {
            this.m_to = value;
        }
    }

    public SDBExternalStdKey()
    {
        this.m_from = 0;
        this.m_to = 0;
    }

    /// <summary>
    /// Each cast throws InvalidCastException unless the arguments are a boxed int, a boxed int and
    /// a string; the lists keep their empty defaults.
    /// </summary>
    public SDBExternalStdKey(object from, object to, object variable)
    {
        this.m_from = (int)from;
        this.m_to = (int)to;
        this.m_variable = (string)variable;
    }

    /// <summary>
    /// Stores the caller's lists by reference, not copies.
    /// </summary>
    public SDBExternalStdKey(int from, int to, string variable, ArrayList variables, ArrayList variablesNames)
    {
        this.m_from = from;
        this.m_to = to;
        this.m_variable = variable;
        this.m_variables = variables;
        this.m_variablesNames = variablesNames;
    }

    /// <summary>
    /// Requires from, to and the variable all to be set: from 5, to 0 gives false. The order of
    /// from and to is not checked here.
    /// </summary>
    public bool Full()
    {
        if (this.From != 0 && this.To != 0)
        {
            return this.Variable != "";
        }
        return false;
    }

    /// <summary>
    /// Indexes past 2 yield an empty string rather than an exception.
    /// </summary>
    protected override object GetValue(int index)
    {
        return index switch
        {
            0 => (object)this.m_from, 
            1 => (object)this.m_to, 
            2 => (object)this.m_variable, 
            _ => (object)"", 
        };
    }

    /// <summary>
    /// Returns a new list in column order, so changing it does not alter this key.
    /// </summary>
    public override object GetValues()
    {
        return new ArrayList
        {
            (object)this.m_from,
            (object)this.m_to,
            (object)this.m_variable
        };
    }

    /// <summary>
    /// Copies only the three values; the Variables lists stay as they were. A source that is not an
    /// SDBExternalStdKey throws on the cast.
    /// </summary>
    public override void SetValues(object o)
    {
        SDBExternalStdKey source = (SDBExternalStdKey)o;
        this.m_from = source.From;
        this.m_to = source.To;
        this.m_variable = source.Variable;
    }

    public void ResetItem()
    {
        this.m_from = 0;
        this.m_to = 0;
        this.m_variable = "";
    }

    /// <summary>
    /// Convert.ToInt32 accepts an edited string such as "7" for from or to; a null value at index 2
    /// throws on ToString, and unknown indexes are ignored.
    /// </summary>
    protected override void SetValue(int index, object value)
    {
        switch (index)
        {
        case 0:
            this.m_from = Convert.ToInt32(value);
            break;
        case 1:
            this.m_to = Convert.ToInt32(value);
            break;
        case 2:
            this.m_variable = value.ToString();
            break;
        }
    }

    public bool ToXML(XmlWriter xmlWriter)
    {
        try
        {
            xmlWriter.WriteStartElement("externalStdKey");
            xmlWriter.WriteAttributeString("from", this.m_from.ToString());
            xmlWriter.WriteAttributeString("to", this.m_to.ToString());
            xmlWriter.WriteAttributeString("variable", this.m_variable);
            xmlWriter.WriteEndElement();
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error(ex.ToString(), "C:\\Projects\\Jsc\\Cotab\\Sytaria.Engine\\Study\\External Tables\\SDBExternalStdKey.cs", "ToXML", 111);
            return false;
        }
    }

    /// <summary>
    /// The reads run in order from, to, variable, so a failure partway leaves the earlier fields
    /// already replaced.
    /// </summary>
    public bool Load(XmlNode xmlExternalKey)
    {
        try
        {
            this.m_from = SDBXmlReader.GetInt(xmlExternalKey, "from");
            this.m_to = SDBXmlReader.GetInt(xmlExternalKey, "to");
            this.m_variable = SDBXmlReader.GetString(xmlExternalKey, "variable");
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error(ex.ToString(), "C:\\Projects\\Jsc\\Cotab\\Sytaria.Engine\\Study\\External Tables\\SDBExternalStdKey.cs", "Load", 127);
            return false;
        }
    }

    /// <summary>
    /// Shallow copy: the clone shares the Variables and VariablesNames lists with this key.
    /// </summary>
    public SDBExternalKey Clone()
    {
        return (SDBExternalStdKey)this.MemberwiseClone();
    }
}
