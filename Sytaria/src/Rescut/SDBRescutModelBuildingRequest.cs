/*
 * Defines a rescut model-building request. The request names a base variable, a weight variable,
 * and lists of explanatory and response variables, stores them as XML, and supports snapshot and
 * rollback of those settings. Execute runs four steps in order. Check resolves the names into
 * study variables and the record level. BuildTemporaryFile writes one binary record per qualifying
 * data record. Process fits the model by rereading that file, and SaveRequest writes the result as
 * semicolon-separated text. Every later step reads the fields that Check sets, so Check must run
 * first; progress and cancellation go through the inherited flags.
 */
#region Using directives

using System;
using System.Collections;
using System.IO;
using System.Resources;
using System.Collections.Generic;

using Sytaria.Misc;
using Sytaria.Study;
using Sytaria.Utils;

#endregion

namespace Sytaria.Rescut
	{
	public class SDBRescutModelBuildingRequest : SDBRescutModelRequest
		{
		#region Private
		
		/// <summary>
		/// Variable names resolved by Check. A base name that does not resolve means no base
		/// filter, and a weight name that does not resolve means a constant weight of 1.
		/// </summary>
		string m_base = "";
		string m_weight = "";
		/// <summary>
		/// Names of explanatory and response variables. Each name is later expanded into its
		/// occurrences, and this order then fixes the x and y indexes used by Process and
		/// SaveRequest.
		/// </summary>
		ArrayList m_explanatoryVariables = new ArrayList ();
		ArrayList m_responseVariables = new ArrayList ();

		int m_Nit = 300;  // Number of iterations

		/// <summary>
		/// Snapshot taken by StartTransaction and restored by Rollback. The lists are filled by
		/// copying contents, so later edits to the live lists do not reach them.
		/// </summary>
		string		m_copyTitle;
		string		m_copyBase;
		string		m_copyWeight;
		ArrayList	m_copyExplanatoryVariables = new ArrayList ();
		ArrayList	m_copyResponseVariables    = new ArrayList ();

		#endregion

		#region Constructor

		public SDBRescutModelBuildingRequest (SDBStudy study) : base (study) {
			m_study = study;
			}

		#endregion

		#region Properties
		
		public string				baseVariable				{	get {return m_base;}
																set 
																	{
																	m_base = value;
																	} }
		public string				weightVariable				{	get {return m_weight;}
																set 
																	{
																	m_weight = value;
																	} }
		/// <summary>
		/// These return the live lists, not copies. Callers add and remove names directly, and
		/// Clone and StartTransaction copy their contents.
		/// </summary>
		public ArrayList			explanatoryVariables		{	get {return m_explanatoryVariables;} }
		public ArrayList			responseVariables			{	get {return m_responseVariables;} }

		#endregion		
		#region XMLStorage
		
		/// <summary>
		/// Writes one rescutModelRequest element with date, title, base and weight attributes. It
		/// then writes explanatory and response child elements, each holding one variable element
		/// per name in list order.
		/// </summary>
		public override void ToXML (System.Xml.XmlTextWriter xmlWriter) {
			xmlWriter.WriteStartElement ("rescutModelRequest");
			xmlWriter.WriteAttributeString ("date", m_date.ToShortDateString ());
			xmlWriter.WriteAttributeString ("title", m_title);
			xmlWriter.WriteAttributeString ("base", m_base);
			xmlWriter.WriteAttributeString ("weight", m_weight);
			xmlWriter.WriteStartElement ("explanatory");
			foreach (string name in m_explanatoryVariables) {
				xmlWriter.WriteStartElement ("variable");
				xmlWriter.WriteAttributeString ("name", name);
				xmlWriter.WriteEndElement ();
				}
			xmlWriter.WriteEndElement ();
			xmlWriter.WriteStartElement ("response");
			foreach (string name in m_responseVariables) {
				xmlWriter.WriteStartElement ("variable");
				xmlWriter.WriteAttributeString ("name", name);
				xmlWriter.WriteEndElement ();
				}
			xmlWriter.WriteEndElement ();
			xmlWriter.WriteEndElement ();
			}

		/// <summary>
		/// Reads back the layout written by ToXML. Child elements other than explanatory and
		/// response are ignored, and names are appended to the current lists, so any names already
		/// present are kept.
		/// </summary>
		public override void Load (System.Xml.XmlNode	xmlRescutModelRequest) {
			m_date = SDBXmlReader.GetShortDate (xmlRescutModelRequest, "date");
			m_title = SDBXmlReader.GetString (xmlRescutModelRequest, "title");
			m_base = SDBXmlReader.GetString (xmlRescutModelRequest, "base");
			m_weight = SDBXmlReader.GetString (xmlRescutModelRequest, "weight");
			foreach (System.Xml.XmlNode child in xmlRescutModelRequest) {
				switch (child.Name) {
					case "explanatory":
						LoadExplanatoryVariables (child);
						break;
					case "response":
						LoadResponseVariables (child);
						break;
					}
				}
			}

		/// <summary>
		/// Every child node of the section is taken as a variable entry, and its name attribute is
		/// appended in document order.
		/// </summary>
		private	void	LoadExplanatoryVariables (System.Xml.XmlNode xmlPart) {
			foreach (System.Xml.XmlNode child in xmlPart.ChildNodes) {
				m_explanatoryVariables.Add (SDBXmlReader.GetString (child, "name"));
				}
			}

		private void LoadResponseVariables (System.Xml.XmlNode xmlPart) {
			foreach (System.Xml.XmlNode child in xmlPart.ChildNodes) {
				m_responseVariables.Add (SDBXmlReader.GetString (child, "name"));
				}
			}
		#endregion
		#region Clonage

		/// <summary>
		/// Ends a transaction and keeps the current values. The snapshot lists are cleared because
		/// StartTransaction appends to them with AddRange.
		/// </summary>
		public override void		Commit () {
			if (inTransaction) {
				inTransaction = false;
				m_copyExplanatoryVariables.Clear ();
				m_copyResponseVariables.Clear ();
				}
			}

		/// <summary>
		/// Restores title, base, weight and both name lists from the snapshot, clearing the live
		/// lists first so no edited names remain. Outside a transaction it does nothing.
		/// </summary>
		public override void Rollback () {
			if (inTransaction) {
				inTransaction = false;
				m_title = m_copyTitle;
				m_base = m_copyBase;
				m_weight = m_copyWeight;
				m_explanatoryVariables.Clear ();
				m_explanatoryVariables.AddRange (m_copyExplanatoryVariables);
				m_copyExplanatoryVariables.Clear ();
				m_responseVariables.Clear ();
				m_responseVariables.AddRange (m_copyResponseVariables);
				m_copyResponseVariables.Clear ();
				}
			}

		/// <summary>
		/// A second call while a transaction is open is ignored, so the first snapshot is kept.
		/// </summary>
		public override void StartTransaction () {
			if (!inTransaction) {
				inTransaction = true;
				m_copyTitle = m_title;
				m_copyBase = m_base;
				m_copyWeight = m_weight;
				m_copyExplanatoryVariables.AddRange (m_explanatoryVariables);
				m_copyResponseVariables.AddRange (m_responseVariables);
				}
			}

		/// <summary>
		/// Builds a separate request on the same study with copied settings. The name lists are new
		/// lists holding the same strings, the date is the new object's creation time, and run and
		/// transaction state start fresh.
		/// </summary>
		public override SDBRescutModelRequest Clone () {
			SDBRescutModelBuildingRequest	request;

			request = new SDBRescutModelBuildingRequest (m_study);
			request.title = m_title;
			request.baseVariable = m_base;
			request.weightVariable = m_weight;
			request.explanatoryVariables.AddRange (m_explanatoryVariables);
			request.responseVariables.AddRange (m_responseVariables);
			return (request);
			}

		#endregion
		#region Execute
		
		SDBVariable			m_vBase;	// if null, the background population is considered
		SDBVariable			m_vWeight;
		/// <summary>
		/// Built by Check with one entry per occurrence of each named variable. Their order is the
		/// order written to and read from the temporary file.
		/// </summary>
		SDBRescutExplanatoryVariable[]	m_vRescutExplanatoryVariables;
		SDBRescutResponseVariable[]	m_vRescutResponseVariables;
		/// <summary>
		/// Highest level among the base, weight, explanatory and response variables, or 1 when the
		/// study has no levels. Only records where m_study.NQ equals it are written.
		/// </summary>
		int					m_level;
		int					m_nbX;	// number of explanatory variables (with their occurences)
		int					m_nbY; // number of response variables (with their occurences)
		double				m_P;	// weight of the current record
		
		/// <summary>
		/// Builds a numeric, non-NA variable whose current value is 1, so every record gets weight
		/// 1 when no weight variable resolves.
		/// </summary>
		SDBVariable	GetDefaultWeight () {
			SDBVariable	v;
			
			v = new SDBVariable (null);
			v.type = EVariableType.NUMERIC;
			v.NA = false;
			v.currentValue = new ArrayList (new double[]{1});
			return (v);
			}

		/// <summary>
		/// Returns the simple label values, sorted by SDBLabelsSorter according to the label type.
		/// Null labels give an empty list, which Check rejects for explanatory variables and for
		/// multiple-type response variables.
		/// </summary>
		ArrayList		EncodeLabels (SDBLabels labels) {
			ArrayList		encodedLabels;
			ArrayList		items;

			encodedLabels = new ArrayList ();
			if (labels == null)
				return encodedLabels;
			items = labels.BuildSimpleLabelsList ();
			SDBLabelsSorter.Sort (labels.type, items);
			foreach (SDBLabel label in items) {
				encodedLabels.Add (label.GetSimpleLabelValue ());
				}
			return encodedLabels;
			}
		
		/// <summary>
		/// Resolves the stored names and fills m_vBase, m_vWeight, m_level, m_nbX, m_nbY and the
		/// two rescut arrays. On the first bad name it shows an error and returns false, leaving
		/// those fields partly set. With checkStudy, any study error stops it before that.
		/// </summary>
		bool		Check (bool checkStudy) {
			ArrayList		encodedLabels;
			ArrayList		rescutExplanatoryVariables;
			ArrayList		rescutResponseVariables;
			SDBVariable		variable;
			SDBLabels		labels;
		
			if (checkStudy) {
				m_study.CheckVariables (true);
				if (m_study.errors.Count > 0) {
					SDBMessages.DisplayError (m_study.title, "Study.Errors.HasErrors", null);
					return false;
					}
				}
			m_level = 0;
			m_vBase = m_study.GetVariable (m_base);
			if (m_vBase != null && m_vBase.level > m_level)
				m_level = m_vBase.level;
			m_vWeight = m_study.GetVariable (m_weight);
			if (m_vWeight == null)
				m_vWeight = GetDefaultWeight ();
			if (m_vWeight.level > m_level)
				m_level = m_vWeight.level;
			rescutExplanatoryVariables = new ArrayList ();
			m_nbX = 0;
			// A variable of dimension d adds d entries that share its encoded labels. For example,
			// explanatory names of dimensions 1 and 3 give m_nbX = 4.
			foreach (string explanatory in m_explanatoryVariables) {
				variable = m_study.GetVariable (explanatory);
				if (variable == null) {
					SDBMessages.DisplayError (m_title, "Rescut.Errors.InvalidExplanatoryVariable", explanatory);
					return false;
					}
				labels = m_study.GetLabels (variable.labels);
				if (labels == null) {
					SDBMessages.DisplayError (m_title, "Rescut.Errors.InvalidExplanatoryVariable", explanatory);
					return false;
					}
				encodedLabels = EncodeLabels (labels);
				if (encodedLabels.Count == 0) {
					SDBMessages.DisplayError (m_title, "Rescut.Errors.InvalidExplanatoryVariable", explanatory);
					return false;
					}
				for (int i = 0; i < variable.dimension; ++i)
					rescutExplanatoryVariables.Add (SDBRescutExplanatoryVariable.New (variable.GetOccurence (i), encodedLabels));
				m_nbX += variable.dimension;
				if (variable.level > m_level)
					m_level = variable.level;
				}
			rescutResponseVariables = new ArrayList ();
			m_nbY = 0;
			// A response variable may lack labels unless it is of multiple type; an empty label
			// list is passed to SDBRescutResponseVariable.New as is.
			foreach (string response in m_responseVariables) {
				variable = m_study.GetVariable (response);
				if (variable == null) {
					SDBMessages.DisplayError (m_title, "Rescut.Errors.InvalidResponseVariable", response);
					return false;
					}
				labels = m_study.GetLabels (variable.labels);
				encodedLabels = EncodeLabels (labels);
				if (encodedLabels.Count == 0 && variable.type == EVariableType.MULTIPLE) {
					SDBMessages.DisplayError (m_title, "Rescut.Errors.InvalidResponseVariable", response);
					return false;
					}
				for (int i = 0; i < variable.dimension; ++i)
					rescutResponseVariables.Add (SDBRescutResponseVariable.New (variable.GetOccurence (i), encodedLabels));
				m_nbY += variable.dimension;
				if (variable.level > m_level)
					m_level = variable.level;
				}
			// Without study levels, the maximum found above is discarded and level 1 is used.
			if (!m_study.hasLevels)
				m_level = 1;
			m_vRescutExplanatoryVariables = (SDBRescutExplanatoryVariable[])rescutExplanatoryVariables.ToArray (typeof (SDBRescutExplanatoryVariable));
			m_vRescutResponseVariables = (SDBRescutResponseVariable[])rescutResponseVariables.ToArray (typeof (SDBRescutResponseVariable));
			return (true);
			}

		void		WriteExplanatoryVariable (BinaryWriter writer, SDBRescutExplanatoryVariable rescutExplanatoryVariable) {
			WriteExplanatoryVariable (writer, rescutExplanatoryVariable.variable, rescutExplanatoryVariable.codes);
			}

		/// <summary>
		/// Writes one explanatory value as ints, and ReadNext must read back exactly this shape. A
		/// variable with several occurrences is written one occurrence at a time with the same code
		/// table. A simple or text value writes its index from codes, or int.MinValue when NA or
		/// not in the table. Numeric and other types write nothing.
		/// </summary>
		void		WriteExplanatoryVariable (BinaryWriter writer, SDBVariable variable, Hashtable codes) {
			int		nbOccurences;

			if (variable.dimension > 1) {
				for (int o = 0; o < variable.dimension; ++o)
					WriteExplanatoryVariable (writer, variable.GetOccurence (o), codes);
				return;
				}
			switch (variable.type) {
				default :
					break;
				case EVariableType.SIMPLE :
					if (variable.NA || !codes.Contains (variable.currentValue [0])) {
						writer.Write (int.MinValue);
						return;
						}
					writer.Write ((int)codes [variable.currentValue [0]]);
					break;
				case EVariableType.MULTIPLE :
					if (variable.NA) {
						writer.Write (0);
						}
					else {
						// A multiple value writes its count, then one index per code. For example,
						// values 4 and 9 with codes {4→0, 7→1} write 2, 0, int.MinValue; an NA
						// value writes just 0.
						nbOccurences = variable.currentValue.Count;
						writer.Write (nbOccurences);
						foreach (int code in variable.currentValue) {
							if (codes.Contains (code))
								writer.Write ((int)codes [code]);
							else
								writer.Write (int.MinValue);
							}
						}
					break;
				case EVariableType.TEXT :
					if (variable.NA || !codes.Contains (variable.currentValue [0])) {
						writer.Write (int.MinValue);
						return;
						}
					writer.Write ((int)codes [variable.currentValue [0]]);
					break;
				case EVariableType.NUMERIC :
					break;
				}
			}

		/// <summary>
		/// Writes the doubles for one response value. A formatted variable writes nbCodes doubles
		/// as a 0/1 indicator of which coded values are present, all 0 when NA; for example,
		/// nbCodes 3 and a value coded 2 writes 0, 0, 1. Otherwise base types write 1 or 0, simple
		/// and numeric write the value or NaN when NA, and multiple and text write nothing.
		/// </summary>
		void		WriteResponseVariable (BinaryWriter writer, SDBRescutResponseVariable rescutResponseVariable) {
			SDBVariable			variable;
			double[]			values;
			
			variable = rescutResponseVariable.variable;
			if (rescutResponseVariable.isFormatted) {
				values = new double [rescutResponseVariable.nbCodes];
				if (!variable.NA) {
					foreach (Object code in variable.currentValue) {
						if (rescutResponseVariable.codes.ContainsKey (code))
							values [(int)rescutResponseVariable.codes [code]] = 1;
						}
					}
				for (int code = 0; code < rescutResponseVariable.nbCodes; ++code)
					writer.Write (values [code]);
				return;
				}
			switch (variable.type) {
				default:
					break;
				case EVariableType.BASE :
					writer.Write (variable.NA ? 0.0d : 1.0d);
					break;
				case EVariableType.SIMPLE :
					if (variable.NA) 
						writer.Write (double.NaN);
					else
						writer.Write (Convert.ToDouble (variable.currentValue [0]));
					break;
				case EVariableType.NUMERIC :
					if (variable.NA) 
						writer.Write (double.NaN);
					else
						writer.Write ((double)variable.currentValue [0]);
					break;
				case EVariableType.MULTIPLE :
					break;
				case EVariableType.TEXT :
					break;
				}
			}

		/// <summary>
		/// Streams every data file of the study and writes one record per qualifying data record:
		/// the weight, then each explanatory entry, then each response entry, in array order. A
		/// record qualifies when it is at m_level, passes the base filter, and has a non-NA weight
		/// above 0. Scripts are reset and begin scripts run first. Used links are opened here and
		/// closed in the finally block whatever the outcome.
		/// </summary>
		bool	BuildTemporaryFile (string fileName) {
			FileStream	stream = null;
			BinaryWriter	writer = null;
			
			m_study.ResetScripts();
			m_study.RunBeginScripts ();
			m_study.OpenUsedLinks ();
			try {
				stream = new FileStream (fileName, FileMode.Create);
				writer = new BinaryWriter (stream);
				foreach (string dataFile in study.dataFiles) {
					SDBDataReader	reader = null;
					
					try {
						reader = SDBDataReader.GetStream (study, dataFile, true);
						if (reader != null) {
							// m_processed counts every record read, skipped ones included, for
							// progress. Cancellation ends the read loop of the current file.
							while (reader.Read () && !m_canceled) {
								m_processed++;
								if (m_study.NQ == m_level) {
									// With no base variable all records are kept; otherwise only
									// those where the base is not NA.
									if (m_vBase == null || (m_vBase != null && !m_vBase.NA)) {
										if (!m_vWeight.NA && (double)m_vWeight.currentValue[0] > 0) {
											writer.Write ((double)m_vWeight.currentValue [0]);
											foreach (SDBRescutExplanatoryVariable variable in m_vRescutExplanatoryVariables) {
												WriteExplanatoryVariable (writer, variable);
												}
											foreach (SDBRescutResponseVariable variable in m_vRescutResponseVariables) {
												WriteResponseVariable (writer, variable);
												}
											}
										}
									}
								}
							}
						}
					catch (Exception) {
						// A failure while reading one data file reports that file and aborts the
						// whole build. The inner and outer finally blocks still close the reader,
						// the writer, the stream and the links.
						SDBMessages.DisplayError (m_title, "Rescut.Failed.BuildTemporaryFile", dataFile);
						return false;
						}
					finally {
						if (reader != null)
							reader.Close ();
						}
					}
				}
			catch (Exception) {
				// Reached when the temporary file cannot be created or written outside the
				// per-file handler.
				SDBMessages.DisplayError (m_title, "Rescut.Failed.CreateTemporaryFile", fileName);
				return false;
				}
			finally {
				if (writer != null)
					writer.Close ();
				if (stream != null)
					stream.Close ();
				m_study.CloseUsedLinks ();
				}
			return (true);
			}

		/// <summary>
		/// Loads the next record into m_P and into each rescut variable, in the order
		/// BuildTemporaryFile wrote them. Any exception, including the end of the stream, returns
		/// false, which is how the reading loops end.
		/// </summary>
		bool	ReadNext (BinaryReader reader) {
			try {
				m_P = reader.ReadDouble ();
				foreach (SDBRescutExplanatoryVariable variable in m_vRescutExplanatoryVariables)
					variable.Read (reader);
				foreach (SDBRescutResponseVariable variable in m_vRescutResponseVariables)
					variable.Read (reader);
				return (true);
				}
			catch {
				return (false);
				}
			}

		/// <summary>
		/// U is the rescut model:
		///  U [y, x] [i] [j] is the weighted average of Response variable y for its modality i
		///  among the individuals having code j of Explanatory variable x
		///  y is the index among Response variables and x is the index among the Explanatory variables
		/// </summary>
		double[,] [] [] Process (string dataFile) {
			// Fits U in two stages. A first pass gives, for each response modality i and
			// explanatory code j, the weighted average response among records having code j. Then
			// up to m_Nit passes rescale each cell by the ratio of that observed average to the
			// average the current model predicts for the same records.
			int				xCode;
			double			yCode;
			double			yDimension;

			double[][]		averageResponseVariableByModality;
			double[][]		weightedCountResponseVariableByModality;
			double[,][][]	averageExplanatoryVariableByModalityByResponseVariableModality;
			double[,][][]	weightedCountExplanatoryVariableByModalityByResponseVariableModality;
			
			double[][]		averageResponseByModality;
			double[][]		weightedExpectedResponse;
			double[,][][]	weightedExpectedCountModalityByResponseVariableExplanatoryVariable;
			
			double[,][][]	rescutModel;
			
			int[]			nbResponseVariableModalities;
			int[]			nbExplanatoryVariableModalities;

			// Initialization
			
			averageResponseVariableByModality = new double[m_nbY][];
			weightedCountResponseVariableByModality = new double[m_nbY][];
			averageResponseByModality = new double[m_nbY][];
			weightedExpectedResponse = new double[m_nbY][];
			averageExplanatoryVariableByModalityByResponseVariableModality = new double[m_nbY, m_nbX][][];
			weightedCountExplanatoryVariableByModalityByResponseVariableModality = new double[m_nbY, m_nbX][][];
			weightedExpectedCountModalityByResponseVariableExplanatoryVariable = new double[m_nbY, m_nbX][][];
			rescutModel = new double[m_nbY, m_nbX][][];
			nbResponseVariableModalities = new int[m_nbY];
			nbExplanatoryVariableModalities = new int[m_nbX];
			// Response entry y has nbCodes modalities, and explanatory entry x has one slot per
			// entry in its code table. A code index read from the file outside that range throws.
			for (int y = 0; y < m_nbY; ++y) {
				nbResponseVariableModalities [y] = m_vRescutResponseVariables [y].nbCodes;
				averageResponseVariableByModality [y] = new double [nbResponseVariableModalities [y]];
				weightedCountResponseVariableByModality [y] = new double [nbResponseVariableModalities [y]];
				averageResponseByModality [y] = new double [nbResponseVariableModalities [y]];
				weightedExpectedResponse [y] = new double [nbResponseVariableModalities [y]];
				for (int x = 0; x < m_nbX; ++x) {
					averageExplanatoryVariableByModalityByResponseVariableModality [y, x] = new double [nbResponseVariableModalities [y]][];
					weightedCountExplanatoryVariableByModalityByResponseVariableModality [y, x] = new double [nbResponseVariableModalities [y]][];
					weightedExpectedCountModalityByResponseVariableExplanatoryVariable [y, x] = new double [nbResponseVariableModalities [y]][];
					rescutModel [y, x] = new double [nbResponseVariableModalities [y]][];
					nbExplanatoryVariableModalities [x] = m_vRescutExplanatoryVariables [x].codes.Count;
					for (int code = 0; code < nbResponseVariableModalities [y]; ++code) {
						averageExplanatoryVariableByModalityByResponseVariableModality [y, x][code] = new double [nbExplanatoryVariableModalities [x]];
						weightedCountExplanatoryVariableByModalityByResponseVariableModality [y, x][code] = new double [nbExplanatoryVariableModalities [x]];

						weightedExpectedCountModalityByResponseVariableExplanatoryVariable [y, x] [code] = new double [nbExplanatoryVariableModalities [x]];
						rescutModel [y, x][code] = new double [nbExplanatoryVariableModalities [x]];
						}
					}
				}
			using (BinaryReader reader = new BinaryReader (new FileStream (dataFile, FileMode.Open))) {
				while (ReadNext (reader) && !m_canceled) {
					for (int y = 0; y < m_nbY; ++y)
						for (int i = 0; i < nbResponseVariableModalities [y]; ++i) {	// i is the modality of the response variable
							yCode = m_vRescutResponseVariables [y].values [i];
							// A modality whose value is NaN or negative is left out of every sum
							// for that record. Otherwise, a record with weight 2, value 1 and
							// explanatory codes 0 and 3 of entry x adds 2 to the sums and weighted
							// counts of cells [y, x][i][0] and [y, x][i][3].
							if (!double.IsNaN (yCode) && yCode >= 0) {
								averageResponseVariableByModality [y][i] += yCode * m_P;
								weightedCountResponseVariableByModality [y][i] += m_P;
								for (int x = 0; x < m_nbX; ++x)
									for (int occurence = 0; occurence < m_vRescutExplanatoryVariables [x].read; ++occurence) {
										xCode = m_vRescutExplanatoryVariables [x].values [occurence];	// j is the modality of the explanatory variable
										averageExplanatoryVariableByModalityByResponseVariableModality [y, x] [i] [xCode] += yCode * m_P;
										weightedCountExplanatoryVariableByModalityByResponseVariableModality [y, x] [i] [xCode] += m_P;
										}
								}
							}
					}
				}
			// On cancel the unfitted model is returned, and Execute discards it after checking
			// m_canceled.
			if (m_canceled)
				return (rescutModel);
			for (int y = 0; y < m_nbY; ++y)
				for (int i = 0; i < nbResponseVariableModalities [y]; ++i) {
					// Turns sums into weighted averages. Explanatory cells with no weight stay 0,
					// and they are never rescaled later because their expected value also stays 0.
					averageResponseVariableByModality [y][i] /= weightedCountResponseVariableByModality [y][i];
					for (int x = 0; x < m_nbX; ++x)
						for (int j = 0; j < nbExplanatoryVariableModalities [x]; ++j)
							if (weightedCountExplanatoryVariableByModalityByResponseVariableModality [y, x][i][j] > 0)
								averageExplanatoryVariableByModalityByResponseVariableModality [y, x][i][j] /= weightedCountExplanatoryVariableByModalityByResponseVariableModality [y, x][i][j];
				}
			// The model starts from the observed averages.
			for (int y = 0; y < m_nbY; ++y)
				for (int i = 0; i < nbResponseVariableModalities [y]; ++i)
					for (int x = 0; x < m_nbX; ++x)
						for (int j = 0; j < nbExplanatoryVariableModalities [x]; ++j)
							rescutModel [y, x][i][j] = averageExplanatoryVariableByModalityByResponseVariableModality [y, x][i][j];
// m_iteration is 1 during the first pass and rises by one per pass for the progress dialog.
// m_processed is reset so that it counts records within the current pass.
m_iteration = 0;
			for (int iteration = 0; iteration < m_Nit && !m_canceled; ++iteration) {
				m_processed = 0;
				m_iteration++;
				for (int y = 0; y < m_nbY; ++y)
					for (int i = 0; i < nbResponseVariableModalities [y]; ++i) {
						weightedExpectedResponse [y] [i] = 0;
						for (int x = 0; x < m_nbX; ++x)
							for (int j = 0; j < nbExplanatoryVariableModalities [x]; ++j)
								weightedExpectedCountModalityByResponseVariableExplanatoryVariable [y, x] [i] [j] = 0;
						}
				using (BinaryReader reader = new BinaryReader (new FileStream (dataFile, FileMode.Open))) {
					while (ReadNext (reader) && !m_canceled) {
						m_processed++;
						for (int y = 0; y < m_nbY; ++y)
							for (int i = 0; i < nbResponseVariableModalities [y]; ++i) {
								yCode = m_vRescutResponseVariables [y].values [i];
								if (!double.IsNaN (yCode) && yCode >= 0) {
									// The record's prediction for modality i is the plain mean of
									// the current model cells over every explanatory occurrence it
									// read; for example, cells 0.2 and 0.6 give 0.4. That
									// prediction times the weight is added to the expected sum of
									// each of those cells.
									averageResponseByModality [y] [i] = 0;
									yDimension = 0;
									for (int x = 0; x < m_nbX; ++x)
										if (m_vRescutExplanatoryVariables [x].read > 0) {
											for (int occurence = 0; occurence < m_vRescutExplanatoryVariables [x].read; ++occurence) {
												xCode = m_vRescutExplanatoryVariables [x].values [occurence];
												averageResponseByModality [y] [i] += rescutModel [y, x] [i] [xCode];
												yDimension += 1;
												}
											}
									// Records without any explanatory occurrence add nothing to
									// the expected sums.
									if (yDimension > 0) {
										averageResponseByModality [y] [i] /= yDimension;
										weightedExpectedResponse [y] [i] += averageResponseByModality [y] [i] * m_P;
										for (int x = 0; x < m_nbX; ++x)
											for (int k = 0; k < m_vRescutExplanatoryVariables [x].read; ++k) {
												xCode = m_vRescutExplanatoryVariables [x].values [k];
												weightedExpectedCountModalityByResponseVariableExplanatoryVariable [y, x] [i] [xCode] += averageResponseByModality [y] [i] * m_P;
												}
										}
									}
								}
						}
					}
				// On cancel the partly fitted model is returned, and Execute ignores it.
				if (m_canceled)
					return (rescutModel);
				for (int y = 0; y < m_nbY; ++y)
					for (int i = 0; i < nbResponseVariableModalities [y]; ++i) {
						weightedExpectedResponse [y] [i] /= weightedCountResponseVariableByModality [y] [i];
						for (int x = 0; x < m_nbX; ++x)
							for (int j = 0; j < nbExplanatoryVariableModalities [x]; ++j) {
								// Each expected sum becomes an average over the same weighted
								// count as the observed average. A cell with a positive expected
								// average is then scaled by observed/expected; for example, model
								// 0.4, observed 0.6 and expected 0.5 give 0.48. Cells whose
								// expected average is 0 keep their value.
								if (weightedCountExplanatoryVariableByModalityByResponseVariableModality [y, x] [i] [j] > 0)
									weightedExpectedCountModalityByResponseVariableExplanatoryVariable [y, x] [i] [j] /= weightedCountExplanatoryVariableByModalityByResponseVariableModality [y, x] [i] [j];
								if (weightedExpectedCountModalityByResponseVariableExplanatoryVariable [y, x] [i] [j] > 0)
									rescutModel [y, x] [i] [j] = rescutModel [y, x] [i] [j] * averageExplanatoryVariableByModalityByResponseVariableModality [y, x] [i] [j] / weightedExpectedCountModalityByResponseVariableExplanatoryVariable [y, x] [i] [j];
								}
						}
				}

			return (rescutModel);
			}

		/// <summary>
		/// Builds M, the study number padded to three digits, an underscore, the title encoded for
		/// file names, then .txt, in the study repository; study 7 gives M007_ plus the encoded
		/// title. The same title maps to the same file, which SaveRequest overwrites.
		/// </summary>
		String	UtilitiesFileName () {
			String	fileName;

			fileName = String.Format ("M{0:000}_{1}.txt", m_study.number, SDBStreamReader.EncodeToFileName (m_title));
			return Path.Combine (m_study.repository, fileName);
			}
		
		/// <summary>
		/// Text codes are quoted with inner double quotes escaped by a backslash, so a"b is written
		/// as "a\"b". Other types use ToString.
		/// </summary>
		string	DumpCode (EVariableType type, Object code) {
			if (type == EVariableType.TEXT)
				return ("\"" + code.ToString ().Replace ("\"", "\\\"") + "\"");
			return (code.ToString ());
			}

		/// <summary>
		/// Writes the codes separated by ';' with no leading or trailing separator, quoting text
		/// codes the same way as DumpCode.
		/// </summary>
		void	DumpCodes (TextWriter writer, EVariableType type, ArrayList sortedCodes) {
			string	sCode;
			bool	first = true;

			foreach (Object code in sortedCodes) {
				if (type == EVariableType.TEXT)
					sCode = "\"" + code.ToString ().Replace ("\"", "\\\"") + "\"";
				else
					sCode = code.ToString ();
				if (first) {
					writer.Write ("{0}", sCode);
					first = false;
					}
				else
					writer.Write (";{0}", sCode);
				}
			}
		
		/// <summary>
		/// Writes the model as semicolon-separated text. First come a count line and one header
		/// line per response entry: name, type, formatted flag and, if formatted, its sorted codes.
		/// Explanatory entries follow the same way, with the flag always True. Then, for each
		/// explanatory entry and each response entry, it writes one row per sorted response code,
		/// or a single row with an empty code, holding U values in sorted explanatory-code order.
		/// </summary>
		void	SaveRequest (string fileName, double[,] [] [] U) {
			// responseCodes holds the sorted codes of each explanatory entry, and explanatoryCodes
			// those of each response entry. They are reused below so that row and column order
			// match the header lines.
			ArrayList[]	responseCodes = new ArrayList[m_vRescutExplanatoryVariables.Length];
			ArrayList[]	explanatoryCodes = new ArrayList[m_vRescutResponseVariables.Length];
			
			using (TextWriter writer = new StreamWriter (fileName, false)) {
				writer.WriteLine ("NBResponseVariables;{0}", m_vRescutResponseVariables.Length);
				for (int y = 0; y < m_vRescutResponseVariables.Length; ++y) {
					SDBRescutResponseVariable	responseVariable = m_vRescutResponseVariables [y];
					
					writer.Write ("{0};{1};{2}", responseVariable.variable.name, responseVariable.variable.typeAsString, responseVariable.isFormatted);
					if (responseVariable.isFormatted) {
						writer.Write (";");
						// Codes are sorted by their natural order, and the code table then maps
						// each sorted code back to its index in U.
						ArrayList	sortedCodes = new ArrayList (responseVariable.codes.Keys);
						sortedCodes.Sort ();
						DumpCodes (writer, responseVariable.variable.type, sortedCodes);
						explanatoryCodes [y] = sortedCodes;
						}
					writer.WriteLine ();
					}
				writer.WriteLine ("NBExplanatoryVariables;{0}", m_vRescutExplanatoryVariables.Length);
				for (int x = 0; x < m_vRescutExplanatoryVariables.Length; ++x) {
					SDBRescutExplanatoryVariable	explanatoryVariable = m_vRescutExplanatoryVariables [x];
					
					writer.Write ("{0};{1};{2}", explanatoryVariable.variable.name, explanatoryVariable.variable.typeAsString, true);
					writer.Write (";");
					ArrayList	sortedCodes = new ArrayList (explanatoryVariable.codes.Keys);
					sortedCodes.Sort ();
					DumpCodes (writer, explanatoryVariable.variable.type, sortedCodes);
					responseCodes [x] = sortedCodes;
					writer.WriteLine ();
					}
				
				for (int x = 0; x < m_vRescutExplanatoryVariables.Length; ++x) {
					SDBRescutExplanatoryVariable	explanatoryVariable = m_vRescutExplanatoryVariables [x];
					ArrayList		xCodes = responseCodes [x];
					
					for (int y = 0; y < m_vRescutResponseVariables.Length; ++y) {
						SDBRescutResponseVariable	responseVariable = m_vRescutResponseVariables [y];
						if (responseVariable.isFormatted) {
							foreach (object yCode in explanatoryCodes [y]) {
								writer.Write ("{0};{1};{2}", responseVariable.variable.name, DumpCode (responseVariable.variable.type, yCode), explanatoryVariable.variable.name);
								int yCode2 = (int)responseVariable.codes [yCode];
								foreach (object xCode in xCodes) {
									int xCode2 = (int)explanatoryVariable.codes [xCode];
									// Values have five decimals, and any comma is replaced by a
									// dot, so the decimal separator is '.' under any culture.
									writer.Write (String.Format(";{0:0.00000}",  U [y, x] [yCode2] [xCode2]).Replace (',', '.'));
									}
								writer.WriteLine ();
								}
							}
						else {
							// An unformatted response has no code column and uses modality 0 of U.
							writer.Write ("{0};{1};{2}", responseVariable.variable.name, "", explanatoryVariable.variable.name);
							foreach (object xCode in xCodes) {
								int xCode2 = (int)explanatoryVariable.codes [xCode];
								writer.Write (String.Format(";{0:0.00000}", U [y, x] [0] [xCode2]).Replace (',', '.'));
								}
							writer.WriteLine ();
							}
						}
					}
				}
			}
		
		/// <summary>
		/// Runs the whole build on the calling thread and updates the flags the progress dialog
		/// reads. A failed Check, a failed build or a cancel stops before anything is saved, and
		/// m_running returns to false on every exit path.
		/// </summary>
		public override void Execute () {
			string	temporaryFileName;
			double[,] [] [] U;

			m_canceled = false;
			m_running = true;
			m_started = true;
			m_iteration = -1;
			m_processed = 0;
			if (!Check (true)) {
				m_running = false;
				return;
				}
			// Path.GetTempFileName creates a uniquely named empty file, which BuildTemporaryFile
			// then overwrites. The file is deleted once the model is saved.
			temporaryFileName = Path.Combine (m_study.repository, Path.GetTempFileName ());
			if (!BuildTemporaryFile (temporaryFileName) || m_canceled) {
				m_running = false;
				return;
				}
			U = Process (temporaryFileName);
			if (m_canceled) {
				m_running = false;
				return;
				}
			string utilitiesFileName = UtilitiesFileName ();
			SaveRequest (utilitiesFileName, U);
			if (File.Exists (temporaryFileName))
				File.Delete (temporaryFileName);
			m_running = false;
			}

		#endregion
		}
	}
