/*
 * Holds the settings of one iterative weighting request on a study and runs it. Check resolves the
 * ID, base, weight, initial-weight and quantity variables and each reference's variables, then
 * seeds each reference's target, result and ratio arrays. BuildTemporaryFile streams each
 * qualifying record into a binary scratch file. The parameterless Execute then repeatedly compares
 * the weighted distribution with the targets and rewrites each record's weight in place, stops
 * when every cell is within the threshold or after maxLoops passes, and writes a weights file and
 * a log. Settings round-trip through ToXML and Load, and StartTransaction, Commit and Rollback
 * keep an undo copy of the title and reference list.
 */
using System;
using System.IO;
using System.Text;

using System.Xml;
using System.Collections;

using Sytaria.Study;
using Sytaria.Utils;
using Sytaria.Misc;

namespace Sytaria.Rectification
{
	public class SDBRectificationRequest: SDBCollection, IRunningThread
	{
		private DateTime	m_date			= DateTime.Now;
		private string		m_title			= "";

		private SDBStudy	m_study;

		private string		m_ID;
		private int			m_level;
		private string		m_sBase;
		private string		m_weight;
		private string		m_initialWeight;
		private string		m_quantityToAdjust;
		/// <summary>
		/// Defaults are at most 300 reweighting passes and a stop once every cell is within 0.1 of
		/// its target. With target 1 both the cells and the threshold are percentages.
		/// </summary>
		private int			m_maxLoops		= 300;
		private double		m_threshold		= 0.1;
		/// <summary>
		/// Applied after clamping to WMin and WMax: any weight still below WLessThan becomes 0.
		/// </summary>
		private double		m_WLessThan;
		/// <summary>
		/// Value 1 prints zero weights as 0.00000 in the weights file. Value 0 leaves the
		/// 14-character field blank, and the log labels the NA count to match.
		/// </summary>
		private int			m_WNullIs;
		private double		m_WMin;
		private double		m_WMax			= 99999999;
		/// <summary>
		/// Value 1 turns each reference's achieved sums into percentages of the weighted total and
		/// rescales the final weights to target_cumul. Any other value compares raw weighted sums
		/// and leaves the final weights unscaled.
		/// </summary>
		private int			m_target		= 1;
		/// <summary>
		/// When true the final weights sum to the number of records kept; when false they sum to
		/// extrapolateTo.
		/// </summary>
		private bool		m_doNotExtrapolate = true;
		private double		m_extrapolateTo	= 98.8;

		/// <summary>
		/// SDBRectificationReference items, one per margin to match; their order fixes the order of
		/// the per-record index columns in the scratch file.
		/// </summary>
		private ArrayList	m_references	= new ArrayList();
		// undo
		private string		m_copyTitle;
		/// <summary>
		/// Holds the same reference objects as m_references at StartTransaction, so Rollback can
		/// restore list membership.
		/// </summary>
		private ArrayList	m_copyReferences = new ArrayList();

		/// <summary>
		/// Resolved by Check from the names above. Base, initial weight and quantity may stay null,
		/// meaning no base filter, a starting weight of 1 and no quantity factor.
		/// </summary>
		private SDBVariable	m_vID;
		private SDBVariable	m_vBase;
		private SDBVariable	m_vWeight;
		private SDBVariable	m_vInitialWeight;
		private SDBVariable	m_vQuantityToAdjust;

		/// <summary>
		/// Length of the longest ID written to the scratch file; reported in the log.
		/// </summary>
		private int			m_IDLength;

		private ArrayList	m_dataFile = new ArrayList();
		// rectification
		private int			m_processed;						
		private int			m_iteration;
		private bool		m_started = false;
		private bool		m_running = false;
		private bool		m_canceled = false;

		public SDBStudy study
		{
			get { return m_study; }
		}

		public DateTime date
		{
			get { return m_date; }
			set { m_date = value; }
		}

		public string title
		{
			get { return m_title; }
			set { m_title = value; }
		}

		public string ID
		{
			get { return m_ID; }
			set { m_ID = value; }
		}

		public int level
		{
			get { return m_level; }
			set { m_level = value; }
		}

		public string sBase
		{
			get { return m_sBase; }
			set { m_sBase = value; }
		}

		public string weight
		{
			get { return m_weight; }
			set { m_weight = value; }
		}

		public string initialWeight
		{
			get { return m_initialWeight; }
			set { m_initialWeight = value; }
		}

		public string quantityToAdjust
		{
			get { return m_quantityToAdjust; }
			set { m_quantityToAdjust = value; }
		}

		public int maxLoops
		{
			get { return m_maxLoops; }
			set { m_maxLoops = value; }
		}

		public double threshold
		{
			get { return m_threshold; }
			set { m_threshold = value; }
		}

		public double WLessThan
		{
			get { return m_WLessThan; }
			set { m_WLessThan = value; }
		}

		public int WNullIs
		{
			get { return m_WNullIs; }
			set { m_WNullIs = value; }
		}

		public double WMin
		{
			get { return m_WMin; }
			set { m_WMin = value; }
		}

		public double WMax
		{
			get { return m_WMax; }
			set { m_WMax = value; }
		}

		public bool	doNotExtrapolate
		{
			get { return m_doNotExtrapolate; }
			set { m_doNotExtrapolate = value; }
		}

