/*
 * Keeps one process-wide table of field prototypes, built once from XML in the fieldsmap resource
 * and looked up by code or by uid.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections;
using System.Reflection;
using Sytaria.Utils;

namespace Sytaria.Presentation.Expressions
{
    public class SDBFieldsMap
    {
        /// <summary>
        /// Created with the class, so the resource is parsed before instance is first used.
        /// </summary>
        private static SDBFieldsMap m_instance = new SDBFieldsMap();
        private Hashtable m_fields = new Hashtable();
        private XmlDocument m_document = null;

        private SDBFieldsMap()
        {
            Load();
        }

        public static SDBFieldsMap instance
        {
            get
            {
                return m_instance;
            }
        }

        public Hashtable fields
        {
            get
            {
                return m_fields;
            }
        }

        /// <summary>
        /// Makes one field per child of the root through SDBFieldFactory and keys it by its code.
        /// Any exception, such as a null field from an unknown uid or a code already present, is
        /// logged and stops the loop, keeping the fields added so far.
        /// </summary>
        private void Load()
        {
            try
            {
                string text = "";
                System.Resources.ResourceManager res = new System.Resources.ResourceManager("Sytaria.Resources.fieldsmap", Assembly.GetExecutingAssembly());
                if (res != null)
                {
                    text = res.GetString("Data");
                }

                m_document = new XmlDocument();
                m_document.LoadXml(text);

                foreach (XmlNode xmlField in m_document.DocumentElement.ChildNodes)
                {
                    SDBField field = SDBFieldFactory.NewField(xmlField);
                    m_fields.Add(field.code, field);
                }

            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }
        }

        /// <summary>
        /// Returns null when no field has this code.
        /// </summary>
        public SDBField GetField(string field)
        {
            return (SDBField)m_fields[field];
        }

        /// <summary>
        /// Scans every field for a matching uid and returns its code, or an empty string if none
        /// matches.
        /// </summary>
        public string GetField(int uid)
        {
            foreach (SDBField field in m_fields.Values)
            {
                if (field.uid == uid)
                    return field.code;
            }

            return "";
        }

    }
}
