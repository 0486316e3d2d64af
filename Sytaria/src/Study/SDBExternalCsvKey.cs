/*
 * Key that maps an integer field number in an external CSV table to a study variable. Its indexed
 * values are 0 for the field and 1 for the variable. The CSV key list editors read and write them
 * through GetValue and SetValue, and GetValues returns them in that order. ToXML writes an
 * externalCsvKey element with field and variable attributes, and Load reads them back; both log
 * any exception and return false instead of throwing.
 */
using System;
using System.Collections;
using System.Xml;
using Sytaria.Utils;

namespace Sytaria.Study;

public class SDBExternalCsvKey : SDBExternalKey
{
    /// <summary>
    /// Zero means no field has been chosen, and Full treats it as unset.
    /// </summary>
    private int m_field;

    public int Field
    {
        get
        {
            return this.m_field;
        }
        set
        {
            this.m_field = value;
        }
    }

    public SDBExternalCsvKey()
    {
        this.m_field = 0;
    }

    public SDBExternalCsvKey(object field, object variable)
    {
        this.m_field = (int)field;
        this.m_variable = (string)variable;
    }

    /// <summary>
    /// Keeps the given lists themselves, not copies, so later changes to them show through
    /// Variables and VariablesNames.
    /// </summary>
    public SDBExternalCsvKey(int field, string variable, ArrayList variables, ArrayList variablesNames)
    {
        this.m_field = field;
        this.m_variable = variable;
        this.m_variables = variables;
        this.m_variablesNames = variablesNames;
    }

    /// <summary>
    /// True only when both parts are set: field 3 with a variable gives true, field 3 with an empty
    /// variable gives false.
    /// </summary>
    public bool Full()
    {
        if (this.Field != 0)
        {
            return this.Variable != "";
        }
        return false;
    }

    /// <summary>
    /// An index past the two columns yields an empty string rather than an exception.
    /// </summary>
    protected override object GetValue(int index)
    {
        return index switch
        {
            0 => (object)this.m_field, 
            1 => (object)this.m_variable, 
            _ => (object)"", 
        };
    }

    public override object GetValues()
    {
        return new ArrayList
        {
            (object)this.m_field,
            (object)this.m_variable
        };
    }

    public override void SetValues(object o)
    {
        SDBExternalCsvKey source = (SDBExternalCsvKey)o;
        this.m_field = source.Field;
        this.m_variable = source.Variable;
    }

    public void ResetItem()
    {
        this.m_field = 0;
        this.m_variable = "";
    }

    /// <summary>
    /// Convert.ToInt32 lets an edited string such as "12" set the field, while a non-numeric string
    /// throws; indexes other than 0 and 1 are ignored.
    /// </summary>
    protected override void SetValue(int index, object value)
    {
        switch (index)
        {
        case 0:
            this.m_field = Convert.ToInt32(value);
            break;
        case 1:
            this.m_variable = value.ToString();
            break;
        }
    }

    public bool ToXML(XmlWriter xmlWriter)
    {
        try
        {
            xmlWriter.WriteStartElement("externalCsvKey");
            xmlWriter.WriteAttributeString("field", this.m_field.ToString());
            xmlWriter.WriteAttributeString("variable", this.m_variable);
            xmlWriter.WriteEndElement();
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error(ex.ToString(), "C:\\Projects\\Jsc\\Cotab\\Sytaria.Engine\\Study\\External Tables\\SDBExternalCsvKey.cs", "ToXML", 99);
            return false;
        }
    }

    /// <summary>
    /// The field is read first, so if the variable read throws, the field has already been
    /// replaced.
    /// </summary>
    public bool Load(XmlNode xmlExternalKey)
    {
        try
        {
            this.m_field = SDBXmlReader.GetInt(xmlExternalKey, "field");
            this.m_variable = SDBXmlReader.GetString(xmlExternalKey, "variable");
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error(ex.ToString(), "C:\\Projects\\Jsc\\Cotab\\Sytaria.Engine\\Study\\External Tables\\SDBExternalCsvKey.cs", "Load", 114);
            return false;
        }
    }

    /// <summary>
    /// Shallow copy: the clone shares the Variables and VariablesNames lists with this key.
    /// </summary>
    public SDBExternalKey Clone()
    {
        return (SDBExternalCsvKey)this.MemberwiseClone();
    }
}
