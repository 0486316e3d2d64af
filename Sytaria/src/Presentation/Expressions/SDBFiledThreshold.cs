/*
 * Field whose text is a message looked up by the table's threshold.
 */
using System;
using System.Xml;
using Sytaria.Misc;
using Sytaria.Utils;

namespace Sytaria.Presentation.Expressions
{
    public class SDBFiledThreshold : SDBField
    {
        public SDBFiledThreshold(XmlNode xmlField) : base(xmlField)
        {
        }

        public override string ToString()
        {
            string s = "";

            try
            {
                // The key joins "Threshold" with the threshold value, so a threshold of 5 looks up
                // "Threshold5".
                s = SDBMessages.GetMessage("Threshold" + m_table.threshold.ToString());
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }

            return s;
        }	
    
    }
}