		public double extrapolateTo
		{
			get { return m_extrapolateTo; }
			set { m_extrapolateTo = value; }
		}

		public int target
		{
			get { return m_target; }
			set { m_target = value; }
		}

		public ArrayList references
		{
			get { return m_references; }
		}

		//*************
		// constructor
		//*************

		public SDBRectificationRequest(SDBStudy study)
		{
			m_study = study;
			m_date = DateTime.Now;
		}

		//*******
		// values
		//*******

		protected override int GetCount()
		{
			// Exposes three columns to the collection base: 0 is the short date, 1 the title, and
			// 2 has no value, so GetValue returns null for it and for any other index.
			return 3;
		}

		protected override object GetValue(int index)
		{
			switch (index)
			{
				case 0:
					return m_date.ToShortDateString();
				case 1:
					return m_title;
				default:
					return null;
			}
		}

		protected override void SetValue(int index, object value)
		{
			switch (index)
			{
				// Only the title is editable; writes to any other column are ignored.
				case 1: m_title = (string)value; return;
				default: return;
			}
		}
		//************
		// transaction
		//************

		public override void StartTransaction()
		{
			// The guard makes a second start keep the first snapshot. Each reference snapshots its
			// own state through its own transaction, while the copy list restores membership, so
			// references added afterwards are dropped on rollback and removed ones come back.
			if (!inTransaction)
			{
				m_copyTitle = m_title;
				m_copyReferences.Clear();
				foreach (SDBRectificationReference reference in m_references)
				{
					reference.StartTransaction();
					m_copyReferences.Add(reference);
				}
				inTransaction = true;
			}
		}

		public override void Commit()
		{
			if (inTransaction)
			{
				// Only references still in the list are committed; one removed during the
				// transaction gets no Commit call.
				m_copyReferences.Clear();

				foreach (SDBRectificationReference reference in m_references)
					reference.Commit();
				inTransaction = false;
			}
		}

		public override void Rollback()
		{
			if (inTransaction)
			{
				m_title = m_copyTitle;
				m_references.Clear();
				foreach (SDBRectificationReference reference in m_copyReferences)
				{
					reference.Rollback();
					m_references.Add(reference);
				}
				inTransaction = false;
			}
		}

		public void Reset()
		{
			// Rolling back and then opening a new transaction returns to the last committed state
			// with a fresh undo point; with no open transaction the rollback does nothing.
			Rollback();
			StartTransaction();
		}
		
		//*************
		// duplication
		//*************

		public SDBRectificationRequest Clone()
		{
			// The clone gets a new date and references copied through their own Clone instead of
			// shared ones. Level is not copied because Check recomputes it from the ID variable.
			SDBRectificationRequest result  = new SDBRectificationRequest(m_study);
			result.title = m_title;
			result.ID = m_ID;
			result.sBase = m_sBase;
			result.weight = m_weight;
			result.initialWeight = m_initialWeight;
			result.quantityToAdjust = m_quantityToAdjust;
			result.maxLoops = m_maxLoops;
			result.threshold = m_threshold;
			result.WLessThan = m_WLessThan;
			result.WNullIs = m_WNullIs;
			result.WMin = m_WMin;
			result.WMax = m_WMax;
			result.target = m_target;
			result.doNotExtrapolate = m_doNotExtrapolate;
			result.extrapolateTo = m_extrapolateTo;

			foreach (SDBRectificationReference reference in m_references)
				result.references.Add(reference.Clone());
			return result;
		}

		//*******
		// xml i/o
		//*******
		public void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("rectificationRequest");
			xmlWriter.WriteAttributeString("date", m_date.ToShortDateString());
			xmlWriter.WriteAttributeString("title", m_title);
			xmlWriter.WriteAttributeString("ID", m_ID);
			xmlWriter.WriteAttributeString("base", m_sBase);
			xmlWriter.WriteAttributeString("weight", m_weight);
			xmlWriter.WriteAttributeString("initialWeight", m_initialWeight);
			xmlWriter.WriteAttributeString("quantityToAdjust", m_quantityToAdjust);
			xmlWriter.WriteAttributeString("maxLoops", m_maxLoops.ToString());
			// Doubles are written with five decimals and any comma turned into a dot, so 0.1 is
			// stored as 0.10000 whatever the culture's decimal separator.
			xmlWriter.WriteAttributeString("threshold", m_threshold.ToString("0.00000").Replace(',', '.'));
			xmlWriter.WriteAttributeString("WLessThan", m_WLessThan.ToString("0.00000").Replace(',', '.'));
			xmlWriter.WriteAttributeString("WNullIs", m_WNullIs.ToString());
			xmlWriter.WriteAttributeString("WMin", m_WMin.ToString("0.00000").Replace(',', '.'));
			xmlWriter.WriteAttributeString("WMax", m_WMax.ToString("0.00000").Replace(',', '.'));
			xmlWriter.WriteAttributeString("target", m_target.ToString());
			// Stored as 1 or 0; read back by GetBool in Load.
			xmlWriter.WriteAttributeString("doNotExtrapolate", (m_doNotExtrapolate) ? "1" : "0");
			xmlWriter.WriteAttributeString("extrapolateTo", m_extrapolateTo.ToString("0.00000").Replace(',', '.'));

			xmlWriter.WriteStartElement("references");
			
