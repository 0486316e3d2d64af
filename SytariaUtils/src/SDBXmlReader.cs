/*
 * Static helpers that read typed attribute values from an XmlNode. When an attribute is missing or
 * will not parse, they return a fallback instead of throwing: 0, 0.0, "", false, or the current
 * time for dates.
 */
using System;
using System.Xml;

namespace Sytaria.Utils
{
    public class SDBXmlReader
    {
        public SDBXmlReader()
        {
        }
        public static int GetInt(XmlNode xmlNode, string name)
        {
            XmlAttribute attr = xmlNode.Attributes[name];
            if (attr != null)
            {
                try
                {
                    // Uses the current culture; "abc" or a value beyond Int32 range falls into the
                    // catch and yields 0.
                    return Convert.ToInt32(attr.Value);
                }
                catch (Exception)
                {
                }
            }

            return 0;
        }
        public static double GetDouble(XmlNode xmlNode, string name)
        {
            XmlAttribute attr = xmlNode.Attributes[name];
            if (attr != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(attr.Value))
                    {
                        // Commas become dots before parsing with SDBConfiguration.ci, so "3,5" and
                        // "3.5" both give 3.5, while "1,234.5" becomes "1.234.5", fails and yields
                        // 0.0. This relies on Init having set '.' as the decimal separator.
                        return Convert.ToDouble(attr.Value.Replace(',', '.'), SDBConfiguration.ci);
                    }
                }
                catch (Exception) { }
            }

            return 0.0;
        }

        public static string GetCData(XmlNode xmlNode)
        {
            return xmlNode.InnerText;
        }

        public static string GetString(XmlNode xmlNode, string name)
        {
            XmlAttribute attr = xmlNode.Attributes[name];
            if (attr != null)
            {
                return attr.Value;
            }

            return "";
        }

        public static bool GetBool(XmlNode xmlNode, string name)
        {
            // Any nonzero integer counts as true; "true" does not parse as an int, so it reads as
            // false.
            return GetInt(xmlNode, name) != 0;
        }

        public static DateTime GetShortDate(XmlNode xmlNode, string name)
        {
            XmlAttribute attr = xmlNode.Attributes[name];
            if (attr != null)
            {
                try
                {
                    // Parses with the current culture. On failure the exception is logged and the
                    // current time is returned, the same result as for a missing attribute.
                    return DateTime.Parse(attr.Value);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.ToString());
                }
            }

            return DateTime.Now;
        }
    }
}
