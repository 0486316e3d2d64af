/*
 * Maps study variables onto delimited text lines. The abstract base holds the column layout: field
 * number, value count, steps between values and between occurrences, and by-value or by-rank
 * coding. It parses items into int or double with missing-value markers and saves or loads that
 * layout as XML. Each subclass overrides _Run to read a variable or occurrence through the study's
 * FieldValue, setting currentValue and NA. It also overrides _Write to put the same data back into
 * an output buffer at the same field numbers, so reading and writing share one layout.
 */
using System;
using System.Xml;

using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
	public abstract class SDBFunctionInputCsv : SDBFunctionInputBaseImpl
	{
		/// <summary>
		/// When true, items are not trimmed before parsing and a blank item reads as 0 instead of
		/// as missing.
		/// </summary>
		protected bool m_spaceToZero = false;
		protected int m_index = 0;
		/// <summary>
		/// In by-rank mode, selects one field per code holding a flag rather than one field holding
		/// a string of flag characters.
		/// </summary>
		protected bool m_oneValuePerColumn = false;
		/// <summary>
		/// Character code of the first character of the study delimitor, or 0 when the study has
		/// none.
		/// </summary>
		protected int m_delimitor = 0;

		/// <summary>
		/// Field number of the first or only value; repeated values and occurrences are located
		/// relative to it.
		/// </summary>
		protected int m_field = 1;
		/// <summary>
		/// Count of codes in by-rank mode. Load also copies it into the variable's size, which the
		/// by-value loops use as their count.
		/// </summary>
		protected int m_nbValues = 1;
		/// <summary>
		/// Distance in fields between consecutive values of one variable.
		/// </summary>
		protected int m_valueStep = 1;
		protected string m_recordTypes = "";
		/// <summary>
		/// True: fields hold code numbers. False: a code is given by its position (rank) among
		/// flags.
		/// </summary>
		protected bool m_byValue = true;
		/// <summary>
		/// Distance in fields between the first fields of consecutive occurrences.
		/// </summary>
		protected int m_occurStep = 1;
		protected string m_line = "";
		/// <summary>
		/// The separator defaults to a comma and is replaced by PrivateBuild only when the study
		/// defines one.
		/// </summary>
		protected int m_separator = (int)',';
		protected int m_escape = (int)'\\';
		public SDBFunctionInputCsv(SDBVariable variable, string line): base(variable)
		{
			m_line = line;
			m_name = "InputCsv";
			m_type = EFunctionType.INPUTCSV;
		}

		/// <summary>
		/// Only the first character of each study setting is used, and the method returns true in
		/// every case.
		/// </summary>
		protected override bool PrivateBuild()
		{
			if(m_variable.study.separator.Length>0)
			{
				m_separator = (int)m_variable.study.separator[0];
			}
			if (m_variable.study.delimitor.Length > 0)
			{
				m_delimitor = (int)m_variable.study.delimitor[0];
			}
			else
			{
				m_delimitor = 0;
			}
			return true;
		}

		/// <summary>
		/// Returns int.MinValue for missing or unparsable items. Without m_spaceToZero the item is
		/// trimmed and an empty one stays missing. With it, the untrimmed item is converted, and a
		/// blank that fails to convert gives 0. E.g. "  " gives int.MinValue normally and 0 with
		/// m_spaceToZero; "abc" gives int.MinValue either way.
		/// </summary>
		protected int GetInt(string item)
		{
			int value = int.MinValue;
			try
			{
				if (!m_spaceToZero)
				{
					item = item.Trim();
				}
				if (item.Length != 0 || m_spaceToZero)
				{
					value = Convert.ToInt32(item);
				}
			}
			catch (Exception)
			{
				if (item.Trim().Length == 0 && m_spaceToZero)
				{
					value = 0;
				}
			}
			return value;
		}

		/// <summary>
		/// Same rules as GetInt, with NaN as the missing marker. Parsing uses SDBConfiguration.ci,
		/// the culture Format uses for output, so both agree on the decimal separator.
		/// </summary>
		protected double GetNumeric(string item)
		{
			double value = double.NaN;
			try
			{
				if (!m_spaceToZero)
				{
					item = item.Trim();
				}
				if (item.Length > 0 || m_spaceToZero)
				{
					value = Convert.ToDouble(item, SDBConfiguration.ci);
				}
			}
			catch (Exception)
			{
				if (item.Trim().Length == 0 && m_spaceToZero)
				{
					value = 0;
				}
			}
			return value;
		}

		/// <summary>
		/// The study performs the split, so this class only supplies the field number.
		/// </summary>
		protected string FieldValue(string line)
		{
			return m_variable.study.FieldValue(line, Field);
		}

		/// <summary>
		/// Default run stores the raw field text, or null when the lookup throws; it does not touch
		/// NA.
		/// </summary>
		protected override void _Run(string line)
		{
			try
			{
				m_variable.currentValue[0] = FieldValue(line);
			}
			catch (Exception)
			{
				m_variable.currentValue[0] = null;
			}
		}

		/// <summary>
		/// Both overloads accept every line and every occurrence.
		/// </summary>
		protected override bool isToProcess()
		{
			return true;
		}

		protected override bool isToProcess(int index)
		{
			return true;
		}

		/// <summary>
		/// E.g. field 3, multiple by value with 5 values and dimension 1 gives "InputCsv(3 * 5)".
		/// By rank with dimension 4, step 6 and spaceToZero it gives "InputCsv(3 / byRank / Step=6
		/// / b)".
		/// </summary>
		public override string ToString()
		{
			return m_name
				+ "(" + m_field
				+ ((m_variable.type == EVariableType.MULTIPLE && m_byValue) ? " * " + m_nbValues : "")
				+ ((!m_byValue) ? " / byRank" : "")
				+ ((m_variable.dimension > 1) ? " / Step=" + m_occurStep : "")
				+ ((m_spaceToZero) ? " / b" : "")
				+ ")";
		}

		/// <summary>
		/// Copies the layout from another instance. The cast throws if from is not an
		/// SDBFunctionInputCsv, and it runs before base.InitFrom. Separator and delimitor are not
		/// copied; PrivateBuild takes them from the study.
		/// </summary>
		public override void InitFrom(SDBFunction from)
		{
			SDBFunctionInputCsv input = (SDBFunctionInputCsv)from;
			base.InitFrom(from);
			m_field = input.Field;
			m_nbValues = input.NbValues;
			m_valueStep = input.ValueStep;
			m_spaceToZero = input.SpaceToZero;
			m_recordTypes = input.RecordTypes;
			m_byValue = input.ByValue;
			m_oneValuePerColumn = input.OneValuePerColumn;
			m_occurStep = input.OccurStep;
			m_line = input.Line;
		}

		/// <summary>
		/// Reads back every attribute ToXML writes except type and code. It sets the variable's
		/// size to nbValues, so by-value reads loop over that many fields. m_line is not restored.
		/// </summary>
		public override void Load(XmlNode xmlFunction)
		{
			m_field = SDBXmlReader.GetInt(xmlFunction, "field");
			m_nbValues = SDBXmlReader.GetInt(xmlFunction, "nbValues");
			m_spaceToZero = SDBXmlReader.GetBool(xmlFunction, "spaceToZero");
			m_occurStep = SDBXmlReader.GetInt(xmlFunction, "occurStep");
			m_byValue = SDBXmlReader.GetBool(xmlFunction, "byValue");
			m_oneValuePerColumn = SDBXmlReader.GetBool(xmlFunction, "oneValuePerColumn");
			m_valueStep = SDBXmlReader.GetInt(xmlFunction, "valueStep");
			m_variable.size = m_nbValues;
			m_recordTypes = SDBXmlReader.GetString(xmlFunction, "recordTypes");
		}

		/// <summary>
		/// Booleans are written as "1" or "0", and numbers as plain ToString text.
		/// </summary>
		public override void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("function");
			xmlWriter.WriteAttributeString("type", ((short)m_type).ToString());
			xmlWriter.WriteAttributeString("code", ((short)m_code).ToString());
			xmlWriter.WriteAttributeString("field", m_field.ToString());
			xmlWriter.WriteAttributeString("nbValues", m_nbValues.ToString());
			xmlWriter.WriteAttributeString("spaceToZero", (m_spaceToZero)?"1":"0");
			xmlWriter.WriteAttributeString("occurStep", m_occurStep.ToString());
			xmlWriter.WriteAttributeString("byValue", (m_byValue)?"1":"0");
			xmlWriter.WriteAttributeString("oneValuePerColumn", (m_oneValuePerColumn)?"1":"0");
			xmlWriter.WriteAttributeString("valueStep", m_valueStep.ToString());
			xmlWriter.WriteAttributeString("recordTypes", m_recordTypes);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Propagates missingness from the base variable m_vBase. Wherever the base, or its
		/// occurrence with the same index, is NA, this variable becomes NA too. NA is never cleared
		/// here, and without a base nothing changes.
		/// </summary>
		public override void ApplyBase()
		{
			if (m_vBase == null)
				return;
			if (m_variable.dimension > 1)
			{
				for (int i = 0; i < m_variable.dimension; i++)
				{
					if (m_vBase.GetOccurence(i).NA)
						m_variable.GetOccurence(i).NA = true;
				}
			}
			else
			{
				if (m_vBase.NA)
					m_variable.NA = true;
			}
		}

		/// <summary>
		/// Every Format overload ignores length, since delimited fields need no padding.
		/// </summary>
		protected override string Format(int length, string value)
		{
			return value;
		}

		protected override string Format(int length, int intValue)
		{
			return String.Format("{0}", intValue);
		}

		/// <summary>
		/// Uses the same culture as GetNumeric so the decimal separator matches on reading.
		/// </summary>
		protected override string Format(int length, double doubleValue)
		{
			return doubleValue.ToString(SDBConfiguration.ci);
		}

		#region Properties

		public int Field
		{
			get { return m_field; }
			set { m_field = value; }
		}

		public int NbValues
		{
			get { return m_nbValues; }
			set { m_nbValues = value; }
		}

		public bool SpaceToZero
		{
			get { return m_spaceToZero; }
			set { m_spaceToZero = value; }
		}

		public int OccurStep
		{
			get { return m_occurStep; }
			set { m_occurStep = value; }
		}

		public string RecordTypes
		{
			get { return m_recordTypes; }
			set { m_recordTypes = value; }
		}

		public bool ByValue
		{
			get { return m_byValue; }
			set { m_byValue = value; }
		}
		
		public bool OneValuePerColumn
		{
			get { return m_oneValuePerColumn; }
			set { m_oneValuePerColumn = value; }
		}
		
		public int ValueStep
		{
			get { return m_valueStep; }
			set { m_valueStep = value; }
		}

		/// <summary>
		/// No setter; m_line is assigned by the constructor and InitFrom.
		/// </summary>
		public string Line
		{
			get { return m_line; }
		}

		#endregion

	}


	/// <summary>
	/// Reads a presence flag: an integer above 0 is true. Zero, blank, text or an absent field is
	/// false and NA. _Write puts back "1" or "0" at the same field.
	/// </summary>
	public class SDBFunctionInputCsvBase : SDBFunctionInputCsv
	{
		public SDBFunctionInputCsvBase(SDBVariable variable, string line): base(variable, line)
		{
			m_code = EFunctionCode.BASE;
		}

		protected override void _Run(string line)
		{
			try
			{
				string data = FieldValue(line);
				if (data != null)
				{
					m_variable.currentValue[0] = (GetInt(data) > 0);
					m_variable.NA = !((bool)m_variable.currentValue[0]);
				}
				else
				{
					m_variable.currentValue[0] = false;
					m_variable.NA = true;
				}
			}
			catch (Exception)
			{
				m_variable.currentValue[0] = false;
				m_variable.NA = true;
			}
		}

		protected override void _Write(SDBDataOutputBuffer buffer)
		{
			int index = Field;
			string value = (m_variable.NA)?"0":"1";
			buffer.Add(m_recordType, index, value);
		}
	}

	/// <summary>
	/// Presence flag per occurrence: occurrence index reads field Field + index * m_occurStep. E.g.
	/// Field 4, step 3 and index 2 read field 10.
	/// </summary>
	public class SDBFunctionInputCsvBaseDim : SDBFunctionInputCsv
	{
		public SDBFunctionInputCsvBaseDim(SDBVariable variable, string line): base(variable, line)
		{
			m_code = EFunctionCode.BASEDIM;
		}

		protected override void _Run(int index, string line)
		{
			string data;
			int offset = Field + index * m_occurStep;
			SDBOccurence occur = (SDBOccurence)m_variable.occurences[index];
			try
			{
				data = m_variable.study.FieldValue(line, offset);
				if (data != null)
				{
					int value = GetInt(data);
					occur.currentValue[0] = (value > 0);
					occur.NA = !((bool)occur.currentValue[0]);
				}
				else
				{
					occur.currentValue[0] = false;
					occur.NA = true;
				}
			}
			catch (Exception)
			{
				occur.currentValue[0] = false;
				occur.NA = true;
			}
		}

		/// <summary>
		/// Writes to the same shifted field that _Run reads, so the layout round-trips.
		/// </summary>
		protected override void _Write(SDBDataOutputBuffer buffer, int index)
		{
			int field = Field + index * m_occurStep;
			string value = (((SDBOccurence)m_variable.occurences[index]).NA)?"0":"1";
			buffer.Add(m_recordType, field, value);
		}
	}

	/// <summary>
	/// Multi-code variable with three layouts: numeric code fields, one flag field per code, or one
	/// field holding a string of flag characters.
	/// </summary>
	public class SDBFunctionInputCsvMultiple : SDBFunctionInputCsv
	{
		public SDBFunctionInputCsvMultiple(SDBVariable variable, string line): base(variable, line)
		{
			m_code = EFunctionCode.MULTIPLE;
		}

		/// <summary>
		/// The code list is cleared first so codes from the previous line never carry over.
		/// </summary>
		protected override void _Run(string line)
		{
			string data;
			int offset = Field;
			m_variable.currentValue.Clear();
			if (ByValue)
			{
				// E.g. Field 5, m_valueStep 1, size 3 and fields "2", "", "7" give codes 2 and 7;
				// non-positive or unparsable fields are dropped.
				for (int vIndex = 0; vIndex < m_variable.size; vIndex++)
				{
					try
					{
						data = m_variable.study.FieldValue(line, offset);
						if (data != null)
						{
							int value = GetInt(data);
							if (value > 0)
								m_variable.currentValue.Add(value);
						}
					}
					catch (Exception ex)
					{
						Logger.Error(ex.ToString());
					}
					offset += m_valueStep;
				}
			}
			else if (m_oneValuePerColumn)
			{
				for (int vIndex = 0; vIndex < m_nbValues; vIndex++)
				{
					try
					{
						data = m_variable.study.FieldValue(line, offset);
						// A null or empty field counts as "0", meaning not set. Any other trimmed
						// text, not only "1", sets rank vIndex + 1.
						data = (String.IsNullOrEmpty(data) ? "0" : data.Trim());
						if ("0" != data)
							m_variable.currentValue.Add(vIndex + 1);
					}
					catch (Exception ex)
					{
						Logger.Error(ex.ToString());
					}
					offset += m_valueStep;
				}
			}
			else
			{
				try
				{
					data = m_variable.study.FieldValue(line, offset);
					if (data != null)
					{
						// Each character position is a rank: "0101" yields codes 2 and 4.
						for (int i = 0; i < data.Length; i++)
						{
							if ('0' != data[i] && ' ' != data[i])
								m_variable.currentValue.Add(i + 1);
						}
					}
				}
				catch (Exception ex)
				{
					Logger.Error(ex.ToString());
				}
			}
			// NA is true whenever no code was collected, whatever the layout.
			ArrayToSet(m_variable.currentValue);
			m_variable.NA = (m_variable.currentValue.Count == 0);
		}

		/// <summary>
		/// Writes in the layout _Run reads, starting at Field and stepping by m_valueStep.
		/// </summary>
		protected override void _Write(SDBDataOutputBuffer buffer)
		{
			string value;
			int index = Field;
			if (ByValue)
			{
				for (int vIndex = 0; vIndex < m_variable.size; vIndex++)
				{
					try
					{
						// Slots beyond the collected codes, or all slots when NA, are written as
						// empty fields so the number of fields per line stays fixed.
						value = (m_variable.NA || vIndex >= m_variable.currentValue.Count)?"":Format(0, (int)m_variable.currentValue[vIndex]);
						buffer.Add(m_recordType, index, value);
					}
					catch (Exception ex)
					{
						Logger.Error(ex);
					}
					index += m_valueStep;
				}
			}
			else
			{
				// Code v sets flags[v-1], so codes must lie between 1 and m_nbValues.
				int[] flags = new int[m_nbValues];
				if (!m_variable.NA)
				{
					foreach (int v in m_variable.currentValue)
						flags[v-1] = 1;
				}
				if (m_oneValuePerColumn)
				{
					for (int i = 0; i < m_nbValues; i++)
					{
						try
						{
							if (flags[i] == 1)
							{
								buffer.Add(m_recordType, index, "1");
							}
							else
							{
								buffer.Add(m_recordType, index, "0");
							}
						}
						catch (Exception ex)
						{
							Logger.Error(ex);
						}
						index += m_valueStep;
					}
				}
				else
				{
					try
					{
						System.Text.StringBuilder sb = new System.Text.StringBuilder();
						for (int i = 0; i < m_nbValues; i++)
						{
							sb.Append(flags[i]);
						}
						// E.g. m_nbValues 4 with codes 2 and 4 writes "0101" into the single
						// field.
						buffer.Add(m_recordType, index, sb.ToString());
					}
					catch (Exception ex)
					{
						Logger.Error(ex);
					}
				}
			}
		}
	}

	/// <summary>
	/// Multi-code reading and writing for one occurrence. Each occurrence's fields start at Field +
	/// index * m_occurStep and then follow m_valueStep, as in the undimensioned form.
	/// </summary>
	public class SDBFunctionInputCsvMultipleDim : SDBFunctionInputCsv
	{
		public SDBFunctionInputCsvMultipleDim(SDBVariable variable, string line): base(variable, line)
		{
			m_code = EFunctionCode.MULTIPLEDIM;
		}

		protected override void _Run(int index, string line)
		{
			string data;
			int offset = Field + index * m_occurStep;
			SDBOccurence occur = (SDBOccurence)m_variable.occurences[index];
			occur.currentValue.Clear();
			// Reads the same three layouts that _Write emits: by value, one field per code, or
			// a flag string.
			if (ByValue)
			{
				for (int vIndex = 0; vIndex < m_variable.size; vIndex++)
				{
					try
					{
						data = m_variable.study.FieldValue(line, offset);
						if (data != null)
						{
							int value = GetInt(data);
							if (value > 0)
								occur.currentValue.Add(value);
						}
					}
					catch (Exception ex)
					{
						Logger.Error(ex.ToString());
					}
					offset += m_valueStep;
				}
			}
			else if (m_oneValuePerColumn)
			{
				for (int vIndex = 0; vIndex < m_nbValues; vIndex++)
				{
					try
					{
						data = m_variable.study.FieldValue(line, offset);
						data = (String.IsNullOrEmpty(data) ? "0" : data.Trim());
						if ("0" != data)
							occur.currentValue.Add(vIndex + 1);
					}
					catch (Exception ex)
					{
						Logger.Error(ex.ToString());
					}
					offset += m_valueStep;
				}
			}
			else
			{
				try
				{
					data = m_variable.study.FieldValue(line, offset);
					if (data != null)
					{
						for (int i = 0; i < data.Length; i++)
						{
							if ('0' != data[i] && ' ' != data[i])
								occur.currentValue.Add(i + 1);
						}
					}
				}
				catch (Exception ex)
				{
					Logger.Error(ex);
				}
			}
			ArrayToSet(occur.currentValue);
			occur.NA = (occur.currentValue.Count == 0);
		}

		/// <summary>
		/// Mirrors the undimensioned _Write, using the shifted start field and the occurrence's own
		/// codes and NA.
		/// </summary>
		protected override void _Write(SDBDataOutputBuffer buffer, int index)
		{
			string value;
			int field = Field + index * m_occurStep;
			SDBOccurence occur = (SDBOccurence)m_variable.occurences[index];
			if (ByValue)
			{
				for (int vIndex = 0; vIndex < m_variable.size; vIndex++)
				{
					try
					{
						value = (occur.NA || vIndex >= occur.currentValue.Count)?"":Format(0, (int)occur.currentValue[vIndex]);
						buffer.Add(m_recordType, field, value);
					}
					catch (Exception ex)
					{
						Logger.Error(ex);
					}
					field += m_valueStep;
				}
			}
			else
			{
				int[] flags = new int[m_nbValues];
				if (!occur.NA)
				{
					foreach (int v in occur.currentValue)
						flags[v-1] = 1;
				}
				if (m_oneValuePerColumn)
				{
					for (int i = 0; i < m_nbValues; i++)
					{
						try
						{
							if (flags[i] == 1)
							{
								buffer.Add(m_recordType, field, "1");
							}
							else
							{
								buffer.Add(m_recordType, field, "0");
							}
						}
						catch (Exception ex)
						{
							Logger.Error(ex);
						}
						field += m_valueStep;
					}
				}
				else
				{
					try
					{
						System.Text.StringBuilder sb = new System.Text.StringBuilder();
						for (int i = 0; i < m_nbValues; i++)
						{
							sb.Append(flags[i]);
						}
						buffer.Add(m_recordType, field, sb.ToString());
					}
					catch (Exception ex)
					{
						Logger.Error(ex);
					}
				}
			}
		}
	}

	/// <summary>
	/// Decimal field: blank or unparsable text gives NaN and NA. _Write puts back an empty field
	/// for NA, or else the value formatted with SDBConfiguration.ci.
	/// </summary>
	public class SDBFunctionInputCsvNumeric : SDBFunctionInputCsv
	{
		public SDBFunctionInputCsvNumeric(SDBVariable variable, string line): base(variable, line)
		{
			m_code = EFunctionCode.NUMERIC;
		}

		protected override void _Run(string line)
		{
			try
			{
				string data = FieldValue(line);
				if (data != null)
				{
					double value = GetNumeric(data);
					m_variable.currentValue[0] = value;
					m_variable.NA = double.IsNaN(value);
				}
				else
				{
					m_variable.currentValue[0] = double.NaN;
					m_variable.NA = true;
				}
			}
			catch (Exception)
			{
				m_variable.currentValue[0] = double.NaN;
				m_variable.NA = true;
			}
		}

		protected override void _Write(SDBDataOutputBuffer buffer)
		{
			int index = Field;
			try
			{
				string value = (m_variable.NA)?"":Format(0, (double)m_variable.currentValue[0]);
				buffer.Add(m_recordType, index, value);
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}
	}

	/// <summary>
	/// Decimal field per occurrence, read and written at Field + index * m_occurStep with the same
	/// NaN rule.
	/// </summary>
	public class SDBFunctionInputCsvNumericDim : SDBFunctionInputCsv
	{
		public SDBFunctionInputCsvNumericDim(SDBVariable variable, string line): base(variable, line)
		{
			m_code = EFunctionCode.NUMERICDIM;
		}

		protected override void _Run(int index, string line)
		{
			string data;
			int offset = Field + index * m_occurStep;
			SDBOccurence occur = (SDBOccurence)m_variable.occurences[index];
			try
			{
				data = m_variable.study.FieldValue(line, offset);
				if (data != null)
				{
					double value = GetNumeric(data);
					occur.currentValue[0] = value;
					occur.NA = double.IsNaN(value);
				}
				else
				{
					occur.currentValue[0] = double.NaN;
					occur.NA = true;
				}
			}
			catch (Exception)
			{
				occur.currentValue[0] = double.NaN;
				occur.NA = true;
			}
		}

		protected override void _Write(SDBDataOutputBuffer buffer, int index)
		{
			int field = Field + index * m_occurStep;
			SDBOccurence occur = (SDBOccurence)m_variable.occurences[index];
			try
			{
				string value = (occur.NA)?"":Format(0, (double)occur.currentValue[0]);
				buffer.Add(m_recordType, field, value);
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}
	}

	/// <summary>
	/// Integer field with int.MinValue meaning missing. NA follows that marker, and _Write leaves
	/// the field empty when NA.
	/// </summary>
	public class SDBFunctionInputCsvSimple : SDBFunctionInputCsv
	{
		public SDBFunctionInputCsvSimple(SDBVariable variable, string line): base(variable, line)
		{
			m_code = EFunctionCode.SIMPLE;
		}

		protected override void _Run(string line)
		{
			try
			{
				string data = FieldValue(line);
				if (data != null)
				{
					int value = GetInt(data);
					m_variable.currentValue[0] = value;
					m_variable.NA = (value == int.MinValue);
				}
				else
				{
					m_variable.currentValue[0] = int.MinValue;
					m_variable.NA = true;
				}
			}
			catch (Exception)
			{
				m_variable.currentValue[0] = int.MinValue;
				m_variable.NA = true;
			}
		}

		protected override void _Write(SDBDataOutputBuffer buffer)
		{
			int index = Field;
			try
			{
				string value = (m_variable.NA)?"":Format(0, (int)m_variable.currentValue[0]);
				buffer.Add(m_recordType, index, value);
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}
	}

}