			foreach (SDBRectificationReference reference in m_references)
				reference.ToXML(xmlWriter);
			
			xmlWriter.WriteEndElement();
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads back the attributes ToXML writes. References are appended to the existing list
		/// rather than replacing it.
		/// </summary>
		public void Load (XmlNode xmlRectificationRequest)
		{
			m_date = SDBXmlReader.GetShortDate(xmlRectificationRequest, "date");
			m_title = SDBXmlReader.GetString(xmlRectificationRequest, "title");
			m_ID = SDBXmlReader.GetString(xmlRectificationRequest, "ID");
			m_sBase = SDBXmlReader.GetString(xmlRectificationRequest, "base");
			m_weight = SDBXmlReader.GetString(xmlRectificationRequest, "weight");
			m_initialWeight = SDBXmlReader.GetString(xmlRectificationRequest, "initialWeight");
			m_quantityToAdjust = SDBXmlReader.GetString(xmlRectificationRequest, "quantityToAdjust");
			m_maxLoops = SDBXmlReader.GetInt(xmlRectificationRequest, "maxLoops");
			m_threshold = SDBXmlReader.GetDouble(xmlRectificationRequest, "threshold");
			m_WLessThan = SDBXmlReader.GetDouble(xmlRectificationRequest, "WLessThan");
			m_WNullIs = SDBXmlReader.GetInt(xmlRectificationRequest, "WNullIs");
			m_WMin = SDBXmlReader.GetDouble(xmlRectificationRequest, "WMin");
			m_WMax = SDBXmlReader.GetDouble(xmlRectificationRequest, "WMax");
			m_target = SDBXmlReader.GetInt(xmlRectificationRequest, "target");
			m_doNotExtrapolate = SDBXmlReader.GetBool(xmlRectificationRequest, "doNotExtrapolate");
			m_extrapolateTo = SDBXmlReader.GetDouble(xmlRectificationRequest, "extrapolateTo");

			foreach (XmlNode node in xmlRectificationRequest.ChildNodes)
				if (node.Name == "references")
					LoadReferences(node);
		}
		
		private void LoadReferences (XmlNode xmlReferences)
		{
			// Each child of the references element becomes one reference, in document order.
			foreach (XmlNode node in xmlReferences.ChildNodes)
			{
				SDBRectificationReference reference = new SDBRectificationReference();
				reference.Load(node);
				m_references.Add(reference);
			}
		}

		//*********************
		// rectification stuffs
		//*********************

		public void Execute (ArrayList dataFile)
		{
			// Clears cancellation, the run flags and the record counter so the request can be run
			// again, then shows the dialog modally, returning only when it closes.
			m_dataFile = dataFile;
			m_canceled = false;
			m_started = false;
			m_running = false;
			m_processed = 0;

			FRequestExecutionDlg dlg=new FRequestExecutionDlg(this,"");
			dlg.ShowDialog();
		}

		public  SDBRectificationReference AddReference (int index, SDBRectificationReference reference)
		{
			// Inserts at the given position, so index must lie between 0 and the count; the
			// position decides which index column the reference gets per record.
			m_references.Insert(index, reference);
			return reference;
		}

		public  void RemoveReference (int index)
		{
			m_references.RemoveAt(index);
		}

		public int Iteration()
		{
			return m_iteration;
		}

		public int Processed()
		{
			return m_processed;
		}

		public bool IsCanceled()
		{
			return m_canceled;
		}

		public bool Started()
		{
			return m_started;
		}

		public bool Running()
		{
			return m_running;
		}
		
		/// <summary>
		/// Sets the flag tested by the record loop in BuildTemporaryFile and by the iteration loop
		/// in Execute; each stops at its next check.
		/// </summary>
		public void Canceled()
		{
			m_canceled = true;
		}
		
