/*
 * Holds one entry of a label set: a value specification string, display text, an ordering number,
 * nosort and edition flags, an optional coefficient, an indent and font settings. The six indexed
 * fields go through SDBCollection's GetValue, SetValue and GetCount, so they can be reset, edited
 * and snapshotted in one uniform way. Font edits use SDBFontData's own transaction calls
 * alongside. A label is saved as a labelitem XML element. It becomes owned by an SDBLabels when
 * added, and that set supplies the variable type needed to interpret the value string.
 */
using System.Xml;
using System;
using Sytaria.SDBGraphics;
using Sytaria.Utils;

namespace Sytaria.Study
{
	public class SDBLabel : SDBCollection
	{
		/// <summary>
		/// Backs the bold, italic, family, size, strikeOut and underline properties, and takes part
		/// in the label's transactions through its own calls.
		/// </summary>
		private SDBFontData	m_fontData	= Sytaria.Misc.SDBPreferences.GetDefaultLabelFont();
		private string		m_values;
		private bool		m_nosort;
		private string		m_label;
		private bool		m_edition;
		private double		m_coefficient;
		private int			m_number;
		private int			m_indent;
		private SDBLabels	m_labels;

		private SDBLabel	m_copy;

		public int			indent
		{
			get { return(m_indent); }
			// A negative indent is ignored and the previous value is kept.
			set { if (value >= 0) m_indent = value; }
		}

		public SDBFontData	fontData
		{
			get { return(m_fontData); }
		}

		public bool			bold
		{
			get { return(m_fontData.bold); }
			set { m_fontData.bold = value; }
		}

		public bool			italic
		{
			get { return(m_fontData.italic); }
			set { m_fontData.italic = value; }
		}

		public string		family
		{
			get { return(m_fontData.family); }
			set { m_fontData.family = value; }
		}

		public int			size
		{
			get { return(m_fontData.size); }
			set { m_fontData.size = value; }
		}

		public bool			strikeOut
		{
			get { return(m_fontData.strikeOut); }
			set { m_fontData.strikeOut = value; }
		}

		public bool			underline
		{
			get { return(m_fontData.underline); }
			set { m_fontData.underline = value; }
		}

		public int			number
		{
			get { return(m_number); }
			set { m_number = value; }
		}

		public string		values
		{
			get { return(m_values); }
			set { m_values = value; }
		}

		public bool			nosort
		{
			get { return(m_nosort); }
			set { m_nosort = value; }
		}

		public string		label
		{
			get { return(m_label); }
			set { m_label = value; }
		}

		public bool			edition
		{
			get { return(m_edition); }
			set { m_edition = value; }
		}

		public double		coefficient
		{
			get { return(m_coefficient); }
			set { m_coefficient = value; }
		}

		public SDBLabels	labels
		{
			get { return(m_labels); }
			set { m_labels = value; }
		}

		/// <summary>
		/// key becomes the value specification and value the display text. A NaN coefficient means
		/// none, and ToXML writes it as an empty attribute. The number stays 0 until an SDBLabels
		/// assigns it.
		/// </summary>
		public SDBLabel(string key, string value)
		{
			m_values		= key;
			m_nosort		= false;
			m_label			= value;
			m_edition		= false;
			m_coefficient	= double.NaN;
			m_indent		= 0;
			m_labels		= null;
		}

		/// <summary>
		/// If Load fails partway, the fields not yet read keep their type defaults, so the
		/// coefficient is then 0 rather than NaN.
		/// </summary>
		public SDBLabel(XmlNode xmlLabel)
		{
			Load(xmlLabel);
		}

		/// <summary>
		/// Indices 0 to 5 are the fields that GetCount declares; indent, font and the owning set
		/// are not among them.
		/// </summary>
		protected override object GetValue(int index)
		{
			switch (index)
			{
				case 0 : return(m_number);
				case 1 : return(m_values);
				case 2 : return(m_label);
				case 3 : return(m_nosort);
				case 4 : return(m_edition);
				case 5 : return(m_coefficient);
				default: return("");
			}
		}

		/// <summary>
		/// Puts one indexed field back to the default that the key/value constructor uses; any
		/// other index does nothing.
		/// </summary>
		public void Reset(int index)
		{
			switch (index)
			{
				case 0 : m_number	= 0;
					break;
				case 1 : m_values	= "";
					break;
				case 2 : m_label	= "";
					break;
				case 3 : m_nosort	= false;
					break;
				case 4 : m_edition	= false;
					break;
				case 5 : m_coefficient	= double.NaN;
					break;
				default : break;
			}
		}

		/// <summary>
		/// Index order must match GetValue, Reset and GetCount. Case 5 takes a double or a string and accepts
		/// ',' as decimal separator; a bad value leaves the coefficient unchanged.
		/// </summary>
		protected override void SetValue(int index, object value)
		{
			switch (index)
			{
				case 0 : m_number	= Convert.ToInt32(value);
					break;
				case 1 : m_values	= value.ToString();
					break;
				case 2 : m_label	= value.ToString();
					break;
				case 3 : m_nosort	= (bool) value;
					break;
				case 4 : m_edition	= (bool) value;
					break;
				case 5 :
					try
					{
						m_coefficient	= (value is double) ? (double) value : Convert.ToDouble(((string) value).Replace(",", "."), SDBConfiguration.ci);
					}
					catch (System.Exception)
					{
					}
					break;
				default : break;
			}
		}

