/*
 * Holds one constant as a string plus its variable type, and moves it to and from a constLine XML
 * element with cst and type attributes. The collection accessors ignore the index, so every slot
 * reads or writes the same single string. Writing to XML and loading from XML both catch any
 * exception, log it and return false instead of throwing.
 */
namespace Sytaria.Functions
{
	using System;
	using System.Xml;
	using Sytaria.Misc;
    using Sytaria.Study;
	using Sytaria.Utils;

	public class SDBConstLine :SDBCollection
	{
		private string m_const;
		private EVariableType m_type;

		public  SDBConstLine()
		{
			m_const = "";
		}

		public SDBConstLine(string cst)
		{
			m_const = cst;
		}
        /// <summary>
        /// Casts the object to string, so a non-string argument throws InvalidCastException; a null
        /// argument gives a null constant.
        /// </summary>
        public SDBConstLine(object cst, EVariableType type)
        {
            m_const = (string)cst;
            m_type = type;
        }
        public SDBConstLine(XmlNode xmlConstLine)
		{
			Load(xmlConstLine);
		}

		protected override object GetValue(int index)
		{
		    return m_const;
		}

		public override object GetValues()
		{
            return m_const;
		}

		/// <summary>
		/// Copies both the constant and the type from another SDBConstLine; any other object type
		/// throws InvalidCastException.
		/// </summary>
		public override void SetValues(object o)
		{
            SDBConstLine line =(SDBConstLine)o;
            m_const = line.Const;
            m_type = line.Type;
		}

		/// <summary>
		/// Stores value.ToString() whatever the index, so a null value throws
		/// NullReferenceException.
		/// </summary>
		protected override void SetValue(int index, object value)
		{
            m_const = value.ToString();
		}

		public String Const
		{
			get
			{
				return m_const;
			}
			set
			{
				m_const = value;
			}
		}


        public EVariableType Type
        {
            get
            {
                return m_type;
            }
        }

		public bool ToXML(XmlWriter xmlWriter)
		{
			try
			{
				xmlWriter.WriteStartElement("constLine");
				xmlWriter.WriteAttributeString("cst", m_const.ToString());
				// The type is written as its short number, which matches the short cast Load
				// applies when reading it back.
				xmlWriter.WriteAttributeString("type", ((short)m_type).ToString());
				xmlWriter.WriteEndElement();
				return true;
			}
            catch (Exception e)
			{
                Logger.Error(e.ToString(), "C:\\Projects\\Dev\\Cotab\\Sytaria.Engine\\Functions\\Const\\SDBConstLine.cs", "ToXML", 73);
				return false;
			}
		}
 
		public bool Load(XmlNode xmlConstLine)
		{ 	
			try
			{
				m_const = SDBXmlReader.GetString(xmlConstLine, "cst");
				m_type = (EVariableType)(short)SDBXmlReader.GetInt(xmlConstLine, "type");
 
				return true;
			}
            catch (Exception e)
			{
                Logger.Error(e.ToString(), "C:\\Projects\\Dev\\Cotab\\Sytaria.Engine\\Functions\\Const\\SDBConstLine.cs", "Load", 88);
				return false;
			}
		}

		/// <summary>
		/// Clears only the text; the variable type is kept.
		/// </summary>
		public void ResetItem()
		{
			m_const = "";
		}
		
	}
}