		/// <summary>
		/// Validates the request against the study and prepares every reference for a run; each
		/// failure shows one message and returns false before later steps run.
		/// </summary>
		private bool Check(bool checkStudy)
		{
			if (checkStudy)
			{
				m_study.CheckVariables(true);

				if (m_study.errors.Count > 0)
				{
					SDBMessages.DisplayError(m_study.title, "Study.Errors.HasErrors", null);
					return false;
				}
			}

			// The request level comes from the ID variable when the study has levels, otherwise it
			// is 1; base, weight, initial weight and quantity must sit on that same level.
			m_vID = m_study.GetVariable(m_ID);
			if (m_vID != null)
			{
				if (m_study.hasLevels)
					m_level = m_vID.level;
				else
					m_level = 1;
			}
			else
			{
				SDBMessages.DisplayError(m_title, "Rectification.Errors.InvalidID", null);
				return false;
			}

			// Base, initial weight and quantity are optional: an unknown name leaves the variable
			// null and only a level mismatch fails. The weight variable must exist.
			m_vBase = m_study.GetVariable(m_sBase);
			if (m_vBase != null)
				if (m_study.hasLevels)
					if (m_vBase.level != m_level)
					{
						SDBMessages.DisplayError(m_title, "Rectification.Errors.InvalidBaseLevel", null);
						return false;
					}

			m_vWeight = m_study.GetVariable(m_weight);
			if (m_vWeight != null)
			{
				if (m_study.hasLevels)
					if (m_vWeight.level != m_level)
					{
						SDBMessages.DisplayError(m_title, "Rectification.Errors.InvalidWeightLevel", null);
						return false;
					}
			}
			else
			{
				SDBMessages.DisplayError(m_title, "Rectification.Errors.InvalidWeight", null);
				return false;
			}

			m_vInitialWeight = m_study.GetVariable(m_initialWeight);
			if (m_vInitialWeight != null)
				if (m_study.hasLevels)
					if (m_vInitialWeight.level != m_level)
					{
						SDBMessages.DisplayError(m_title, "Rectification.Errors.InvalidInitialWeightLevel", null); 
						return false;
					}

			m_vQuantityToAdjust = m_study.GetVariable(m_quantityToAdjust);
			if (m_vQuantityToAdjust != null)
				if (m_study.hasLevels)
					if (m_vQuantityToAdjust.level != m_level)
					{
						SDBMessages.DisplayError(m_title, "Rectification.Errors.InvalidQuantityToAdjustLevel", null);
						return false;
					}

			foreach (SDBRectificationReference reference in m_references)
			{
				SDBVariable v1 = m_study.GetVariable(reference.V1);
				SDBVariable v2 = m_study.GetVariable(reference.V2);
            
				// With levels, V1 must exist at a level not lower than the request's, and V2, when
				// named, must do the same.
				if (m_study.hasLevels)
					if ( (v1 == null ) 
						|| (v1 != null && v1.level < m_level)
						|| (reference.V2 != null && reference.V2.Length > 0 && (v2 == null || (v2 != null && v2.level < m_level) ) ) )
					{
						SDBMessages.DisplayError(m_title, "Rectification.Errors.InvalidReference", null);
						return false;
					}

				// Without levels only V1 must exist; an unknown V2 name then behaves as if there
				// were no second variable.
				if (v1 == null)
				{
					SDBMessages.DisplayError(m_title, "Rectification.Errors.InvalidReference", null);
					return false;
				}

				// An extra NA label keyed by int.MinValue is appended to both label lists, so
				// every table gets a last row and column for missing values.
				SDBLabel vNA = new SDBLabel(int.MinValue.ToString(), "NA");

				SDBLabels ls1 = v1.vLabels;
				System.Collections.ArrayList labels1;
				ls1.BuildSimpleLabelsList();
				labels1 = ls1.simpleLabels;
				labels1.Add(vNA);
				System.Collections.ArrayList labels2;
                                
				if (v2 != null && v2.vLabels != null)
				{
					SDBLabels ls2 = v2.vLabels;
					ls2.BuildSimpleLabelsList();
					labels2 = ls2.simpleLabels;    
				}
				else
					labels2 = new ArrayList();

                labels2.Add(vNA);
				// Targets form a flat row-major matrix with cell (l1, l2) at l1 * labels2.Count +
				// l2. With three V1 labels and no V2, labels1 has four entries, labels2 only NA,
				// and values has four cells, the last being NA.
				double [] values = new double[labels1.Count * labels2.Count];
				
				for (int l1 = 0; l1 < labels1.Count; l1++)
					for (int l2 = 0; l2 < labels2.Count; l2++)
						values[l1 * labels2.Count + l2] = reference.GetValue(l1, l2);

				// VO holds the targets the iterations compare against and may rescale, and VOI
				// keeps an unchanged copy for the log. VR and R start as copies until Execute
				// overwrites them.
				reference.VO = values;
				reference.VOI = (double [])values.Clone();
				reference.VR = (double [])values.Clone();
				reference.R = (double [])values.Clone();

				// Both index setters receive the same label lists, NA entry included, that sized
				// the matrix.
				reference.SetV1Indexes(v1, labels1, true);

				reference.SetV2Indexes(v2, labels2, true);
			}
			return true;
		}

		private void WriteText (BinaryWriter writer, string text)
		{
			writer.Write(text);
		}
        
		/// <summary>
		/// An NA text value is stored as an empty string so the record keeps its layout;
		/// BinaryWriter length-prefixes strings for ReadString.
		/// </summary>
		private void	WriteText (BinaryWriter writer, SDBVariable v)
		{
			if (v.NA)
			{
				writer.Write("");
				return;
			}
            
			writer.Write((string)v.currentValue[0]);
		}
        
		private void	WriteNumeric (BinaryWriter writer, double value)
		{
			writer.Write(value);
		}

		/// <summary>
		/// An NA numeric value is stored as NaN so the record keeps its layout.
		/// </summary>
		private void	WriteNumeric (BinaryWriter writer, SDBVariable v)
		{
			if (v.NA)
			{
				writer.Write(double.NaN);
				return;
			}
        
			writer.Write((double)v.currentValue[0]);
		}

		private void WriteInt (BinaryWriter writer, int index)
		{
			writer.Write(index);
		}

