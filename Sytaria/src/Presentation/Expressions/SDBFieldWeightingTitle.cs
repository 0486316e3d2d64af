/*
 * Field whose text is the title of the request's default weighting variable.
 */
using System;
using System.Xml;
using Sytaria.Utils;
using Sytaria.Study;

namespace Sytaria.Presentation.Expressions
{
    public class SDBFieldWeightingTitle : SDBField
    {
        public SDBFieldWeightingTitle(XmlNode xmlField) : base(xmlField)
        {
        }
        
        public override string ToString()
        {
            string s = "";

            try
            {
                SDBVariable weighting = m_table.request.vDefaultWeighting;
                // Without a default weighting the result is an empty string, and nothing is
                // logged; other exceptions are logged.
                if (weighting != null)
                {
                    s = weighting.title;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }

            return s;
        }
    }
}
