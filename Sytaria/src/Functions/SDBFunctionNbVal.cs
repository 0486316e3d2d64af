/*
 * Counts how many occurrences of a referenced variable hold a value, and stores the count in the
 * owning variable. SDBFunctionNbVal keeps the referenced variable's name, which is set by Load,
 * InitFrom or the Var setter and written back by ToXML. Each time the name is used, it is looked
 * up again in the owning variable's study. PrivateBuild fails when that lookup finds nothing. The
 * SIMPLE subclass does the counting in _Run.
 */
namespace Sytaria.Functions
{
	using System;
	using System.Collections;
	using System.Data;
    using System.Xml;
    using Sytaria.Study;
    using Sytaria.Utils;

	/// <summary>
	/// Summary description for SDBFunctionNbVal.
	/// </summary>
	public class SDBFunctionNbVal : SDBFunction
	{
		#region Attributs
		/// <summary>
		/// Name of the counted variable; null until Load, InitFrom or the Var setter assigns it.
		/// </summary>
		protected String m_var;
        protected String m_line = "";
        #endregion

		#region Constructeur
		public SDBFunctionNbVal(SDBVariable variable, String line) : base(variable)
		{
            m_line = line;
            m_name = "NbVal";
			m_type = EFunctionType.NBVAL;
		}
		#endregion

		#region Implémentations de SDBFunction
		public override void Parameters(Hashtable used, Hashtable notFound)
		{
            SDBVariable v = m_variable.study.GetVariable(this.Var);
            if (v != null)
            {
                // The guard keeps Hashtable.Add from throwing on a duplicate key when several
                // functions reference the same variable.
                if (!used.Contains(v.name))
                {
                    used.Add(v.name, v);
                }
            }
            else
            {
                // Variable commentée dans le Prepare
                AddNotFound(notFound, this.Var);
            }
		}

		public override void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("function");
			xmlWriter.WriteAttributeString("type", ((short) m_type).ToString());
			xmlWriter.WriteAttributeString("code", ((short) m_code).ToString());
			// Only type, code and the variable name are written, so m_line is not part of the XML.
			xmlWriter.WriteAttributeString("var", m_var);
			xmlWriter.WriteEndElement();
		}

		public override void Load(XmlNode xmlFunction)
		{
			m_var = SDBXmlReader.GetString(xmlFunction, "var");
		}
		
		public override String ToString()
		{
			SDBVariable v = m_variable.study.GetVariable(m_var);
            // Gives "NbVal(X)" when the study has variable X, otherwise just "NbVal".
            return this.m_name + (v != null ? ("(" + v.name + ")") : "");
		}

		protected override bool PrivateBuild()
		{
            if (m_variable.study.GetVariable(m_var) == null) return false;
			return true;
		}

		public override void InitFrom(SDBFunction from)
		{
			// The cast throws InvalidCastException when from is another function class.
			SDBFunctionNbVal f = (SDBFunctionNbVal) from;
			base.InitFrom(f);
			m_var = f.m_var;
		}

        #endregion

        #region Getter/Setter
		public String line
		{
			get
			{
				return m_line;
			}
		}
		public String Var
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
		#endregion
    }
    #region SDBFunctionNbValSimple
    public class SDBFunctionNbValSimple : SDBFunctionNbVal
    {

        #region Constructeur
        public SDBFunctionNbValSimple(SDBVariable variable, String line) : base(variable, line)
        {
            m_code = EFunctionCode.SIMPLE;
        }
        #endregion

        #region Implémentation des méthodes abstraites de SDBFunction
        protected override void _Run()
        {
            SDBVariable nbValVar = m_variable.study.GetVariable(Var);
            int n = 0;
            // Boucle dims
            for (int i = 0; i < nbValVar.dimension; i++)
            {
                // Le calcul 
                if (isToProcess(i)) // filtre
                {
                    // Only indexes accepted by isToProcess are examined; each one counts at most
                    // once.
                    SDBOccurence o = (SDBOccurence)nbValVar.occurences[i];
                    if (!o.NA)
                    {
                        switch (nbValVar.type)
                        {
                            case EVariableType.TEXT:
                                // A text value counts only if it has non-blank characters, so "  "
                                // trims to length 0 and is skipped.
                                if (((string)o.currentValue[0]).Trim().Length > 0) n++;
                                break;
                            case EVariableType.NUMERIC:
                                // NaN marks a missing number; for example, values 3.5, NaN and 0
                                // give a count of 2.
                                if (!Double.IsNaN((double)o.currentValue[0])) n++;
                                break;
                            case EVariableType.BASE:
                                // BASE occurrences count whenever they are not NA, whatever their
                                // value.
                                n++;
                                break;
                            default:
                                // Any other type is read as an int, and int.MinValue marks a
                                // missing value.
                                if (int.MinValue != (int)o.currentValue[0]) n++;
                                break;
                        }
                    }
                }
            }
            // Stockage du résultat
            m_variable.currentValue[0] = n;
            m_variable.NA = (int.MinValue == n);
        }
        #endregion
    }
    #endregion
}