		/// <summary>
		/// Builds the scratch file each later pass reads. Each kept record is a length-prefixed ID,
		/// the initial weight as a double (1 without an initial-weight variable), the quantity as a
		/// double only when a quantity variable is set, then one Int32 per reference that Execute
		/// uses as the record's cell in that reference's matrix.
		/// </summary>
		private bool BuildTemporaryFile(string fileName)
		{
			m_IDLength = 0;
			FileStream stream = null;
			BinaryWriter writer = null;
			// Scripts are reset and begin scripts run before any record is read; the used links
			// stay open for the whole read and are closed in the finally block.
			m_study.ResetScripts();
			m_study.RunBeginScripts();
			m_study.OpenUsedLinks();
			try
			{
				stream = new FileStream(fileName, FileMode.Create);
				writer = new BinaryWriter(stream);

				foreach (String fn in study.dataFiles)
				{
					SDBDataReader dr = null;
					try
					{
						dr = SDBDataReader.GetStream(study, fn, true);
						if (dr != null)
						{
							while (dr.Read() && !m_canceled)
							{
								m_processed++;

								// A record is kept only at the request's level, with a non-NA base
								// when a base is set, a non-NA ID, and a non-NA initial weight
								// when one is set.
								if (m_study.NQ == this.m_level) //m_study.NQ => if numéro = level, ça le fait
								{
									if ((m_vBase == null) || (m_vBase != null && !m_vBase.NA))
									{
										if (!m_vID.NA)
										{
											if (m_vInitialWeight == null || (m_vInitialWeight != null && !m_vInitialWeight.NA))
											{
												string id = (string)m_vID.currentValue[0];

												WriteText(writer, id);
												m_IDLength = Math.Max(id.Length, m_IDLength);

												if (m_vInitialWeight != null)
													WriteNumeric(writer, m_vInitialWeight);
												else
													WriteNumeric(writer, 1);

												if (m_vQuantityToAdjust != null)
													WriteNumeric(writer, m_vQuantityToAdjust);

												foreach (SDBRectificationReference reference in m_references)
													WriteInt(writer, reference.GetIndex());
											}
										}
									}
								}
							}
						}
					}
					catch (Exception)
					{
						// A failure on any data file reports that file and stops the whole build
						// with false; the outer finally still closes the writer and links.
						SDBMessages.DisplayError(m_title, "RectificationRequest.Failed.BuildTemporaryFile", new string[]{fn});
						return false;
					}
					finally { if (dr != null) dr.Close(); }
				}
			}
			catch (Exception)
			{
				SDBMessages.DisplayError(m_title, "RectificationRequest.Failed.CreateTemporaryFile", new string[]{fileName});
				return false;
			}
			finally 
			{
				if (writer != null) writer.Close(); 
				if (stream != null) stream.Close(); 
				m_study.CloseUsedLinks();
			}
			return true;
		}

		private string GetBaseFileName()
		{
			// Names are W, the study number, a dash and the encoded title, so two requests with
			// the same title in one study write to the same files.
			return string.Format ("W{0}-{1}", m_study.number, SDBStreamReader.EncodeToFileName(m_title));
		}

		private string GetWeightsFileName()
		{
			return Path.Combine(m_study.repository, GetBaseFileName()+".txt");
		}

		private string GetLogFileName()
		{
			return Path.Combine(m_study.repository, GetBaseFileName()+".log");
		}

		private string ToDouble (double value)
		{
			// Right-aligns a five-decimal value in 14 characters with a dot separator: 3.5 becomes
			// seven spaces and 3.50000.
			return value.ToString("0.00000").Replace(',','.').PadLeft(14, ' ');
		}

		private string TruncateLabel (string label, int to)
		{
			// Fixes a label to exactly the given width by cutting or right-padding it, so the log
			// columns line up.
			int length = label.Length;
			if (length > to)
				return label.Substring (0, to);
			return label.PadRight(to, ' ');
		}
        
		private string TruncateLabel (string label)
		{
			return TruncateLabel (label, 30);
		}