		/// <summary>
		/// Shallow copy that takes its own copy of the font: the clone shares the owning SDBLabels
		/// with the original.
		/// </summary>
		public SDBLabel Clone()
		{
			SDBLabel L		= (SDBLabel) MemberwiseClone();
			L.m_fontData	= m_fontData.Clone();
			return(L);
		}

		/// <summary>
		/// Adds another entry using the ';' separator that SDBFormatValuesList splits on, so "1-3"
		/// plus "7" gives "1-3;7".
		/// </summary>
		public void			AddValue(string value)
		{
			if (values.Length > 0)
				values += ";";
			values += value;
		}

		#region Transaction

		/// <summary>
		/// Copies the indexed fields into a fresh label and opens a font transaction. While a
		/// snapshot exists, further calls do nothing. Indent is not part of the snapshot.
		/// </summary>
		public override void StartTransaction()
		{
			if (m_copy == null)
			{
				m_copy = new SDBLabel(m_values, m_label);
				for(int i=0; i<base.Count; i++)
					m_copy[i] = base[i];
				m_fontData.StartTransaction();
			}
		}

		/// <summary>
		/// Drops the snapshot and commits the font even when no transaction was started.
		/// </summary>
		public override void Commit()
		{
			m_copy = null;
			m_fontData.Commit();
		}

		/// <summary>
		/// Writes the snapshot back through the indexer, number included, and reverts the font.
		/// Without a snapshot it does nothing.
		/// </summary>
		public override void Rollback()
		{
			if (m_copy != null)
			{
				for(int i=0; i<m_copy.Count; i++)
					base[i] = m_copy[i];
				m_copy = null;
				m_fontData.Rollback();
			}
		}

		#endregion

		#region XML

		protected override int GetCount()
		{
			return(6);
		}


		public bool ToXML(XmlWriter xmlWriter)
		{
			try
			{
				xmlWriter.WriteStartElement("labelitem");
				xmlWriter.WriteAttributeString("values",		m_values);
				xmlWriter.WriteAttributeString("nosort",		m_nosort? "1": "0");
				xmlWriter.WriteAttributeString("label",			m_label);
				xmlWriter.WriteAttributeString("edition",		m_edition? "1": "0");
				// NaN is written as an empty string. The ',' replacement keeps a '.' decimal
				// separator whatever the current culture is.
				xmlWriter.WriteAttributeString("coefficient",	double.IsNaN(m_coefficient)? "": m_coefficient.ToString().Replace(",", "."));
				xmlWriter.WriteAttributeString("number",		m_number.ToString());
				xmlWriter.WriteAttributeString("bold",			m_fontData.bold? "1": "0");
				xmlWriter.WriteAttributeString("italic",		m_fontData.italic? "1": "0");
				xmlWriter.WriteAttributeString("family",		m_fontData.family);
				xmlWriter.WriteAttributeString("size",			m_fontData.size.ToString());
				xmlWriter.WriteAttributeString("indent",		m_indent.ToString());
				xmlWriter.WriteAttributeString("strikeout",		m_fontData.strikeOut? "1": "0");
				xmlWriter.WriteAttributeString("underline",		m_fontData.underline? "1": "0");
				xmlWriter.WriteEndElement();
				return(true);
			}
			catch (Exception e)
			{
                Logger.Error(e.ToString());
				return(false);
			}
		}
	
		public bool Load(XmlNode xmlLabel)
		{
			try
			{
				m_values		= SDBXmlReader.GetString(xmlLabel,	"values");
				m_nosort		= SDBXmlReader.GetBool(xmlLabel,	"nosort");
				m_label			= SDBXmlReader.GetString(xmlLabel,	"label");
				m_edition		= SDBXmlReader.GetBool(xmlLabel,	"edition");
				// An empty coefficient reads back as NaN, which matches what ToXML writes.
				string	S		= SDBXmlReader.GetString(xmlLabel,	"coefficient");
				if (S.Length == 0)
					m_coefficient	= System.Double.NaN;
				else
					m_coefficient	= Convert.ToDouble(S, SDBConfiguration.ci);

				m_number		= SDBXmlReader.GetInt(xmlLabel,		"number");
				m_fontData.bold			= SDBXmlReader.GetBool(xmlLabel,	"bold");
				m_fontData.italic		= SDBXmlReader.GetBool(xmlLabel,	"italic");
				m_fontData.family		= SDBXmlReader.GetString(xmlLabel,	"family");
				m_fontData.size			= SDBXmlReader.GetInt(xmlLabel,		"size");
				m_fontData.strikeOut	= SDBXmlReader.GetBool(xmlLabel,	"strikeout");
				m_fontData.underline	= SDBXmlReader.GetBool(xmlLabel,	"underline");
				m_indent				= SDBXmlReader.GetInt(xmlLabel,		"indent");
				return(true);
			}
			catch (Exception e)
			{
                Logger.Error(e.ToString());
				return(false);
			}
		}

		#endregion

		#region 	Label Expansion management

		/// <summary>
		/// Needs an owning SDBLabels, whose type decides between integer and string parsing; the
		/// value string is parsed again on every call.
		/// </summary>
		public bool IsSimpleLabel()
		{
			SDBFormatValuesList L		= new SDBFormatValuesList(m_labels.type, m_values);
			return(L.isSimple());
		}

		/// <summary>
		/// Meant for labels where IsSimpleLabel is true. If no range was parsed, the access to
		/// index 0 throws.
		/// </summary>
		public object GetSimpleLabelValue()
		{
			SDBFormatValuesList L		= new SDBFormatValuesList(m_labels.type, m_values);
			return((L.values[0] as SDBValueRange).LowerBound());
		}
        

		#endregion
	}
}
