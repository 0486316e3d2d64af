/*
 * Base for external table keys, holding the study variable a key maps to plus the Variables and
 * VariablesNames lists. Subclasses add their own integer columns and override the indexed GetValue
 * and SetValue.
 */
using System.Collections;
using Sytaria.Utils;

namespace Sytaria.Study;

public class SDBExternalKey : SDBCollection
{
    protected string m_variable;

    protected ArrayList m_variables = new ArrayList();

    protected ArrayList m_variablesNames = new ArrayList();

    public ArrayList Variables
    {
        get
        {
            return this.m_variables;
        }
    }

    public ArrayList VariablesNames
    {
        get
        {
            return this.m_variablesNames;
        }
    }

    public string Variable
    {
        get
        {
            return this.m_variable;
        }
        set
        {
            this.m_variable = value;
        }
    }

    public SDBExternalKey()
    {
        this.m_variable = "";
    }

    /// <summary>
    /// The lists keep their fresh empty instances from the field initializers.
    /// </summary>
    public SDBExternalKey(object variable)
    {
        this.m_variable = (string)variable;
    }

    /// <summary>
    /// Replaces the initializer lists with the given ones by reference, so the caller and this key
    /// share them.
    /// </summary>
    public SDBExternalKey(string variable, ArrayList variables, ArrayList variablesNames)
    {
        this.m_variable = variable;
        this.m_variables = variables;
        this.m_variablesNames = variablesNames;
    }
}