		public void Execute()
		{
			// Running is reset to false on every exit: failed checks, a failed or canceled build,
			// and exceptions caught below.
			m_running = true;
			m_started = true;
			if (!Check(true))
			{
				m_running = false;
				return;
			}
			// Path.GetTempFileName creates an empty file and returns an absolute path, so
			// Path.Combine returns that path unchanged and the scratch file lives in the system
			// temporary folder.
			string fileName = Path.Combine(m_study.repository, Path.GetTempFileName());
			if (!BuildTemporaryFile(fileName) || m_canceled)
			{
				m_running = false;
				return;
			}
			FileStream stream = null;
			BinaryReader reader = null;
			BinaryWriter writer = null;
			TextWriter weightsWriter = null;
			
			TextWriter logWriter = null;
			
			try
			{
				// Reader and writer share one stream, so every write also moves the reader's
				// position; the reweighting read seeks around each write for that reason.
				stream = new FileStream(fileName, FileMode.Open);
				reader = new BinaryReader(stream);
				writer = new BinaryWriter(stream);
				weightsWriter = new StreamWriter(GetWeightsFileName(), false, Encoding.Default);
				logWriter = new StreamWriter(GetLogFileName(), false, Encoding.Default);
				
				double target_cumul = 0;
				double total=0;
				double weightSum = 0;
				int NAs = 0;
				m_iteration = 0;
				// Each pass accumulates the weighted distribution, tests convergence, derives one
				// ratio per cell and rewrites every weight. The loop ends on convergence,
				// cancellation or after maxLoops passes.
				while (m_iteration < m_maxLoops && !m_canceled)
				{
					m_processed = 0;

					foreach (SDBRectificationReference reference in m_references)
						for (int r = 0; r < reference.VR.Length; r++)
							reference.VR[r] = 0;
					// Without extrapolation target_cumul is counted up to the number of records
					// below; otherwise it is extrapolateTo.
					target_cumul = m_doNotExtrapolate ? 0 : m_extrapolateTo;
					total = 0;
					weightSum = 0;
					reader.BaseStream.Seek (0, SeekOrigin.Begin);
					// First read: each record adds its current weight, multiplied by its quantity
					// when a quantity variable is set, to total and to its cell in each
					// reference's VR.
					while (reader.PeekChar() != -1)
					{
						m_processed++;
						reader.ReadString();
						double initialWeight = reader.ReadDouble();
						weightSum += initialWeight;
						if (m_vQuantityToAdjust == null)
						{
							total += initialWeight;
							foreach (SDBRectificationReference reference in m_references)
							{
								int index = reader.ReadInt32();
								reference.VR[index] += initialWeight;
							}
						}
						else
						{
							double quantityToAdjust = reader.ReadDouble();

							total += initialWeight * quantityToAdjust;
							foreach (SDBRectificationReference reference in m_references)
							{
								int index = reader.ReadInt32();
								reference.VR[index] += initialWeight * quantityToAdjust;
							}
						}
						if (m_doNotExtrapolate)
							target_cumul++;
					}

					bool ok = false;

					foreach (SDBRectificationReference reference in m_references)
					{
						// With target 1 each VR becomes percentages of total: cells of 30 and 170
						// out of 200 become 15 and 85.
						if (m_target == 1)
							for (int t2 = 0; t2 < reference.VR.Length; t2++)
								reference.VR[t2] = reference.VR[t2] * 100 / total;

						// On the first pass, unless the reference has a custom NA target, the NA
						// cell's target becomes the observed NA share, so that cell starts
						// matched. With percentages the other targets shrink to fill the rest: an
						// NA share of 10 gives naRatio 0.9, turning a target of 40 into 36.
						if ((m_iteration == 0) && !reference.customNA)
						{
							reference.VO[reference.VO.Length - 1] = reference.VR[reference.VR.Length - 1];

							if (m_target == 1)
							{
								double naRatio = (100 - reference.VO[reference.VO.Length - 1]) / 100;

								for (int t2 = 0; t2 < reference.VR.Length - 1; t2++)
									reference.VO[t2] *= naRatio;
							}
						}

						// ok becomes true when any cell of any reference differs from its target
						// by at least threshold; if none do, the loop ends before any weight
						// changes.
						for (int r = 0; r < reference.VR.Length; r++)
							if ( Math.Abs(reference.VO[r] - reference.VR[r]) >= m_threshold )
								ok = true;

						// VI keeps the first achieved distribution, before any reweighting, for
						// the log.
						if (m_iteration == 0)
							reference.VI = (double [])reference.VR.Clone();
					}

					if (!ok)
						break;

					// Each cell's ratio is target over achieved; a cell holding no weight gets
					// ratio 0.
					foreach (SDBRectificationReference reference in m_references)
						for (int r = 0; r < reference.VR.Length; r++)
							if (reference.VR[r] != 0)
								reference.R[r] = reference.VO[r] / reference.VR[r];
							else
								reference.R[r] = 0;
				
					NAs = 0;
					weightSum = 0;
					reader.BaseStream.Seek (0, SeekOrigin.Begin);

					m_processed = 0;
					// Second read: positionW records where the weight sits so it can be
					// overwritten after the reference indexes have been read.
					while (reader.PeekChar() != -1)
					{
						
						string id = reader.ReadString();
						long positionW = reader.BaseStream.Position;
						double weight = reader.ReadDouble();

						if (m_vQuantityToAdjust != null)
							reader.ReadDouble();

						m_processed++;
					
						double wResult = 0;

						bool isNA = false;

						// wResult adds the record's ratio from every reference, but any ratio of 0
						// forces it to 0 for good. Ratios 1.2 and 0.8 sum to 2.0 and average to
						// 1.0, leaving the weight unchanged; one zero ratio makes the record an
						// NA.
						foreach (SDBRectificationReference reference in m_references)
						{
							int index = reader.ReadInt32();
							if (reference.R[index] != 0 && !isNA)
								wResult += reference.R[index];
							else
								if (!isNA)
								{
									wResult = 0;
									isNA = true;
								}
						}
						if (wResult == 0)
							NAs++;
						else
							wResult /= this.m_references.Count;

						// Writing moves the shared stream, so positionR, the end of this record,
						// is saved and restored for the next ReadString.
						long positionR = reader.BaseStream.Position;

						writer.BaseStream.Seek(positionW, SeekOrigin.Begin);
						weight = weight * wResult;
						// Clamping comes first, then the cutoff. With WMin 0.2, WMax 5 and
						// WLessThan 0.3, a product of 0.1 becomes 0.2 and then 0. A zero weight
						// from an NA record is also raised to WMin when WMin is above 0.
						if (weight < m_WMin)
							weight = m_WMin;
						if (weight > m_WMax)
							weight = m_WMax;
						if (weight < m_WLessThan)
							weight = 0;
						writer.Write(weight);

						// weightSum ends as the sum of the rewritten weights, which the final
						// ratio uses.
						weightSum += weight;
						reader.BaseStream.Seek(positionR, SeekOrigin.Begin);
					}

				
					m_iteration++;
				}

				// The final ratio uses the plain sum of the current weights, so
				// the printed weights add up to the scaling target; with absolute targets the
				// weights are left as they are.
				double ratio;
				if (m_target == 1)
					ratio = target_cumul / weightSum;
				else
					ratio = 1;

				int n = 0;
				double wMax = this.m_WMax;
				double wMin = this.m_WMin;
				double weightsz = 0;
				double ssq = 0;
				long llen = 0;
				double efficiency = 1;

				// Final read: scales each weight by ratio, writes one id;weight line per record
				// and gathers the sums for efficiency and the extreme weights.
				reader.BaseStream.Seek (0, SeekOrigin.Begin);
				while (reader.PeekChar() != -1)
				{
					string id = reader.ReadString();
				
					double weight = reader.ReadDouble() * ratio;
				
					weightsz += weight;
					ssq += (weight * weight);
					if (m_vQuantityToAdjust != null)
						reader.ReadDouble();

					// wMax starts at the configured maximum and ends as the smallest positive
					// scaled weight below it. wMin starts at the configured minimum and ends as
					// the largest weight above it. The log prints them as the minimum and maximum
					// encountered.
					if (weight > 0 && weight < wMax)
						wMax = weight;
					if (weight > wMin)
						wMin = weight;
				
					string sWeight = "";

					if (weight == 0)
					{
						if (m_WNullIs == 1)
							sWeight = "0.00000".PadLeft(14, ' ');
						else
							sWeight = "".PadLeft(14, ' ');
					}
					else
					{
						sWeight = weight.ToString("0.00000").Replace(',','.').PadLeft(14, ' ');
						// llen counts only nonzero weights.
						llen = llen + 1;
					}
					weightsWriter.WriteLine("{0};{1}", id, sWeight);

					// The reference indexes are read only to move to the next record.
					foreach (SDBRectificationReference reference in m_references)
					{
						int index = reader.ReadInt32();
					}

					n++;
				}
				// Efficiency is 100 times the squared weight sum over the nonzero count times the
				// sum of squares: weights 1, 1 and 2 give 100 * 16 / (3 * 6), about 88.89. With no
				// nonzero weight it stays 1.
				if (llen>0 && ssq>0.000000000001)
					efficiency = (100 * (weightsz * weightsz)) / ((llen * ssq) );
					
				logWriter.WriteLine();
				logWriter.WriteLine(" {0}\t{1}", SDBMessages.GetMessage("Weighting.Title"), DateTime.Now.ToString());
				logWriter.WriteLine(" {0}: {1} {2} \"{3}\"", SDBMessages.GetMessage("Weighting.Weight"), m_vWeight.name, m_vWeight.typeAsString, m_vWeight.title);
				logWriter.WriteLine(" {0}: {1}", SDBMessages.GetMessage("Weighting.NBQ"), n);
				logWriter.WriteLine(" {0}: {1}", SDBMessages.GetMessage("Weighting.MinEncountredWeight"), wMax.ToString("0.00000").Replace(',','.'));
				logWriter.WriteLine(" {0}: {1}", SDBMessages.GetMessage("Weighting.MaxEncountredWeight"), wMin.ToString("0.00000").Replace(',','.'));
				logWriter.WriteLine(" {0}: {1}", SDBMessages.GetMessage("Weighting.MinWeight"), m_WMin.ToString("0.00000").Replace(',','.'));
				logWriter.WriteLine(" {0}: {1}", SDBMessages.GetMessage("Weighting.MaxWeight"), m_WMax.ToString("0.00000").Replace(',','.'));
				if (!m_doNotExtrapolate)
					logWriter.WriteLine(" {0}: {1}", SDBMessages.GetMessage("Weighting.ExtrapolateTo"), m_extrapolateTo.ToString("0.00000").Replace(',','.'));
				// NAs comes from the last reweighting pass and stays 0 when the loop ends before
				// any reweighting.
				if (m_WNullIs == 0)
					logWriter.WriteLine(" {0}: {1}", SDBMessages.GetMessage("Weighting.NullIsNA"), NAs);
				else
					logWriter.WriteLine(" {0}: {1}", SDBMessages.GetMessage("Weighting.NullIsZero"), NAs);
				logWriter.WriteLine(" {0}: {1}", SDBMessages.GetMessage("Weighting.MaxIterations"), m_maxLoops);
				logWriter.WriteLine(" {0}: {1}", SDBMessages.GetMessage("Weighting.EffectiveIterations"), m_iteration);
				logWriter.WriteLine(" {0}: {1}", SDBMessages.GetMessage("Weighting.IDSize"), m_IDLength.ToString());
				logWriter.WriteLine(" {0}: {1}", SDBMessages.GetMessage("Weighting.WeightSize"), 14);
				logWriter.WriteLine(" {0}: {1}", SDBMessages.GetMessage("Weighting.Efficiency"), efficiency.ToString("0.00").Replace(',','.'));
				
				// Each reference gets a table of original target (VOI), first result (VI) and last
				// accumulated result (VR) per label. VR comes from the last accumulation, which
				// precedes the final rewrite when the loop stops at maxLoops.
				foreach (SDBRectificationReference reference in m_references)
				{
					string refName = reference.GetTitle();

					logWriter.WriteLine(" " + refName);
					logWriter.WriteLine(" ".PadRight(refName.Length, '-'));
					
					if (reference.dimension == 1)
					{
						logWriter.WriteLine(" {0}{1}{2}{3}", 
							TruncateLabel(""), 
							SDBMessages.GetMessage("Rectification.Log.Col1").PadLeft(14, ' '), 
							SDBMessages.GetMessage("Rectification.Log.Col2").PadLeft(14, ' '), 
							SDBMessages.GetMessage("Rectification.Log.Col3").PadLeft(14, ' ')
							);
						for (int l = 0; l < reference.V1Labels.Count; l++)
							logWriter.WriteLine(" {0}{1}{2}{3}", TruncateLabel(reference.GetV1Label(l)), ToDouble(reference.VOI[l]), ToDouble(reference.VI[l]), ToDouble(reference.VR[l]));
					}
					else
					{
						// Two-dimensional references print one block per V1 label and read the
						// flat matrix at l1 * V2 count + l2, with V2 labels cut to 29 characters.
						for (int l1 = 0; l1 < reference.V1Labels.Count; l1++)
						{
							logWriter.WriteLine(" {0}", reference.GetV1Label(l1));
							logWriter.WriteLine(" {0}{1}{2}{3}", 
								TruncateLabel(""), 
								SDBMessages.GetMessage("Rectification.Log.Col1").PadLeft(14, ' '), 
								SDBMessages.GetMessage("Rectification.Log.Col2").PadLeft(14, ' '), 
								SDBMessages.GetMessage("Rectification.Log.Col3").PadLeft(14, ' ')
								);
							int baseIndex = l1 * reference.V2Labels.Count;
							for (int l2 = 0; l2 < reference.V2Labels.Count; l2++)
								logWriter.WriteLine(" {0}{1}{2}{3}", TruncateLabel(reference.GetV2Label(l2), 29), ToDouble(reference.VOI[l2 + baseIndex]), ToDouble(reference.VI[l2 + baseIndex]), ToDouble(reference.VR[l2 + baseIndex]));
						}

					}
				}
			}
			catch (Exception e)
			{
				// Failures here are only logged; no message is shown, and the output files keep
				// whatever was written before the exception.
				Logger.Error(e.ToString());
			}
			finally 
			{
				// Reader and writer wrap the same stream; both are closed, then the stream itself.
				if (reader != null) reader.Close(); 
				if (writer != null) writer.Close(); 
				if (stream != null) stream.Close(); 
				if (weightsWriter != null) weightsWriter.Close();
				if (logWriter != null) logWriter.Close();
			}
			m_running = false;
		}


		//***********
		// file dump
		//***********

		private bool DumpTemporaryFile(string fileName)
		{
			// Attention ne JAMAIS UTILISER CETTE FONCTION
			
			m_IDLength = 0;
			// Writes a text form of the scratch records: the ID, directly followed by the initial
			// weight, the quantity and each reference index, each ending in a semicolon. A failing
			// data file is reported and the dump goes on with the next file. A line break follows
			// every record that passes the level and base tests, so records dropped for an NA ID
			// or initial weight leave an empty line.
			FileStream stream = null;
			TextWriter writer = null;
			m_study.ResetScripts();
			m_study.RunBeginScripts();
			m_study.OpenUsedLinks();
			try
			{
				stream = new FileStream(fileName, FileMode.Create);
				writer = new StreamWriter(stream);

				foreach (String fn in study.dataFiles)
				{
					SDBDataReader dr = null;
					try
					{
						dr = SDBDataReader.GetStream(study, fn, true);
						if (dr != null)
						{
							while (dr.Read() && !m_canceled)
							{
								m_processed++;

								if (m_study.NQ == this.m_level) //m_study.NQ => if numéro = level, ça le fait
								{
									if ((m_vBase == null) || (m_vBase != null && !m_vBase.NA))
									{
										if (!m_vID.NA)
										{
											if (m_vInitialWeight == null || (m_vInitialWeight != null && !m_vInitialWeight.NA))
											{
												string id = (string)m_vID.currentValue[0];

												writer.Write(id);
												m_IDLength = Math.Max(id.Length, m_IDLength);

												if (m_vInitialWeight != null)
												{
													if (m_vInitialWeight.NA)
														writer.Write("{0};", double.NaN);	// None existing value
													else
													writer.Write("{0};", (double)m_vInitialWeight.currentValue[0]);
												}
												else
												
													writer.Write("{0};", 1d);

												if (m_vQuantityToAdjust != null)
												{
													if (m_vQuantityToAdjust.NA)
														writer.Write("{0};", double.NaN);	// None existing value
													else
														writer.Write("{0};",(double) m_vQuantityToAdjust.currentValue[0]);
												}

												foreach (SDBRectificationReference reference in m_references)
													writer.Write("{0};", reference.GetIndex());
													
											}
										}
										writer.WriteLine();
									}
								}
							}
						}
					}
					catch (Exception)
					{
						SDBMessages.DisplayError(m_title, "RectificationRequest.Failed.BuildTemporaryFile", new string[]{fn});
					}
					finally { if (dr != null) dr.Close(); }
				}
			}
			catch (Exception)
			{
				SDBMessages.DisplayError(m_title, "RectificationRequest.Failed.CreateTemporaryFile", new string[]{fileName});
				return false;
			}
			finally 
			{
				if (writer != null) writer.Close(); 
				if (stream != null) stream.Close(); 
				m_study.CloseUsedLinks();
			}
			return true;
		} // Fin La Fonction
	}
}
