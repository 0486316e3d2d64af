/*
 * Holds one cross-tabulation request: page, line and column request items, each of which may have
 * child items, plus a weighting expression, a universe expression and table settings, and it fills
 * a four-dimensional result cube from the study's data files. Check validates the weighting and
 * universe and turns each axis's items into blocks of request strings. ComputeRequestStringsData
 * gives those strings their cube offsets and percentage bases, and Check also sizes the per
 * block-pair tables. Execute() then reads each record and builds cell indices for the eligible
 * blocks, and Dispatch adds weighted values into the cube. Medians, percentages and means/standard
 * deviations are then derived, and the cube is saved to a raw file that LoadCubeFromFile can read
 * back. Check must run before Execute(), because the axis lengths, blocks and sizing values it
 * sets are what Execute() allocates and iterates.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Sytaria.Misc;
using Sytaria.Models;
using Sytaria.Presentation;
using Sytaria.Presentation.Data;
using Sytaria.Requests.Operators;
using Sytaria.Study;
using Sytaria.Utils;

#endregion

namespace Sytaria.Requests
{
	public class SDBRequest : SDBCollection, IRunningThread
	{
		public int Iteration()
		{
			return m_iteration;
		}

		/// <summary>
		/// Number of records read by Execute(); Execute(dataFile, title) resets it to zero before
		/// the dialog opens.
		/// </summary>
		public int Processed()
		{
			return m_processed;
		}

		public bool IsCanceled()
		{
			return m_canceled;
		}

		/// <summary>
		/// Turns true once Execute() begins the run; Execute(dataFile, title) clears it again so
		/// the dialog can tell a run that has not begun yet.
		/// </summary>
		public bool Started()
		{
			return m_started;
		}

		public bool Running()
		{
			return m_running;
		}

		/// <summary>
		/// Sets the flag that Execute() tests after each sr.Read(); the loop then stops, but
		/// medians, percentages, means and the cube file are still produced from the records
		/// already dispatched.
		/// </summary>
		public void Canceled()
		{
			m_canceled = true;
		}

		/// <summary>
		/// Returns the live list, so adding or removing through it skips the lbase shifting that
		/// InsertRequestItem and RemoveRequestItem perform.
		/// </summary>
		public ArrayList lineRequestItems
		{
			get
			{
				return this.m_lineRequestItems;
			}
		}

		public ArrayList columnRequestItems
		{
			get
			{
				return this.m_columnRequestItems;
			}
		}

		/// <summary>
		/// Resolved through the folder on every access, so the folder must be set before Check,
		/// Execute or any lookup by variable name.
		/// </summary>
		public SDBStudy study
		{
			get
			{
				return m_folder.study;
			}
		}

		public SDBRequestFolder folder
		{
			get
			{
				return this.m_folder;
			}
			set
			{
				this.m_folder = value;
			}
		}

		public ArrayList pageRequestItems
		{
			get
			{
				return this.m_pageRequestItems;
			}
		}

		/// <summary>
		/// One-based position in the folder's request list; IndexOf gives -1 for a request not in
		/// the list, so this then reads 0.
		/// </summary>
		public int number
		{
			get
			{
				return m_folder.requests.IndexOf(this) + 1;
			}
		}

		public string title
		{
			get
			{
				return this.m_title;
			}
			set
			{
				this.m_title = value;
			}
		}

		public string weighting
		{
			get
			{
				return this.m_weighting;
			}
			set
			{
				this.m_weighting = value;
			}
		}

		public string universe
		{
			get
			{
				return this.m_universe;
			}
			set
			{
				this.m_universe = value;
			}
		}

		/// <summary>
		/// Set by CheckUniverseOperator from the first multi-occurrence base variable used without
		/// a sub-occurrence in the universe; Check resets it to null before each validation.
		/// </summary>
		public SDBRequestItem dimension
		{
			get
			{
				return m_dimension;
			}
			set
			{
				m_dimension = value;
			}
		}

		public bool AllowMultipleDimensions
		{
			get
			{
				return m_allowMultipleDimensions;
			}
			set
			{
				m_allowMultipleDimensions = value;
			}
		}

		/// <summary>
		/// Sum of L1*L2 over the page strings, set by BuildStrings; LoadCubeFromFile overwrites it
		/// with the length stored in the file header.
		/// </summary>
		public int pageLength
		{
			get
			{
				return m_pageLength;
			}
		}

		public ArrayList pageBlocks
		{
			get
			{
				return this.m_pageBlocks;
			}
		}

		public int columnLength
		{
			get
			{
				return m_columnLength;
			}
		}

		public ArrayList columnBlocks
		{
			get
			{
				return this.m_columnBlocks;
			}
		}

		public int lineLength
		{
			get
			{
				return m_lineLength;
			}
		}

		public ArrayList lineBlocks
		{
			get
			{
				return this.m_lineBlocks;
			}
		}

		/// <summary>
		/// Indexed [page cell, column cell, line cell, slot] with three slots; slot 0 holds counts,
		/// sums, minima, maxima or median list indexes, slot 1 sums of squares or column
		/// percentages, and slot 2 weight totals or line percentages, depending on the string's
		/// option.
		/// </summary>
		public double[,,,] cube
		{
			get
			{
				return this.m_cube;
			}
		}

		public SDBTableSettingsData tableSettingsData
		{
			get
			{
				return m_tableSettingsData;
			}
		}

		public SDBVariable vDefaultWeighting
		{
			get
			{
				return this.m_vDefaultWeighting;
			}
		}

		public SDBPopulationFilter PopulationFilter
		{
			get
			{
				return m_populationFilter;
			}
			// Setting a filter turns cube saving off, so SaveCubeToFile writes nothing and
			// LoadCubeFromFile only reports whether a cube is in memory; setting null turns saving
			// back on.
			set
			{
				m_populationFilter = value;
				m_saveCubeEnabled = m_populationFilter == null;
			}
		}

		#region Members

		private ArrayList m_lineRequestItems = new ArrayList();
		private ArrayList m_columnRequestItems = new ArrayList();
		private SDBRequestFolder m_folder;
		private SDBTableSettingsData m_tableSettingsData;
		private ArrayList m_pageRequestItems = new ArrayList();
		private string m_title = "";
		private string m_weighting = "";
		private string m_universe = "";
		private ArrayList m_dataFile = new ArrayList();
		private int m_iteration = -1;
		private int m_processed;
		private bool m_started = false;
		private bool m_running = false;
		private bool m_canceled = false;
		/// <summary>
		/// Snapshot taken by StartTransaction; the three item lists hold the same item objects,
		/// whose own field values are restored by each item's Rollback.
		/// </summary>
		private string m_copyTitle;
		private string m_copyWeighting;
		private string m_copyUniverse;
		private ArrayList m_copyLineRequestItems = new ArrayList();
		private ArrayList m_copyColumnRequestItems = new ArrayList();
		private ArrayList m_copyPageRequestItems = new ArrayList();
		/// <summary>
		/// Names of every variable the request needs, keyed to themselves, filled during Check;
		/// Execute passes it to the data reader when the study restores only used variables.
		/// </summary>
		private Hashtable m_usedVariables = new Hashtable();

		// universe and weighting
		private SDBVariable m_vDefaultWeighting;
		/// <summary>
		/// Parsed universe expression; null makes InUniverse() true for every record.
		/// </summary>
		private SDBOperator m_universeOP;

		// sizing
		private int m_NW = 0;
		/// <summary>
		/// Largest level among universe variables; m_NW holds the weighting variable's level and
		/// m_NS the greater of the two, which is the lowest study.NQ that Execute() accepts.
		/// </summary>
		private int m_NU = 0;
		private int m_NS = 0;
		/// <summary>
		/// Largest block NB on the column, line and page axes, returned by
		/// ComputeRequestStringsData; m_NT is the maximum of these and m_NS, and is the highest
		/// study.NQ that Execute() accepts.
		/// </summary>
		private int m_NCT = 0;
		private int m_NLT = 0;
		private int m_NPT = 0;
		private int m_NT = 0;
		/// <summary>
		/// m_DP is the dimension of the first page block, m_DU the largest universe variable
		/// dimension (never below 1), m_DUP the larger of the two; m_MULT becomes 1 when m_DUP
		/// exceeds 1.
		/// </summary>
		private int m_DP = 0;
		private int m_DU = 1;
		private int m_DUP = 0;
		private int m_MULT = 0; // Multiple Universe Output option
		/// <summary>
		/// Per [column block, line block] pair; Dispatch writes a pair's cells only for records
		/// whose study.NQ equals this value.
		/// </summary>
		private int[,] m_NB;
		private int[,] m_DB;
		private SDBRequestItem m_dimension = null;
		private bool m_allowMultipleDimensions = true;
		private int m_pageLength;
		private int m_lineLength;
		private int m_columnLength;

		/// <summary>
		/// Full block lists per axis rebuilt by Check; the eligible lists below are refilled for
		/// every record occurrence by ProcessEntries and read by Dispatch.
		/// </summary>
		private ArrayList m_pageBlocks = new ArrayList();
		private ArrayList m_lineBlocks = new ArrayList();
		private ArrayList m_columnBlocks = new ArrayList();
		private ArrayList m_eligiblePageBlocks = new ArrayList();
		private ArrayList m_eligibleLineBlocks = new ArrayList();
		private ArrayList m_eligibleColumnBlocks = new ArrayList();

		private SDBPopulationFilter m_populationFilter;
		private bool m_saveCubeEnabled = true;
		private double[,,,] m_cube;
		/// <summary>
		/// Cube file path read from the "data" attribute, written back by ToXML and replaced by
		/// SaveCubeToFile with CubeFileName().
		/// </summary>
		private String m_cubeStorageFile = "";

		// median

		private List<System.Collections.Generic.SortedList<double, System.Collections.Generic.List<double>>> m_weights;
		/// <summary>
		/// Median state, built lazily by DispatchValue: for each median cell, a sorted map from
		/// value to the weights seen, the weight total and the cell's coordinates; entry 0 of each
		/// list is a placeholder so that a cube slot-0 value of 0 means no list yet.
		/// </summary>
		private System.Collections.Generic.List<double> m_sumWeights;
		private System.Collections.Generic.List<int[]> m_weightsIndex;
		#endregion

		#region Constructors

		/// <summary>
		/// A new request starts with one page item that has one page child; Clone clears the page
		/// list before copying so this default is not duplicated.
		/// </summary>
		public SDBRequest(SDBRequestFolder folder)
		{
			Init(folder);
			m_pageRequestItems.Add(new SDBRequestItem(this, ESDBRequestItemType.PAGE));
			((SDBRequestItem)m_pageRequestItems[0]).AddChild(new SDBRequestItem(this, ESDBRequestItemType.PAGE));
		}

		public SDBRequest(XmlNode xmlRequest, SDBRequestFolder folder)
		{
			this.Init(folder);
			this.Load(xmlRequest);
		}

		private void Init(SDBRequestFolder folder)
		{
			// Table settings are built before the folder is assigned and the cube is not
			// allocated; it exists only after Execute() or LoadCubeFromFile.
			m_tableSettingsData = new SDBTableSettingsData(this);
			m_folder = folder;
			m_title = SDBMessages.GetMessage("Request.DefaultTitle");
			m_weighting = "";
			m_universe = "";
		}

		/// <summary>
		/// The pages, lines and columns elements are all read the same way, because AddRequestItem
		/// files each item by the type the item carries; other child elements besides tablestyle
		/// are ignored.
		/// </summary>
		public void Load(XmlNode xmlRequest)
		{
			this.m_title = SDBXmlReader.GetString(xmlRequest, "title");
			this.m_weighting = SDBXmlReader.GetString(xmlRequest, "weighting");
			this.m_universe = SDBXmlReader.GetString(xmlRequest, "universe");
			m_cubeStorageFile = SDBXmlReader.GetString(xmlRequest, "data");

			foreach (XmlNode xmlPart in xmlRequest.ChildNodes)
			{
				if (xmlPart.Name.Equals("pages"))
				{
					LoadRequestItems(xmlPart);
				}
				else if (xmlPart.Name.Equals("lines"))
				{
					LoadRequestItems(xmlPart);
				}
				else if (xmlPart.Name.Equals("columns"))
				{
					LoadRequestItems(xmlPart);
				}
				else if (xmlPart.Name.Equals("tablestyle"))
				{
					LoadTableStyle(xmlPart);
				}
			}
		}

		/// <summary>
		/// Descends into nested requestitem elements with the same request; only items whose parent
		/// is null go into the top-level lists, so nested items are not added here.
		/// </summary>
		private void LoadRequestItems(XmlNode xmlPart)
		{
			foreach (XmlNode xmlRequestItem in xmlPart.ChildNodes)
			{
				if (xmlRequestItem.Name.Equals("requestitem"))
				{
					SDBRequestItem requestItem = new SDBRequestItem(xmlRequestItem, this);
					if (requestItem.parent == null)
					{
						AddRequestItem(requestItem);
					}
					LoadRequestItems(xmlRequestItem);
				}
			}
		}

		private void LoadTableStyle(XmlNode xmlPart)
		{
			m_tableSettingsData.Load(xmlPart);
		}

		#endregion

		#region SDBCollection Implementation
		/// <summary>
		/// Two indexed values are exposed: 0 is the request number and 1 the title; any other index
		/// reads as an empty string.
		/// </summary>
		protected override int GetCount()
		{
			return 2;
		}

		protected override object GetValue(int index)
		{
			switch (index)
			{
				case 0:
					return number;

				case 1:
					return m_title;

				default:
					return "";
			}
		}

		/// <summary>
		/// Only the title (index 1) is writable; a null value throws on ToString.
		/// </summary>
		protected override void SetValue(int index, object value)
		{
			if (index == 1)
			{
				this.m_title = value.ToString();
			}
		}
		#endregion

		#region Public
		#region Edition Management
		/// <summary>
		/// Appends without shifting any lbase, and an item of a type outside LINE, COLUMN and PAGE
		/// is created and returned but stored nowhere.
		/// </summary>
		public SDBRequestItem AddRequestItem(ESDBRequestItemType type)
		{
			SDBRequestItem requestItem = new SDBRequestItem(this, type);
			switch (type)
			{
				case ESDBRequestItemType.LINE:
					m_lineRequestItems.Add(requestItem);
					break;

				case ESDBRequestItemType.COLUMN:
					m_columnRequestItems.Add(requestItem);
					break;

				case ESDBRequestItemType.PAGE:
					m_pageRequestItems.Add(requestItem);
					break;

				default:
					break;
			}
			return requestItem;
		}

		public SDBRequestItem AddRequestItem(SDBRequestItem requestItem)
		{
			switch (requestItem.type)
			{
				case ESDBRequestItemType.LINE:
					m_lineRequestItems.Add(requestItem);
					break;

				case ESDBRequestItemType.COLUMN:
					m_columnRequestItems.Add(requestItem);
					break;

				case ESDBRequestItemType.PAGE:
					m_pageRequestItems.Add(requestItem);
					break;

				default:
					break;
			}
			return requestItem;
		}

		public SDBRequestItem InsertRequestItem(ESDBRequestItemType type, int index)
		{
			SDBRequestItem requestItem = new SDBRequestItem(this, type);
			return InsertRequestItem(requestItem, index);
		}

		/// <summary>
		/// Any type other than LINE goes into the column list; an index at or past the end appends.
		/// </summary>
		public SDBRequestItem InsertRequestItem(SDBRequestItem requestItem, int index)
		{
			ArrayList items;

			if (requestItem.type == ESDBRequestItemType.LINE)
			{
				items = this.m_lineRequestItems;
			}
			else
			{
				items = this.m_columnRequestItems;
			}

			if (index >= items.Count)
				items.Add(requestItem);
			else
				items.Insert(index, requestItem);

			int line = GetRequestItemLine(requestItem);

			foreach (SDBRequestItem iRequestItem in items)
			{
				if (iRequestItem.lbase >= line)
				{
					++iRequestItem.lbase;
				}
				foreach (SDBRequestItem kRequestItem in iRequestItem.children)
				{
					if (kRequestItem.lbase >= line)
					{
						++kRequestItem.lbase;
					}
				}
			}

			return requestItem;
		}

		/// <summary>
		/// Only LINE and COLUMN items are removed; for any other type the lists stay as they are
		/// and true is still returned.
		/// </summary>
		public bool RemoveRequestItem(SDBRequestItem requestItem)
		{
			if (requestItem.type == ESDBRequestItemType.LINE
				|| requestItem.type == ESDBRequestItemType.COLUMN)
			{
				ArrayList items = GetList(requestItem.type);
				// The line is taken before the removal because GetRequestItemLine walks the same
				// list.
				int line = GetRequestItemLine(requestItem);
				items.Remove(requestItem);
				UpdateBasesOnRemove(line, items);
			}
			return true;
		}

		public void UpdateBasesOnRemove(int line, ArrayList items)
		{
			foreach (SDBRequestItem iRequestItem in items)
			{
				if (iRequestItem.lbase == line)
				{
					iRequestItem.lbase = 0;
				}
				else if (iRequestItem.lbase > line)
				{
					--iRequestItem.lbase;
				}
				foreach (SDBRequestItem kRequestItem in iRequestItem.children)
				{
					if (kRequestItem.lbase == line)
					{
						kRequestItem.lbase = 0;
					}
					else if (kRequestItem.lbase > line)
					{
						--kRequestItem.lbase;
					}
				}
			}
		}

		/// <summary>
		/// Items are cloned against the new request and table settings are copied; the cube, cube
		/// file path, population filter and transaction snapshot are not carried over.
		/// </summary>
		public SDBRequest Clone()
		{
			SDBRequest request = new SDBRequest(this.m_folder);

			request.title = this.m_title;
			request.weighting = this.m_weighting;
			request.universe = this.m_universe;

			request.pageRequestItems.Clear();
			foreach (SDBRequestItem iRequestItem in this.m_pageRequestItems)
			{
				request.AddRequestItem(iRequestItem.Clone(request));
			}

			foreach (SDBRequestItem iRequestItem in this.m_lineRequestItems)
			{
				request.AddRequestItem(iRequestItem.Clone(request));
			}

			foreach (SDBRequestItem iRequestItem in this.m_columnRequestItems)
			{
				request.AddRequestItem(iRequestItem.Clone(request));
			}

			request.tableSettingsData.InitFrom(this.m_tableSettingsData);

			return request;
		}

		/// <summary>
		/// Each item snapshots itself and the lists record which items were present and in what
		/// order, so Rollback can undo additions, removals and reordering.
		/// </summary>
		public override void StartTransaction()
		{
			m_copyTitle = m_title;
			m_copyWeighting = m_weighting;
			m_copyUniverse = m_universe;

			m_copyLineRequestItems.Clear();
			m_copyColumnRequestItems.Clear();
			m_copyPageRequestItems.Clear();

			foreach (SDBRequestItem iRequestItem in m_pageRequestItems)
			{
				iRequestItem.StartTransaction();
				m_copyPageRequestItems.Add(iRequestItem);
			}

			foreach (SDBRequestItem iRequestItem in m_lineRequestItems)
			{
				iRequestItem.StartTransaction();
				m_copyLineRequestItems.Add(iRequestItem);
			}

			foreach (SDBRequestItem iRequestItem in m_columnRequestItems)
			{
				iRequestItem.StartTransaction();
				m_copyColumnRequestItems.Add(iRequestItem);
			}

			inTransaction = true;
		}

		/// <summary>
		/// Outside a transaction nothing is restored; items added since StartTransaction are
		/// dropped and removed ones come back in their old order, each rolled back to its own
		/// snapshot.
		/// </summary>
		public override void Rollback()
		{
			if (inTransaction)
			{
				m_title = m_copyTitle;
				m_weighting = m_copyWeighting;
				m_universe = m_copyUniverse;

				m_lineRequestItems.Clear();
				m_columnRequestItems.Clear();
				m_pageRequestItems.Clear();

				foreach (SDBRequestItem iRequestItem in m_copyPageRequestItems)
				{
					iRequestItem.Rollback();
					m_pageRequestItems.Add(iRequestItem);
				}

				foreach (SDBRequestItem iRequestItem in m_copyLineRequestItems)
				{
					iRequestItem.Rollback();
					m_lineRequestItems.Add(iRequestItem);
				}

				foreach (SDBRequestItem iRequestItem in m_copyColumnRequestItems)
				{
					iRequestItem.Rollback();
					m_columnRequestItems.Add(iRequestItem);
				}
			}

			inTransaction = false;
		}

		/// <summary>
		/// Only ends the transaction; the snapshot stays until the next StartTransaction overwrites
		/// it.
		/// </summary>
		public override void Commit()
		{
			inTransaction = false;
		}
		#endregion

		#region XML
		public bool ToXML(XmlWriter xmlWriter)
		{
			try
			{
				// An open transaction is committed before writing, so a later Rollback no longer
				// undoes the saved state.
				if (inTransaction) Commit();
				xmlWriter.WriteStartElement("request");

				xmlWriter.WriteAttributeString("title", m_title);
				xmlWriter.WriteAttributeString("weighting", m_weighting);
				xmlWriter.WriteAttributeString("universe", m_universe);
				xmlWriter.WriteAttributeString("data", m_cubeStorageFile);

				xmlWriter.WriteStartElement("pages");
				foreach (SDBRequestItem requestItem in m_pageRequestItems)
				{
					requestItem.ToXML(xmlWriter);
				}
				xmlWriter.WriteEndElement();

				xmlWriter.WriteStartElement("lines");
				foreach (SDBRequestItem requestItem in m_lineRequestItems)
				{
					requestItem.ToXML(xmlWriter);
				}
				xmlWriter.WriteEndElement();

				xmlWriter.WriteStartElement("columns");
				foreach (SDBRequestItem requestItem in m_columnRequestItems)
				{
					requestItem.ToXML(xmlWriter);
				}
				xmlWriter.WriteEndElement();

				m_tableSettingsData.ToXML(xmlWriter);

				xmlWriter.WriteEndElement();
				return true;
			}
			catch (Exception e)
			{
				Logger.Error(e.ToString());
				return false;
			}
		}
		#endregion

		#region Access
		/// <summary>
		/// An index out of range is logged and gives null, as does an unlisted type.
		/// </summary>
		public SDBRequestItem GetItem(
			ESDBRequestItemType type,
			int index)
		{
			try
			{
				switch (type)
				{
					case ESDBRequestItemType.LINE:
						return (SDBRequestItem)m_lineRequestItems[index];

					case ESDBRequestItemType.COLUMN:
						return (SDBRequestItem)m_columnRequestItems[index];

					case ESDBRequestItemType.PAGE:
						return (SDBRequestItem)m_pageRequestItems[index];
				}
			}
			catch (Exception e)
			{
				Logger.Error(e.ToString());
				return null;
			}

			return null;
		}

		/// <summary>
		/// PAGE gives null, so Swap, SwapBases, GetRequestItemByLine and GetRequestItemLine need
		/// LINE or COLUMN items.
		/// </summary>
		public ArrayList GetList(ESDBRequestItemType type)
		{
			if (type == ESDBRequestItemType.LINE)
			{
				return m_lineRequestItems;
			}
			else if (type == ESDBRequestItemType.COLUMN)
			{
				return m_columnRequestItems;
			}
			return null;
		}

		/// <summary>
		/// Both items must be in the same list; IndexOf returns -1 for a missing item and the
		/// assignment then throws.
		/// </summary>
		public void Swap(SDBRequestItem vi, SDBRequestItem vj)
		{
			ArrayList items = this.GetList(vi.type);
			int ii = items.IndexOf(vi), jj = items.IndexOf(vj);
			items[ii] = vj;
			items[jj] = vi;
		}

		/// <summary>
		/// Matches are collected before any lbase is changed, so swapping two lines in one call
		/// works. Example: fromI=2,toI=5 and fromJ=5,toJ=2; an item moved to 5 is not caught again
		/// by the fromJ test.
		/// </summary>
		public void SwapBases(ESDBRequestItemType type, int fromI, int toI, int fromJ, int toJ)
		{
			ArrayList items = this.GetList(type);
			ArrayList l1 = new ArrayList();
			ArrayList l2 = new ArrayList();
			foreach (SDBRequestItem item in items)
			{
				if (item.lbase == fromI)
				{
					l1.Add(item);
				}
				else if (item.lbase == fromJ)
				{
					l2.Add(item);
				}
				foreach (SDBRequestItem child in item.children)
				{
					if (child.lbase == fromI)
					{
						l1.Add(child);
					}
					else if (child.lbase == fromJ)
					{
						l2.Add(child);
					}
				}
			}
			foreach (SDBRequestItem item in l1)
			{
				item.lbase = toI;
			}
			foreach (SDBRequestItem item in l2)
			{
				item.lbase = toJ;
			}
		}

		/// <summary>
		/// Numbers an item and then its children depth-first and returns the next free index.
		/// Example: A with children B and C, then D, gives A=0, B=1, C=2, D=3.
		/// </summary>
		public int UpdateRequestItemsIndexes(SDBRequestItem item, int index)
		{
			item.riIndex = index++;
			foreach (SDBRequestItem child in item.children)
			{
				index = UpdateRequestItemsIndexes(child, index);
			}
			return index;
		}

		public void UpdateRequestItemsIndexes(ArrayList items)
		{
			int index = 0;
			foreach (SDBRequestItem item in items)
			{
				index = UpdateRequestItemsIndexes(item, index);
			}
		}

		/// <summary>
		/// A name already present stops the walk, which keeps shared or cyclic references from
		/// recursing forever; the walk follows the base variable and every variable the run
		/// expression reports through Parameters.
		/// </summary>
		public void UpdateUsedVariables(SDBVariable variable)
		{
			if (variable == null) return;

			if (m_usedVariables.ContainsKey(variable.variableName)) return;

			m_usedVariables.Add(variable.variableName, variable.variableName);

			if (variable.baseVariable != null
				&& !m_usedVariables.ContainsKey(variable.baseVariable.variableName))
			{
				UpdateUsedVariables(variable.baseVariable);
			}

			if (variable.run != null)
			{
				Hashtable hvariables = new Hashtable();
				Hashtable hqualifiers = new Hashtable();
				variable.run.Parameters(hvariables, hqualifiers);
				foreach (SDBVariable pvariable in hvariables.Values)
				{
					UpdateUsedVariables(pvariable);
				}
			}
		}

		/// <summary>
		/// A name the study does not know gives null, which the first check ignores.
		/// </summary>
		public void UpdateUsedVariables(string variableName)
		{
			UpdateUsedVariables(study.GetVariable(variableName));
		}

		public void UpdateUsedVariables(SDBRequestItem requestItem)
		{
			UpdateUsedVariables(requestItem.variable);
			foreach (SDBRequestItem iRequestItem in requestItem.children)
			{
				UpdateUsedVariables(iRequestItem);
			}
		}

		#endregion

		#region Checkings and sizings

		/// <summary>
		/// Rebuilds everything a run needs, in an order that matters: weighting and universe set
		/// m_NW, m_NU and m_DU; each axis's BuildStrings sets its length and NB maximum; only then
		/// are m_NT, m_DUP, m_MULT and the per-pair tables derived. Problems go to study.AddError
		/// rather than throwing.
		/// </summary>
		public void Check()
		{
			m_dimension = null;
			m_usedVariables.Clear();
			m_allowMultipleDimensions = true;
			int occurence;
			string weightingName;

			// weighting
			m_NW = 0;
			if (!String.IsNullOrEmpty(m_weighting))
			{
				occurence = -1;
				weightingName = "";
				// Splits the weighting text into a variable name and an occurrence, which stays -1
				// when none is given.
				SDBOccurence.ParseArraySyntax(m_weighting, ref occurence, ref weightingName);

				m_vDefaultWeighting = study.GetVariable(weightingName);
				UpdateUsedVariables( m_vDefaultWeighting );

				// Rejected when the variable is missing or not numeric, when a multi-occurrence
				// variable has no occurrence (occurrence below 1), or when the occurrence exceeds
				// its dimension; for example, occurrence 4 of a three-occurrence variable fails.
				if (m_vDefaultWeighting == null
					|| m_vDefaultWeighting.type != EVariableType.NUMERIC
					|| m_vDefaultWeighting.dimension > 1 && occurence < 1
					|| occurence > m_vDefaultWeighting.dimension)
				{
					this.study.AddError(0, 0, this, EErrorType.REQUESTWEIGHT, "Study.Errors.InvalidWeighting");
					m_vDefaultWeighting = null;
				}
				else
				{
					// The level comes from the whole variable before the reference is replaced by
					// the chosen occurrence.
					m_NW = m_vDefaultWeighting.level;
					m_vDefaultWeighting = m_vDefaultWeighting.GetOccurence(occurence);
				}
			}
			else
			{
				m_vDefaultWeighting = null;
			}

			// universe

			m_NU = 0;
			m_DU = 1;
			// m_DU starts at 1 and is only raised by CheckUniverseOperator; a parse that gives
			// null leaves every record inside the universe.
			if (this.m_universe != null && this.m_universe.Length > 0)
			{
				this.m_universeOP = SDBRequestUniverseParser.Parse(this);
				if (this.m_universeOP != null)
				{
					CheckUniverseOperator(m_universeOP);
				}
			}
			else
			{
				this.m_universeOP = null;
			}

			// according to M3
			// we store only one n in cube
			// which is either N_U or N_W
			m_NS = Math.Max(m_NU, m_NW);

			// pages

			foreach (SDBRequestItem iRequestItem in m_pageRequestItems)
			{
				UpdateUsedVariables(iRequestItem);
				iRequestItem.Check();
				foreach (SDBRequestItem kRequestItem in iRequestItem.children)
				{
					kRequestItem.Check();
				}
			}

			BuildStrings(ESDBRequestItemType.PAGE, m_pageRequestItems, m_pageBlocks);
			if (m_pageBlocks.Count > 0)
			{
				// m_DP comes from the first page block only.
				m_DP = ((SDBRequestBlock)m_pageBlocks[0]).dimension;
			}
			else
			{
				m_DP = 0;
			}

			// lines

			UpdateRequestItemsIndexes(m_lineRequestItems);
			foreach (SDBRequestItem iRequestItem in m_lineRequestItems)
			{
				UpdateUsedVariables(iRequestItem);
				iRequestItem.Check();
				foreach (SDBRequestItem kRequestItem in iRequestItem.children)
				{
					kRequestItem.Check();
				}
			}

			BuildStrings(ESDBRequestItemType.LINE, m_lineRequestItems, m_lineBlocks);

			// columns

			UpdateRequestItemsIndexes(m_columnRequestItems);
			foreach (SDBRequestItem iRequestItem in m_columnRequestItems)
			{
				UpdateUsedVariables(iRequestItem);
				iRequestItem.Check();
				foreach (SDBRequestItem kRequestItem in iRequestItem.children)
				{
					kRequestItem.Check();
				}
			}

			BuildStrings(ESDBRequestItemType.COLUMN, m_columnRequestItems, m_columnBlocks);

			// computing the main total length and data
			// N_T is used in the formulaes for N_B
			m_NT = Max4(m_NS, m_NPT, m_NCT, m_NLT);
			// m_DUP is the larger of the universe and page dimensions, and a value above 1 makes
			// Execute() process each occurrence separately.
			m_DUP = m_DU < m_DP ? m_DP : m_DU;
			m_MULT = m_DUP > 1 ? 1 : 0;

			// sizing question cells
			m_NB = new int[m_columnBlocks.Count, m_lineBlocks.Count];
			m_DB = new int[m_columnBlocks.Count, m_lineBlocks.Count];
			for (int bc = 0; bc < m_columnBlocks.Count; bc++)
			{
				SDBRequestBlock colb = (SDBRequestBlock)m_columnBlocks[bc];
				for (int bl = 0; bl < m_lineBlocks.Count; bl++)
				{
					SDBRequestBlock lb = (SDBRequestBlock)m_lineBlocks[bl];
					m_NB[bc, bl] = Max4(m_NS, m_NPT, lb.NB, colb.NB);
					m_DB[bc, bl] = Max4(m_DU, m_DP, lb.DB, colb.DB);
				}
			}
		}

		public int Max4(int v1, int v2, int v3, int v4)
		{
			int m = v1;
			m = (m < v2) ? v2 : m;
			m = (m < v3) ? v3 : m;
			m = (m < v4) ? v4 : m;
			return m;
		}

		/// <summary>
		/// Rebuilds one axis without a full Check, refreshing its length and its NB maximum as
		/// well.
		/// </summary>
		public int BuildPageStrings()
		{
			BuildStrings(ESDBRequestItemType.PAGE, m_pageRequestItems, m_pageBlocks);
			return m_pageLength;
		}

		public int BuildColumnStrings()
		{
			BuildStrings(ESDBRequestItemType.COLUMN, m_columnRequestItems, m_columnBlocks);
			return m_columnLength;
		}

		public int BuildLineStrings()
		{
			BuildStrings(ESDBRequestItemType.LINE, m_lineRequestItems, m_lineBlocks);
			return m_lineLength;
		}

		/// <summary>
		/// Walks the universe tree: identifier leaves are checked and bound, and every other node
		/// recurses into both operands.
		/// </summary>
		public void CheckUniverseOperator(SDBOperator op)
		{
			if (op != null)
			{
				if (op.type == EOPERATOR.ID)
				{
					string value = ((SDBOperatorID)op).vname;
					string variableName = "";
					int occurence = -1;
					int subOccurence = -1;
					SDBVariable.ParseArraySyntax(value, ref variableName, ref occurence, ref subOccurence);

					SDBVariable variable = study.GetVariable(variableName);
					UpdateUsedVariables(variable);

					// A universe variable must be of BASE type; a multi-occurrence one used
					// without a sub-occurrence fixes the request dimension, and later such
					// variables must have the same dimension.
					if (variable != null)
					{
						if (variable.type != EVariableType.BASE)
						{
							this.study.AddError(op.start, op.end, this, EErrorType.REQUESTUNIVERSE, "Study.Errors.InvalidUniverseVariableType", new string[] { op.start.ToString() });
						}
						else if (subOccurence < 1 && variable.dimension > 1)
						{
							// set the request dimension
							if (this.dimension == null)
							{
								// The first such variable creates a COLUMN item naming it as the
								// request dimension.
								this.dimension = new SDBRequestItem(this, ESDBRequestItemType.COLUMN);
								this.dimension.variable = variable.name;
							}
							else
							{
								UpdateUsedVariables( this.dimension );
								SDBVariable vdimension = this.study.GetVariable(this.dimension.variable);
								if (vdimension != null && vdimension.dimension != variable.dimension)
								{
									this.study.AddError(op.start, op.end, this, EErrorType.REQUESTUNIVERSE, "Study.Errors.InvalidDimension");
								}
							}
						}
						((SDBOperatorID)op).variable = variable;

						// set sizing variables

						if (m_NU < variable.level)
						{
							m_NU = variable.level;
						}
						if (m_DU < variable.dimension)
						{
							m_DU = variable.dimension;
						}
					}
					else
					{
						this.study.AddError(op.start, op.end, this, EErrorType.REQUESTUNIVERSE, "Study.Errors.InvalidUniverseVariable", new string[] { op.start.ToString() });
					}
				}
				else
				{
					CheckUniverseOperator(op.lo);
					CheckUniverseOperator(op.ro);
				}
			}
		}

		/*
		 * Build the set of SDBRequestStrings for the specified RequestItems list.
		 */
		public SDBRequestBlock BuildStrings1(SDBRequestBlock vBlock, SDBRequestItem r1, SDBVariable v1, SDBModel template1, ArrayList strings)
		{
			// For each usable child (not dynamic, with a known variable and model), one block per
			// child occurrence when it expands, else one block, filled with the cross product of
			// outer and inner model items. c is the one-based outer item index that all inner
			// items share; for example, 2 outer items and 3 inner give 6 strings with c =
			// 1,1,1,2,2,2. The weight is the child variable when the inner item is W, else the
			// outer variable when the outer item is W; both being W is reported as an error. The
			// last block created is returned.
			int c = 0;
			int totalc = 0;
			if (r1.children.Count > 0)
			{
				foreach (SDBRequestItem r2 in r1.children)
				{
					if (!r2.dynamic)
					{
						SDBVariable v2 = study.GetVariable(r2.variable);
						SDBModel template2 = null;
						template2 = study.GetModel(r2.template);
						if (v2 != null && template2 != null)
						{
							if (r2.expand && v2.dimension > 1)
							{
								foreach (SDBOccurence v2o in v2.occurences)
								{
									c = 0;
									vBlock = NewBlock(strings, r1, v1, r2, v2o);
									foreach (SDBModelItem M1 in template1.Items)
									{
										c++;
										SDBVariable W = M1.option == EModelItemOption.W ? v1 : null;
										foreach (SDBModelItem M2 in template2.Items)
										{
											if (M1.option == EModelItemOption.W
												&& M2.option == EModelItemOption.W)
											{
												this.study.AddError(0, 0, r2, "Study.Errors.InvalidWeighting");
											}
											vBlock.AddString(c, M1, M2, M2.option == EModelItemOption.W ? v2 : W);
											++totalc;
										}
									}
								}
							}
							else
							{
								c = 0;
								vBlock = NewBlock(strings, r1, v1, r2, v2);
								foreach (SDBModelItem M1 in template1.Items)
								{
									c++;
									SDBVariable W = M1.option == EModelItemOption.W ? v1 : null;
									foreach (SDBModelItem M2 in template2.Items)
									{
										if (M1.option == EModelItemOption.W
											&& M2.option == EModelItemOption.W)
										{
											this.study.AddError(0, 0, r1, "Study.Errors.InvalidWeighting");
										}
										vBlock.AddString(c, M1, M2, M2.option == EModelItemOption.W ? v2 : W);
										++totalc;
									}
								}
							}
						}
					}
				}
			}

			// No string came from children, either because there were none or none was usable, so
			// one block without a second variable gets one string per non-W outer item, and W
			// items are reported as errors.
			if (totalc == 0)
			{
				c = 0;
				vBlock = NewBlock(strings, r1, v1, null, null);
				SDBVariable V2 = null;
				foreach (SDBModelItem M1 in template1.Items)
				{
					if (M1.option != EModelItemOption.W)
					{
						c++;
						vBlock.AddString(c, M1, (SDBModelItem)null, V2);
					}
					else
					{
						this.study.AddError(0, 0, r1, "Study.Errors.InvalidWeighting");
					}
				}
			}

			return vBlock;
		}

		/// <summary>
		/// The block is given the current list count, i.e. the position it takes once added.
		/// </summary>
		public SDBRequestBlock NewBlock(ArrayList strings, SDBRequestItem R1, SDBVariable V1, SDBRequestItem R2, SDBVariable V2)
		{
			SDBRequestBlock vBlock = new SDBRequestBlock(strings.Count, R1, V1, R2, V2);
			strings.Add(vBlock);
			return vBlock;
		}

		/// <summary>
		/// Cells of an axis: the sum of L1*L2 over every string. Example: strings 3x1 and 1x4 give
		/// 7.
		/// </summary>
		public int GetBlocksTotalLength(ArrayList blocks)
		{
			int len = 0;
			foreach (SDBRequestBlock vBlock in blocks)
			{
				foreach (SDBRequestString rs in vBlock.strings)
				{
					len += rs.L1 * rs.L2;
				}
			}
			return len;
		}

		/// <summary>
		/// Only top-level items are walked here, since children are expanded by BuildStrings1; an
		/// expanding multi-occurrence variable yields one pass per occurrence.
		/// </summary>
		public void BuildStrings(ESDBRequestItemType type, ArrayList items, ArrayList strings)
		{
			SDBVariable variable;
			SDBModel tpl;
			SDBRequestBlock vBlock = null;
			strings.Clear();

			foreach (SDBRequestItem item in items)
			{
				if (!item.dynamic)
				{
					variable = study.GetVariable(item.variable);
					tpl = null;
					tpl = study.GetModel(item.template);

					if (variable != null && tpl != null)
					{
						if (item.expand && variable.dimension > 1)
						{
							foreach (SDBOccurence o in variable.occurences)
							{
								vBlock = BuildStrings1(vBlock, item, o, tpl, strings);
							}
						}
						else
						{
							vBlock = BuildStrings1(vBlock, item, variable, tpl, strings);
						}
					}
				}
			}

			// if nothing specified, produce something anyway
			if (strings.Count == 0)
			{
				vBlock = NewBlock(strings, null, null, null, null);
				vBlock.AddString(1, null, null, null);
			}

			// The axis type selects which NB maximum and length are refreshed.
			switch (type)
			{
				case ESDBRequestItemType.COLUMN: m_NCT = ComputeRequestStringsData(type, strings); m_columnLength = GetBlocksTotalLength(strings); break;
				case ESDBRequestItemType.LINE: m_NLT = ComputeRequestStringsData(type, strings); m_lineLength = GetBlocksTotalLength(strings); break;
				case ESDBRequestItemType.PAGE: m_NPT = ComputeRequestStringsData(type, strings); m_pageLength = GetBlocksTotalLength(strings); break;
			}
		}

		/// <summary>
		/// Lines are numbered one-based, a parent before its children. Example: A with children A1
		/// and A2, then B, gives A=1, A1=2, A2=3, B=4; 0 or a line past the end gives null.
		/// </summary>
		public SDBRequestItem GetRequestItemByLine(ESDBRequestItemType type, int lbase)
		{
			ArrayList items = this.GetList(type);
			int i = 0;
			foreach (SDBRequestItem iRequestItem in items)
			{
				++i;
				if (i == lbase)
				{
					return iRequestItem;
				}
				foreach (SDBRequestItem kRequestItem in iRequestItem.children)
				{
					++i;
					if (i == lbase)
					{
						return kRequestItem;
					}
				}
			}
			return null;
		}

		public SDBRequestBlock GetRequestBlockByLine(ArrayList blocks, int lbase)
		{
			int i = 0;
			SDBRequestItem lastR1 = null;
			foreach (SDBRequestBlock vBlock in blocks)
			{
				if(lastR1 != vBlock.R1)
				{
					lastR1 = vBlock.R1;
					++i;
					if (i == lbase)
					{
						return vBlock;
					}
					if(vBlock.V2 != null)
					{
						++i;
						if (i == lbase)
						{
							return vBlock;
						}
					}
				}
				else
				{
					++i;
					if (lbase == i)
						return vBlock;
				}
			}
			return null;
		}

		public int GetRequestItemLine(SDBRequestItem requestItem)
		{
			ArrayList items = this.GetList(requestItem.type);
			int number = requestItem.number;
			int i = 0;
			foreach (SDBRequestItem item in items)
			{
				if (item.number < number)
				{
					i += 1 + item.children.Count;
				}
				else if (item.number == number)
				{
					return i + 1;
				}
			}
			return i;
		}

		/**
		 * Set up the indexes used to fill the cube
		 * during the run. This method is crucial for
		 * performances
		 */
		public int ComputeRequestStringsData(ESDBRequestItemType type, ArrayList strings)
		{
			// Strings in a block that share E1 form a group laid out as L1 rows; each group starts
			// where the previous one ended and each member is shifted by the L2 widths before it.
			// The row stride ds is only known once the group ends, so members wait in
			// repeatedRequestStrings and are finished together. Example: a group starting at 10
			// with strings 2x3 and 2x1 gives dech 10 and 13, ds 4, and the next group starts at
			// 18.
			ArrayList repeatedRequestStrings = new ArrayList();
			int dech = 0;// the absolute histogram cell index for the previous group
			int ds = 0;
			int itemsCount = 0; // Number of items defered by the index...
			int lastE1 = int.MinValue; // Last starting index for the group
			int NL = 0;
			int ilbase = 0;
			int NT = 0;

			foreach (SDBRequestBlock vBlock in strings)
			{

				// Beginning of the block index first value is 0
				lastE1 = int.MinValue;
				// ilbase counts the strings of earlier blocks and becomes the block's index.
				ilbase += itemsCount;
				itemsCount = 0;
				if (vBlock.NB > NT)
					NT = vBlock.NB;

				// Parcourt de the request items
				vBlock.index = ilbase;
				foreach (SDBRequestString rs in vBlock.strings)
				{
					// when adding a new group
					// we need to set the indexes registered with that group 
					// because the NL is actually known
					if (rs.E1 != lastE1)
					{
						foreach (SDBRequestString rs2 in repeatedRequestStrings)
						{
							rs2.ds = ds;
							rs2.BuildAllIndices();
						}
						repeatedRequestStrings.Clear();

						lastE1 = rs.E1;
						ds = rs.L2;

						// add all lengths
						dech += NL;
						NL = rs.L1 * rs.L2;
						rs.dech = dech;
					}
					else
					{
						rs.dech = dech + ds;
						ds += rs.L2;
						NL += rs.L1 * rs.L2;
					}
					repeatedRequestStrings.Add(rs);

					// A base through another line is used when the child (R2) or a single-variable
					// top-level item (R1) has an lbase; the string at that line's block is found
					// and matched to this string's model item.
					if (vBlock.V2 != null && vBlock.R2 != null && vBlock.R2.lbase > 0
						|| vBlock.V1 != null && vBlock.V2 == null && vBlock.R1 != null && vBlock.R1.lbase > 0)
					{
						SDBRequestItem refItem = null;
						if (vBlock.R2 != null && vBlock.R2.lbase > 0)
						{
							refItem = vBlock.R2;
							SDBRequestBlock refBlock = GetRequestBlockByLine(strings, refItem.lbase);
							if (refBlock.V2 == null)
							{
								// A BASE variable's block has one base string; otherwise the model
								// item's lbase picks the string, and this copy gets ds 0 so its
								// indices are rebuilt on their own.
								if (refBlock.V1.type == EVariableType.BASE)
								{
									rs.rsBase = (SDBRequestString)refBlock.strings[0];
								}
								else if (rs.MI1.lbase > 0)
								{
									rs.rsBase = new SDBRequestString((SDBRequestString)refBlock.strings[rs.MI1.lbase - 1]);
									rs.rsBase.ds = 0;
									rs.rsBase.BuildAllIndices();
								}
							}
							else if (refBlock.V2.type == EVariableType.BASE)
							{
								rs.rsBase = (SDBRequestString)refBlock.strings[rs.MI1.number - 1];
							}
							else if (rs.MI2.lbase > 0)
							{
								SDBModel tpl = folder.study.GetModel(refBlock.R2.template);
								if (tpl != null)
								{
									// Strings of a two-variable block are laid out outer item by
									// inner item. Example: 3 inner items, outer number 2 and inner
									// lbase 1 give index 3.
									rs.rsBase = (SDBRequestString)refBlock.strings[(rs.MI1.number - 1) * tpl.Items.Count + rs.MI2.lbase - 1];
								}
							}
						}
						else if (vBlock.R1 != null && vBlock.R1.lbase > 0)
						{
							refItem = vBlock.R1;
							SDBRequestBlock refBlock = GetRequestBlockByLine(strings, refItem.lbase);
							if (refBlock.V1.type == EVariableType.BASE)
							{
								rs.rsBase = (SDBRequestString)refBlock.strings[0];
							}
							else if (rs.MI1.lbase > 0)
							{
								rs.rsBase = (SDBRequestString)refBlock.strings[rs.MI1.lbase - 1];
							}
						}
					}
					else
					{
						// Otherwise the base is a sibling string in the same block, found relative
						// to this one. Example: at string 5 with a model item numbered 3 whose
						// lbase is 1, the base is string 5 + (1 - 3) = 3.
						SDBModelItem m = null;
						if (rs.MI2 != null)
						{
							m = rs.MI2;
						}
						else
						{
							m = rs.MI1;
						}
						if (m != null && m.lbase > 0)
						{
							rs.rsBase = (SDBRequestString)vBlock.strings[itemsCount + (m.lbase - m.number)];
						}
					}
					itemsCount++;
				}

			}
			// complete the indexes for the last group
			foreach (SDBRequestString rs in repeatedRequestStrings)
			{
				rs.ds = ds;
				rs.BuildAllIndices();
			}
			// Returns the largest block NB on this axis, which Check stores as that axis's NB
			// maximum.
			return NT;
		}

		public bool InUniverse()
		{
			return this.m_universeOP == null || m_universeOP.Check();
		}

		/// <summary>
		/// Needs a parsed universe; Execute() only calls it when m_DU exceeds 1, and only
		/// CheckUniverseOperator raises m_DU, while walking a non-null tree.
		/// </summary>
		public bool InUniverse(int occurence)
		{
			return this.m_universeOP.Check(occurence);
		}

		public bool InPopulation()
		{
			return m_populationFilter == null || m_populationFilter.Apply();
		}

		public bool InPopulation(int occurence)
		{
			return m_populationFilter == null || m_populationFilter.Apply(occurence);
		}

		public void Execute(ArrayList dataFile, string title = "")
		{
			// Resets the run state and the median lists, then blocks in the modal run dialog.
			m_dataFile = dataFile;
			m_canceled = false;
			m_started = false;
			m_running = true;
			m_processed = 0;

			m_weights = null;
			m_sumWeights = null;
			m_weightsIndex = null;

			FRequestExecutionDlg dlg = new FRequestExecutionDlg(this, title);
			dlg.ShowDialog();
			// The dialog closes once the run has stopped, also when it failed before its end.
			m_running = false;
		}

		/// <summary>
		/// Keeps the first variable found for each name.
		/// </summary>
		protected void GetReferencedVariables(ArrayList from, Hashtable variablesHT)
		{
			foreach (SDBRequestBlock vBlock in from)
			{
				if (vBlock.V1 != null && !variablesHT.ContainsKey(vBlock.V1.name))
				{
					variablesHT.Add(vBlock.V1.name, vBlock.V1);
				}
				if (vBlock.V2 != null && !variablesHT.ContainsKey(vBlock.V2.name))
				{
					variablesHT.Add(vBlock.V2.name, vBlock.V2);
				}
			}
		}

		/// <summary>
		/// Collects the distinct variables of all three axes plus the population filter's variable;
		/// the order follows the Hashtable, not the axes.
		/// </summary>
		public void GetReferencedVariables(ArrayList variables)
		{
			variables.Clear();

			// Build the list of variables.
			Hashtable variablesHT = new Hashtable();
			GetReferencedVariables(m_lineBlocks, variablesHT);
			GetReferencedVariables(m_columnBlocks, variablesHT);
			GetReferencedVariables(m_pageBlocks, variablesHT);
			if (m_populationFilter != null && !variablesHT.ContainsKey(m_populationFilter.Variable.name))
			{
				variablesHT.Add(m_populationFilter.Variable.name, m_populationFilter.Variable);
			}

			foreach (SDBVariable variable in variablesHT.Values)
			{
				variables.Add(variable);
			}
		}

		/// <summary>
		/// Needs a prior Check: the cube is sized from the three axis lengths and records are
		/// routed by the blocks and sizing values it built. A new zeroed cube replaces any earlier
		/// one.
		/// </summary>
		public void Execute()
		{
			m_running = true;
			m_started = true;
			m_cube = new double[m_pageLength, m_columnLength, m_lineLength, 3];
			m_cube.Initialize();
			int NT = 0;

			SDBStudy study = m_folder.study;
			// With null the reader restores every variable rather than only the used ones.
			Hashtable usedVariables = study.RestoreUsedVariablesOnly ? m_usedVariables : null;
			study.ResetScripts();
			study.RunBeginScripts();
			study.OpenUsedLinks();
			foreach (string strFileName in study.dataFiles)
			{
				SDBDataReader sr = null;

				sr = SDBDataReader.GetStream(study, strFileName, true,  usedVariables );
				if (sr != null)
				{
					// The cancel flag is tested after each read, so at most the record just read
					// is skipped.
					while (sr.Read() && !m_canceled)
					{
						++m_processed;
						NT = study.NQ;
						// Only records whose study.NQ lies between m_NS and m_NT are processed.
						if (NT >= m_NS && NT <= this.m_NT)
						{
							// With a single-occurrence universe the record is tested once and,
							// when m_MULT is set, processed once per page occurrence; with a
							// multi-occurrence universe each occurrence is tested on its own.
							if (m_DU == 1)
							{
								if (InUniverse() && InPopulation())
								{
									if (m_MULT == 1)
									{
										for (int i = 0; i < m_DUP; i++)
										{
											ProcessEntries(i);
										}
									}
									else
									{
										ProcessEntries(-1);
									}
								}
							}
							else
							{
								for (int i = 0; i < m_DUP; i++)
								{
									if (InUniverse(i) && InPopulation(i))
									{
										ProcessEntries(i);
									}
								}
							}
						}
					}
				}

				if (sr != null) sr.Close();

			}

			study.CloseUsedLinks();

			try
			{
				// Medians come first because their cells hold list indexes in slot 0 until
				// replaced; an exception in any step is shown in a message box and the steps after
				// it, including the save, are skipped.
				ProcessMedians();
				ProcessPercentages();
				ProcessMNB();
				SaveCubeToFile();
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
			}
			m_running = false;

		}

		/// <summary>
		/// A variable with no base variable is always eligible. One with a base is eligible when
		/// the base has more occurrences or a higher level than the variable, or else when the
		/// base's given occurrence is not NA.
		/// </summary>
		public bool BlockEligible(SDBVariable v1, SDBVariable v2, int occurence)
		{
			SDBVariable bv1 = (v1 != null) ? v1.baseVariable : null;
			SDBVariable bv2 = (v2 != null) ? v2.baseVariable : null;

			bool blockEligibleV1 = (v1 == null || bv1 == null
				|| bv1 != null && (bv1.dimension > v1.dimension
					|| bv1.level > v1.level
					|| !(bv1.GetOccurence(occurence).NA)));

			bool blockEligibleV2 = (v2 == null || bv2 == null
				|| bv2 != null && (bv2.dimension > v2.dimension
					|| bv2.level > v2.level
					|| !(bv2.GetOccurence(occurence).NA)));
			return blockEligibleV1 && blockEligibleV2;
		}
		/// <summary>
		/// Refreshes the eligible blocks and their cell indices on the line, column and page axes,
		/// then Dispatch combines them.
		/// </summary>
		public void ProcessEntries(int occurence)
		{
			ProcessEntries(m_eligibleLineBlocks, m_lineBlocks, occurence);
			ProcessEntries(m_eligibleColumnBlocks, m_columnBlocks, occurence);
			ProcessEntries(m_eligiblePageBlocks, m_pageBlocks, occurence);

			Dispatch(occurence);
		}
		/// <summary>
		/// With m_MULT set, each block is evaluated at the passed occurrence; otherwise a
		/// multi-occurrence block loops over its own occurrences and ignores the argument, and a
		/// single one uses the whole variables with occurrence -1.
		/// </summary>
		public void ProcessEntries(ArrayList eligibleBlocks, ArrayList blocks, int occurence)
		{
			SDBVariable V1, V2;

			eligibleBlocks.Clear();
			// Then prepare the indices for the dispatch of the values

			foreach (SDBRequestBlock vBlock in blocks)
			{
				ClearIndices(vBlock);
				bool eligible = true;

				if (m_MULT == 1)
				{ // Universe Output
					V1 = vBlock.V1 != null ? vBlock.V1.GetOccurence(occurence) : null;
					V2 = vBlock.V2 != null ? vBlock.V2.GetOccurence(occurence) : null;

					// Set the indexes depending on the occurence of the different variables
					if (BlockEligible(vBlock.V1, vBlock.V2, occurence))
					{
						// The eligible flag adds the block to the list once, even when several
						// occurrences qualify.
						if (eligible)
						{
							eligibleBlocks.Add(vBlock);
							eligible = false;
						}
						ProcessBlock(vBlock, occurence, V1, V2);
					}
				}
				else
				{
					if (vBlock.dimension > 1)
					{
						int dimension = vBlock.dimension;
						for (int i = 0; i < dimension; i++)
						{
							V1 = vBlock.V1 != null ? vBlock.V1.GetOccurence(i) : null;
							V2 = vBlock.V2 != null ? vBlock.V2.GetOccurence(i) : null;

							if (BlockEligible(vBlock.V1, vBlock.V2, i))
							{
								if (eligible)
								{
									eligibleBlocks.Add(vBlock);
									eligible = false;
								}
								ProcessBlock(vBlock, i, V1, V2);
							}
						}
					}
					else
					{
						if (BlockEligible(vBlock.V1, vBlock.V2, occurence))
						{
							eligibleBlocks.Add(vBlock);
							ProcessBlock(vBlock, -1, vBlock.V1, vBlock.V2);
						}
					}
				}
			}
		}

		public void ClearIndices(SDBRequestBlock block)
		{
			foreach (SDBRequestString rs in block.strings)
			{
				rs.ClearIndices();
			}
		}

		/// <summary>
		/// Each string records its cell indices for this occurrence in IC, keyed by occurrence, and
		/// Dispatch reads them back.
		/// </summary>
		public void ProcessBlock(SDBRequestBlock block, int occurence, SDBVariable v1, SDBVariable v2)
		{
			// prepare the indices
			foreach (SDBRequestString rs in block.strings)
			{
				rs.BuildIndices(occurence, v1, v2);
			}
		}

		/// <summary>
		/// Forms every combination of page, column and line cells among the eligible blocks and
		/// passes each one to DispatchValue.
		/// </summary>
		public void Dispatch(int occurence)
		{
			/* for each P string compute the box height
			 * then for each value found in V1
			 * call C = V1.value
			 * L = V2.value
			 * tC = C=-1?C.pSize sinon sum(DB.value)
			 * tL = L=-1?L.pSize sinon 1
			 * c += NB.value *tC
			 * l add NB.value *tC *tL
			 */
			foreach (SDBRequestBlock vBlockp in m_eligiblePageBlocks)
			{
				foreach (SDBRequestString rp in vBlockp.strings)
				{
					foreach (int op in rp.IC.Keys)
					{
						foreach (int ip in (ArrayList)rp.IC[op])
						{
							foreach (SDBRequestBlock vBlockc in m_eligibleColumnBlocks)
							{
								foreach (SDBRequestBlock vBlockl in m_eligibleLineBlocks)
								{
									// A column/line block pair takes the record only when the
									// record's NQ equals the pair's sized value.
									if (study.NQ == m_NB[vBlockc.number, vBlockl.number])
									{
										foreach (SDBRequestString rc in vBlockc.strings)
										{
											foreach (int oc in rc.IC.Keys)
											{
												foreach (int ic in (ArrayList)rc.IC[oc])
												{
													foreach (SDBRequestString rl in vBlockl.strings)
													{
														// A column occurrence of -1 combines with every line
														// occurrence; otherwise only line cells of the same
														// occurrence are used, falling back to the line's -1
														// entry.
														if (oc == -1)
														{
															foreach (int ol in rl.IC.Keys)
															{
																foreach (int il in (ArrayList)rl.IC[ol])
																{
																	DispatchValue(rp, op, ip, rc, oc, ic, rl, ol, il);
																}
															}
														}
														else
														{
															ArrayList ls = (ArrayList)rl.IC[oc];
															if (ls == null)
															{
																ls = (ArrayList)rl.IC[-1];
															}
															if (ls != null)
															{
																foreach (int il in ls)
																{
																	DispatchValue(rp, op, ip, rc, oc, ic, rl, oc, il);
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads the format SaveCubeToFile writes: three Int32 lengths, then doubles in page,
		/// column, line, slot order. The lengths replace the ones Check computed.
		/// </summary>
		public bool LoadCubeFromFile()
		{
			if (!m_saveCubeEnabled || m_running)
			{
				// When saving is disabled, or while the request runs (the viewer is rebuilt when the
				// run's dialog disables its window), only the cube already in memory can be used.
				return m_cube != null;
			}
			FileStream fs = null;
			BinaryReader reader = null;

			// The old cube is dropped and a collection requested so its memory can be reclaimed
			// before the new array is allocated; a failed read logs and returns false, and the old
			// cube is not restored.
			if (m_cube != null)
			{
				m_cube = null;
				GC.Collect();
			}

			try
			{
				fs = new FileStream(m_cubeStorageFile, FileMode.Open);
				reader = new BinaryReader(fs);
				m_pageLength = reader.ReadInt32();
				m_columnLength = reader.ReadInt32();
				m_lineLength = reader.ReadInt32();

				m_cube = new double[m_pageLength, m_columnLength, m_lineLength, 3];

				for (int pc = 0; pc < m_pageLength; pc++)
				{
					for (int cc = 0; cc < m_columnLength; cc++)
					{
						for (int lc = 0; lc < m_lineLength; lc++)
						{
							for (int tc = 0; tc < 3; tc++)
							{
								m_cube[pc, cc, lc, tc] = reader.ReadDouble();
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				Logger.Error(e.ToString());
				return false;
			}
			finally
			{
				if (reader != null)
					reader.Close();
				if (fs != null)
					fs.Close();
			}
			return true;
		}

		/// <summary>
		/// File name "T" + study number + encoded folder title + encoded request title + ".raw" in
		/// the study repository; two requests with the same folder title and title share one file.
		/// </summary>
		private String CubeFileName()
		{
			String fileName = String.Format("T{0}_{1}_{2}.raw"
				, m_folder.study.number
				, SDBStreamReader.EncodeToFileName( this.m_folder.title)
				, SDBStreamReader.EncodeToFileName( this.m_title)
				);
			String filePath = Path.Combine(m_folder.study.repository, fileName);
			return filePath;
		}

		/// <summary>
		/// FileMode.Create replaces an existing file; the path is stored first so ToXML records it
		/// even when the write then fails and is only logged.
		/// </summary>
		public void SaveCubeToFile()
		{
			if (!m_saveCubeEnabled)
			{
				return;
			}
			FileStream fs = null;
			BinaryWriter writer = null;
			try
			{
				m_cubeStorageFile = CubeFileName();
				fs = new FileStream(m_cubeStorageFile, FileMode.Create);
				writer = new BinaryWriter(fs);
				writer.Write(m_pageLength);
				writer.Write(m_columnLength);
				writer.Write(m_lineLength);

				for (int pc = 0; pc < m_pageLength; pc++)
				{
					for (int cc = 0; cc < m_columnLength; cc++)
					{
						for (int lc = 0; lc < m_lineLength; lc++)
						{
							for (int tc = 0; tc < 3; tc++)
							{
								writer.Write(m_cube[pc, cc, lc, tc]);
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				Logger.Error(e.ToString());
				return;
			}
			finally
			{
				if (writer != null)
					writer.Close();
				if (fs != null)
					fs.Close();
			}
		}

		/// <summary>
		/// Writes one HTML table per page label to the desktop, named folder title, request title,
		/// ".htm". Its header rows give column variable names spanning their block widths, then
		/// group labels spanning ds, then column labels; each line row shows the three slots of
		/// every column cell.
		/// </summary>
		public void SaveCubeToHTML()
		{
			String desktop = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			TextWriter tw = new StreamWriter(desktop + "\\" + folder.title + "." + title + ".htm");
			try
			{
				ArrayList pageLabels = new ArrayList();
				ArrayList columnLabels = new ArrayList();
				ArrayList lineLabels = new ArrayList();

				ExpandLabels(m_pageBlocks, pageLabels);
				ExpandLabels(m_columnBlocks, columnLabels);
				ExpandLabels(m_lineBlocks, lineLabels);

				tw.WriteLine("<html><body>");
				int nrpc = 0;
				foreach (object[] ppgc in pageLabels)
				{
					tw.WriteLine("Page = {0}/{1}", ppgc[0], ppgc[1]);
					tw.WriteLine("<table border=1>");

					// Line of column variables
					tw.WriteLine("<tr><td></td><td></td>");
					foreach (SDBRequestBlock rcb in m_columnBlocks)
					{
						int cllength = 0;
						foreach (SDBRequestString rs in rcb.strings)
						{
							cllength += rs.L1 * rs.L2;
						}
						tw.WriteLine("<TD colspan={0}>{1}</td>", cllength, rcb.V1 != null ? rcb.V1.name : "");
					}
					tw.WriteLine("</tr>");
					// Line of column strings
					tw.WriteLine("<tr><td></td><td></td>");
					// nrc steps by the group width ds, so each group label is the label of its
					// first column.
					int nrc = 0;
					foreach (SDBRequestBlock rcb in m_columnBlocks)
					{
						int lastE1 = int.MinValue;
						foreach (SDBRequestString rcs in rcb.strings)
						{
							if (lastE1 != rcs.E1)
							{
								for (int i = 0; i < rcs.L1; i++)
								{
									if (nrc < columnLabels.Count)
									{
										tw.WriteLine("<TD colspan={0}>{1}</td>", rcs.ds, ((object[])columnLabels[nrc])[0]);
									}
									else
									{
										tw.WriteLine("<TD colspan={0}>{1}</td>", rcs.ds, "@");
									}
									nrc += rcs.ds;
								}
								lastE1 = rcs.E1;
							}
						}
					}
					tw.WriteLine("</tr>");

					// Line of column strings
					tw.WriteLine("<tr><td></td><td></td>");
					foreach (object[] prcb in columnLabels)
					{
						tw.WriteLine("<td>{0}</td>", prcb[1]);
					}
					tw.WriteLine("</tr>");

					int nrlc = 0;
					foreach (object[] lbl in lineLabels)
					{
						tw.WriteLine("<tr>");
						tw.WriteLine("<td>{0}</td><td>{1}</td>", lbl[0], lbl[1]);
						for (int nrcc = 0; nrcc < m_columnLength; nrcc++)
						{
							tw.WriteLine("<td>{0}/{1}/{2}</td>",
								m_cube[nrpc, nrcc, nrlc, 0].ToString("F"),
								m_cube[nrpc, nrcc, nrlc, 1].ToString("F"),
								m_cube[nrpc, nrcc, nrlc, 2].ToString("F"));
						}
						tw.WriteLine("</tr>");
						nrlc++;
					}
					nrpc++;
					tw.WriteLine("</table><br>");
				}
				tw.WriteLine("</body></html>");
			}
			finally
			{
				if (tw != null) tw.Dispose();
			}

		}
		/// <summary>
		/// The weight comes from the column string, then the line, then the page, then the request
		/// default; a string marked NW does not give its own weight.
		/// </summary>
		private SDBVariable GetWeight(SDBRequestString rc, SDBRequestString rl, SDBRequestString rp)
		{
			if (rc != null && !rc.NW && rc.Weight != null)
			{
				return rc.Weight;
			}
			if (rl != null && !rl.NW && rl.Weight != null)
			{
				return rl.Weight;
			}
			if (rp != null && !rp.NW && rp.Weight != null)
			{
				return rp.Weight;
			}
			return m_vDefaultWeighting;
		}

		/// <summary>
		/// A record is dropped when its weight is NA, unless some string is marked NW. When none of
		/// the three strings carries a statistic option, slot 0 gains the weight, or 1 when there
		/// is no weight or any string is NW.
		/// </summary>
		public void DispatchValue(SDBRequestString rp, int op, int ip,
			SDBRequestString rc, int oc, int ic,
			SDBRequestString rl, int ol, int il)
		{
			SDBVariable vWeight = GetWeight(rc, rl, rp);

			if (vWeight != null && vWeight.NA
				&& !rp.NW && !rc.NW && !rl.NW)
			{
				return;
			}

			// use of vWeight
			double nb = 0.0;
			if (!rp.isCNTMMiMaMdNB && !rc.isCNTMMiMaMdNB && !rl.isCNTMMiMaMdNB)
			{
				if (vWeight == null || rp.NW || rc.NW || rl.NW)
				{
					nb = 1.0;
				}
				else
				{
					nb = (double)vWeight.currentValue[0];
				}
				m_cube[ip, ic, il, 0] += nb;
				// Done for plain strings; the code below handles strings with a C, NT, M, Mi, Ma,
				// Md or NB option.
				return;
			}

			// dispatch nb to the right cell.

			SDBRequestString rx = null;
			// The statistic string is taken from the column, else the line, else the page, with
			// the occurrence that came with it.
			int ox = -1;
			if (rc.isCNTMMiMaMdNB)
			{
				rx = rc;
				ox = oc;
			}
			else if (rl.isCNTMMiMaMdNB)
			{
				rx = rl;
				ox = ol;
			}
			else
			{
				rx = rp;
				ox = op;
			}

			double nbValues = 0.0;
			switch (rx.MO)
			{
				case EModelItemOption.C:
				case EModelItemOption.M:
				case EModelItemOption.Mi:
				case EModelItemOption.Ma:
				case EModelItemOption.Md:
					{
						nbValues = rx.GetQuantity(ox);
					}
					break;
				case EModelItemOption.NT:
					{
						// NT on both column and line multiplies the two value counts.
						if (rc.isNT && rl.isNT)
						{
							nbValues = rc.GetNBValues(oc) * rl.GetNBValues(ol);
						}
						else
						{
							nbValues = rx.GetNBValues(ox);
						}
					}
					break;
				case EModelItemOption.NB:
					{
						nbValues = rx.GetNBValues(ox);
					}
					break;
				default:
					{
						return;
					}
			}

			// A NaN value contributes nothing.
			if (!Double.IsNaN(nbValues))
			{
				if (vWeight == null || rp.NW || rc.NW || rl.NW)
				{
					nb = 1.0;
				}
				else
				{
					nb = (double)vWeight.currentValue[0];
				}
				switch (rx.MO)
				{
					case EModelItemOption.C:
						{
							// C and NT add the weighted value to slot 0 and the weight to slot 2.
							m_cube[ip, ic, il, 0] += nb * nbValues;
							m_cube[ip, ic, il, 2] += nb;
						}
						break;
					case EModelItemOption.NT:
						{
							m_cube[ip, ic, il, 0] += nb * nbValues;
							m_cube[ip, ic, il, 2] += nb;
						}
						break;
					case EModelItemOption.Mi:
						{
							// Slot 2 counts values, so 0 means the first value simply sets the
							// minimum; the maximum below works the same way.
							if (m_cube[ip, ic, il, 2] == 0.0)
							{
								m_cube[ip, ic, il, 0] = nbValues;
							}
							else if (nbValues < m_cube[ip, ic, il, 0])
							{
								m_cube[ip, ic, il, 0] = nbValues;
							}
							m_cube[ip, ic, il, 2] += 1.0;
						}
						break;
					case EModelItemOption.Ma:
						{
							if (m_cube[ip, ic, il, 2] == 0.0)
							{
								m_cube[ip, ic, il, 0] = nbValues;
							}
							else if (nbValues > m_cube[ip, ic, il, 0])
							{
								m_cube[ip, ic, il, 0] = nbValues;
							}
							m_cube[ip, ic, il, 2] += 1.0;
						}
						break;
					case EModelItemOption.Md:
						{
							// The lists are created on first use with a placeholder at 0, so the
							// first median cell gets index 1 and slot 0 can store it.
							if(m_weights == null)
							{
								m_weights = new List<System.Collections.Generic.SortedList<double, List<double>>>() {null};
								m_weightsIndex = new List<int[]>() { null };
								m_sumWeights = new List<double>() { double.NaN };
							}
							// Slot 0 holds the cell's list index; 0 means the cell has no list
							// yet.
							int index = (int) m_cube[ip, ic, il, 0];
							System.Collections.Generic.SortedList<double, List<double>> weights;

							if (index == 0)
							{
								index = m_weights.Count;
								m_cube[ip, ic, il, 0] = index;
								weights = new System.Collections.Generic.SortedList<double, List<double>>();
								m_weights.Add(weights);
								m_weightsIndex.Add(new int[] {ip, ic, il, index});
								m_sumWeights.Add(0.0);
							}
							else
							{
								weights = m_weights[index];
							}

							// Equal values share one key, and each occurrence of the value adds
							// its weight to that key's list.
							if(weights.ContainsKey(nbValues))
							{
								weights[nbValues].Add(nb);
							}
							else
							{
								weights.Add(nbValues, new List<double>() { nb });
							}
							m_cube[ip, ic, il, 2] += 1.0;
							m_sumWeights[index] += nb;
						}
						break;
					default:
						{
							// Other options keep the weighted sum, weighted sum of squares and
							// weight total, which ProcessMNB turns into a mean and a standard
							// deviation.
							m_cube[ip, ic, il, 0] += nb * nbValues;
							m_cube[ip, ic, il, 1] += nb * nbValues * nbValues;
							m_cube[ip, ic, il, 2] += nb;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Appends [outer label, inner label, string] rows, each E1 group giving every outer label
		/// crossed with every inner label. The inner label's string is used unless it is null, in
		/// which case the outer one is. The outer labels are read at a group's first string, while
		/// every string of the group adds inner labels. A pending group is output when the next
		/// group starts and once more after the last block.
		/// </summary>
		public void ExpandLabels(ArrayList blocks, ArrayList labels)
		{
			int i;
			int lastE1 = int.MinValue;
			ArrayList lLabels = new ArrayList();
			ArrayList cLabels = new ArrayList();

			foreach (SDBRequestBlock block in blocks)
			{
				lastE1 = int.MinValue;
				foreach (SDBRequestString rs in block.strings)
				{
					if (rs.E1 != lastE1)
					{
						// Mutliply
						foreach (object[] pLabel in lLabels)
						{
							foreach (object[] cLabel in cLabels)
							{
								labels.Add(new object[] { pLabel[0], cLabel[0], cLabel[1] != null ? cLabel[1] : pLabel[1] });
							}
						}
						lLabels.Clear();
						cLabels.Clear();

						lastE1 = rs.E1;

						if (block.V1 != null)
						{
							// D lists the variable's labels, loaded on first use and skipping
							// edition labels; LO lists the occurrence titles; any other option is
							// labelled with its own name.
							switch (rs.MO1)
							{
								case EModelItemOption.D:
									{
										if (block.V1.vLabels == null)
										{
											block.V1.vLabels = folder.study.GetLabels(block.V1.labels );
										}
										if (block.V1.vLabels != null)
										{
											foreach (SDBLabel v in block.V1.vLabels)
											{
												if (!v.edition)
												{
													lLabels.Add(new object[] { v.label, rs });
												}
											}
										}
									}
									break;
								case EModelItemOption.LO:
									{
										for (i = 0; i < block.V1.dimension; i++)
										{
											lLabels.Add(new object[] { block.V1.GetOccurence(i).title, rs });
										}
									}
									break;
								default:
									{
										lLabels.Add(new object[] { rs.MO1.ToString(), rs });
									}
									break;
							}
						}
						else
						{
							lLabels.Add(new object[] { "", null });
						}
					}

					if (block.V2 != null)
					{
						switch (rs.MO2)
						{
							case EModelItemOption.D:
								{
									if (block.V2.vLabels == null)
									{
										block.V2.vLabels = folder.study.GetLabels(block.V2.labels );
									}
									// Without labels this string adds no inner labels and the loop
									// moves to the next string.
									if (block.V2.labels == null)
									{
										continue;
									}
									if (block.V2.vLabels == null)
									{
										block.V2.vLabels = folder.study.GetLabels(block.V2.labels );
									}
									if (block.V2.vLabels == null)
									{
										continue;
									}

									foreach (SDBLabel v in block.V2.vLabels)
									{
										if (!v.edition)
										{
											cLabels.Add(new object[] { v.label, rs });
										}
									}
								}
								break;
							case EModelItemOption.LO:
								{
									for (i = 0; i < block.V2.dimension; i++)
									{
										cLabels.Add(new object[] { block.V2.GetOccurence(i).title, rs });
									}
								}
								break;
							default:
								{
									cLabels.Add(new object[] { rs.MO2.ToString(), rs });
								}
								break;
						}
					}
					else
					{
						cLabels.Add(new object[] { "", null });
					}
				}
			}
			foreach (object[] pLabel in lLabels)
			{
				foreach (object[] cLabel in cLabels)
				{
					labels.Add(new object[] { pLabel[0], cLabel[0], cLabel[1] != null ? cLabel[1] : pLabel[1] });
				}
			}
		}

		/// <summary>
		/// For each combination where an MNB string governs (column first, then line if the column
		/// string has no statistic option, then page), slot 0 becomes the mean and slot 1 the
		/// standard deviation sqrt(E[x²] - mean²). Example: values 2 and 4 with weight 1 give slot
		/// 0 = 6, slot 1 = 20, slot 2 = 2, so the mean is 3 and the deviation sqrt(10 - 9) = 1. A
		/// weight total of 0 or NaN sets slots 1 and 2 to NaN.
		/// </summary>
		public void ProcessMNB()
		{
			//
			// Iterate item requests and search for MNB tags
			// this requires to parse 3 dimensions of sizes (l, c and p)
			// 1- iterate all columns contexts
			//		for each column context
			// 2- iterate all line contexts
			//		for each line context
			// 3- iterate all page contexts
			//		for each page context
			// 4- investigate all requests items in it
			//

			foreach (SDBRequestBlock vBlockc in m_columnBlocks)
			{
				foreach (SDBRequestString rc in vBlockc.strings)
				{
					foreach (SDBRequestBlock vBlockl in m_lineBlocks)
					{
						foreach (SDBRequestString rl in vBlockl.strings)
						{
							foreach (SDBRequestBlock vBlockp in m_pageBlocks)
							{
								foreach (SDBRequestString rp in vBlockp.strings)
								{
									if (rc.isMNB
										|| !rc.isCNTMMiMaMdNB && rl.isMNB
										|| !rc.isCNTMMiMaMdNB && !rl.isCNTMMiMaMdNB && rp.isMNB
										)
									{
										foreach (int cc in rc.allCols)
										{
											foreach (int lc in rl.allCols)
											{
												foreach (int pc in rp.allCols)
												{
													double nb = m_cube[pc, cc, lc, 2];
													if (!double.IsNaN(nb) && nb != 0.0)
													{
														// average
														m_cube[pc, cc, lc, 0] = m_cube[pc, cc, lc, 0] / nb;

														// standard deviation
														m_cube[pc, cc, lc, 1] = Math.Sqrt(m_cube[pc, cc, lc, 1] / nb - m_cube[pc, cc, lc, 0] * m_cube[pc, cc, lc, 0]);
													}
													else
													{
														m_cube[pc, cc, lc, 1] = Double.NaN;
														m_cube[pc, cc, lc, 2] = Double.NaN;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Weighted median per cell: weights are added in ascending value order until the sum
		/// passes half the total. Example: values 1,2,3 of weight 1 give half 1.5, reach sum 2 at
		/// value 2 and take it; values 1,2,3,4 give half 2, reach 3 at value 3 and take (3+2)/2 =
		/// 2.5. A cell whose walk never passes half stays NaN.
		/// </summary>
		public void ProcessMedians()
		{
			if (this.m_weights == null)
				return;

			// Index 0 is the placeholder, and each stored position's last element equals its own
			// index.
			for(int index = 1; index < m_weightsIndex.Count; index++)
			{
				int[] itemPosition = m_weightsIndex[index];
				int ip = itemPosition[0];
				int ic = itemPosition[1];
				int il = itemPosition[2];
				int windex = itemPosition[3];
				double median50 = m_sumWeights[windex] / 2.0;
				double sum = double.NaN; 
				double previousKey = double.NaN;
				bool found = false;
				System.Collections.Generic.SortedList<double, List<double>> weights = m_weights[windex];
				m_cube[ip, ic, il, 0] = double.NaN;
				foreach (System.Collections.Generic.KeyValuePair<double, List<double>> kp in weights)
				{
					double key = kp.Key;
					foreach (double w in kp.Value)
					{
						if(double.IsNaN(sum))
						{
							sum = w;
							previousKey = key;
						}
						else
						{
							sum = sum + w;
						}
						if(sum > median50)
						{
							// When the sum lands exactly 0.5 above half the total the value itself
							// is the median; otherwise the midpoint with the previous value is
							// used.
							if (Math.Abs(median50 + 0.5 - sum) < 0.000001)
							{
								m_cube[ip, ic, il, 0] = key;
							}
							else
							{
								m_cube[ip, ic, il, 0] = 0.5 * (key + previousKey);
							}
							found = true;
							break;
						}
						previousKey = key;
					}
					if(found)
					{
						break;
					}
				}
			}

			// The lists are released so the next run starts without them.
			m_weights = null;
			m_weightsIndex = null;
			m_sumWeights = null;
		}

		/// <summary>
		/// Column bases write the percentage to slot 1 and line bases write it to slot 2, each as
		/// slot 0 divided by the base cell's slot 0 in the same page and the other axis's cell. The
		/// base cell is chosen per outer row when the block has a second variable and outer option
		/// D or LO, else it is the base string's first cell. Example: dech 10, ds 4, row 1, column
		/// 2 gives cell 16.
		/// </summary>
		public void ProcessPercentages()
		{
			//
			// case 1 columns require the base
			//
			foreach (SDBRequestBlock vBlockc in m_columnBlocks)
			{
				foreach (SDBRequestString rc in vBlockc.strings)
				{
					if (rc.rsBase != null)
					{
						foreach (SDBRequestBlock vBlockl in m_lineBlocks)
						{
							foreach (SDBRequestString rl in vBlockl.strings)
							{
								foreach (SDBRequestBlock vBlockp in m_pageBlocks)
								{
									foreach (SDBRequestString rp in vBlockp.strings)
									{
										// Combinations where an MNB string takes precedence are
										// skipped, so their slots keep the mean and deviation
										// ProcessMNB computes.
										if (rc.isCMiMaMd
											|| !rc.isMNB && rl.isCMiMaMd
											|| !rc.isMNB && !rl.isMNB && rp.isCMiMaMd
											|| !rc.isMNB && !rl.isMNB && !rp.isMNB
											)
										{
											if (vBlockc.V2 != null
											&& (rc.MO1 == EModelItemOption.D || rc.MO1 == EModelItemOption.LO)
											)
											{
												for (int i = 0; i < rc.L1; i++)
												{
													for (int j = 0; j < rc.L2; j++)
													{
														foreach (int pc in rp.allCols)
														{
															foreach (int lc in rl.allCols)
															{
																double nb = m_cube[pc, rc.rsBase.dech + i * rc.rsBase.ds, lc, 0];
																int cc = rc.dech + j + i * rc.ds;
																if (!double.IsNaN(nb) && nb != 0)
																{
																	m_cube[pc, cc, lc, 1] = m_cube[pc, cc, lc, 0] * 100.0 / nb;
																	// A C, Mi, Ma or Md cell that received no value is
																	// set to NaN in all three slots.
																	if (rc.isCMiMaMd && m_cube[pc, cc, lc, 2] == 0)
																	{// not used with NA
																		m_cube[pc, cc, lc, 0] = double.NaN;
																		m_cube[pc, cc, lc, 1] = double.NaN;
																		m_cube[pc, cc, lc, 2] = double.NaN;
																	}
																}
																else
																{
																	m_cube[pc, cc, lc, 1] = double.NaN;
																}
															}
														}
													}
												}
											}
											else
											{
												for (int j = 0; j < rc.L1; j++)
												{
													for (int k = 0; k < rc.L2; k++)
													{
														foreach (int pc in rp.allCols)
														{
															foreach (int lc in rl.allCols)
															{
																double nb = m_cube[pc, rc.rsBase.dech, lc, 0];
																int cc = rc.dech + k + j * rc.ds;
																if (!double.IsNaN(nb) && nb != 0)
																{
																	m_cube[pc, cc, lc, 1] = m_cube[pc, cc, lc, 0] * 100.0 / nb;
																	if (rc.isCMiMaMd && m_cube[pc, cc, lc, 2] == 0)
																	{// not used with NA
																		m_cube[pc, cc, lc, 0] = double.NaN;
																		m_cube[pc, cc, lc, 1] = double.NaN;
																		m_cube[pc, cc, lc, 2] = double.NaN;
																	}
																}
																else
																{
																	m_cube[pc, cc, lc, 1] = double.NaN;
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}

				}
			}

			//
			// Case 2: all lines have a base
			//
			foreach (SDBRequestBlock vBlockl in m_lineBlocks)
			{
				foreach (SDBRequestString rl in vBlockl.strings)
				{
					if (rl.rsBase != null)
					{
						foreach (SDBRequestBlock vBlockc in m_columnBlocks)
						{
							foreach (SDBRequestString rc in vBlockc.strings)
							{
								foreach (SDBRequestBlock vBlockp in m_pageBlocks)
								{
									foreach (SDBRequestString rp in vBlockp.strings)
									{
										if (rc.isCMiMaMd
											|| !rc.isMNB && rl.isCMiMaMd
											|| !rc.isMNB && !rl.isMNB && rp.isCMiMaMd
											|| !rc.isMNB && !rl.isMNB && !rp.isMNB
											)
										{
											if (vBlockl.V2 != null
											&& (rl.MO1 == EModelItemOption.D || rl.MO1 == EModelItemOption.LO)
											)
											{
												for (int i = 0; i < rl.L1; i++)
												{
													for (int j = 0; j < rl.L2; j++)
													{
														foreach (int pc in rp.allCols)
														{
															foreach (int cc in rc.allCols)
															{
																int lc = rl.dech + j + i * rl.ds;
																// Line percentages skip cells whose slot 0 is NaN,
																// such as medians that found no value.
																if (!double.IsNaN(m_cube[pc, cc, lc, 0]))
																{
																	double nb = m_cube[pc, cc, rl.rsBase.dech + i * rl.rsBase.ds, 0];
																	if (!double.IsNaN(nb) && nb != 0)
																	{
																		m_cube[pc, cc, lc, 2] = m_cube[pc, cc, lc, 0] * 100.0 / nb;
																	}
																	else
																	{
																		m_cube[pc, cc, lc, 2] = double.NaN;
																	}
																}
															}
														}
													}
												}
											}
											else
											{
												for (int j = 0; j < rl.L1; j++)
												{
													for (int k = 0; k < rl.L2; k++)
													{
														foreach (int pc in rp.allCols)
														{
															foreach (int cc in rc.allCols)
															{
																int lc = rl.dech + k + j * rl.ds;
																if (!double.IsNaN( m_cube[pc, cc, lc, 0]) )
																{
																	double nb = m_cube[pc, cc, rl.rsBase.dech, 0];
																	if (!double.IsNaN(nb) && nb != 0)
																	{
																		m_cube[pc, cc, lc, 2] = m_cube[pc, cc, lc, 0] * 100.0 / nb;
																	}
																	else
																	{
																		m_cube[pc, cc, lc, 2] = double.NaN;
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

		}
		/// <summary>
		/// Returns the item whose MNB option governs by the same precedence ProcessMNB uses: the
		/// column item, then the line item if the column has no statistic option, then the page
		/// item if neither has one.
		/// </summary>
		public static SDBModelItem isMNB(SDBModelItem mc, SDBModelItem ml, SDBModelItem mp)
		{
			if (mc != null && mc.isMNB)
				return mc;

			if (mc == null || !mc.isCNTMMiMaMdNB)
			{
				if (ml != null && ml.isMNB)
					return ml;
			}

			if (mc == null || !mc.isCNTMMiMaMdNB)
			{
				if (ml == null || !ml.isCNTMMiMaMdNB)
				{
					if (mp != null && mp.isMNB)
						return mp;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the first of column, line and page items for which isCNTMiMaMd is set; unlike
		/// isMNB, a statistic on one axis does not hide the next.
		/// </summary>
		public static SDBModelItem isCMiMaMd(SDBModelItem mc, SDBModelItem ml, SDBModelItem mp)
		{
			if (mc != null && mc.isCNTMiMaMd)
				return mc;

			if (ml != null && ml.isCNTMiMaMd)
				return ml;

			if (mp != null && mp.isCNTMiMaMd)
				return mp;

			return null;
		}

		public static SDBModelItem isMiMaMd(SDBModelItem mc, SDBModelItem ml, SDBModelItem mp)
		{
			if (mc != null && mc.isMiMaMd)
				return mc;

			if (ml != null && ml.isMiMaMd)
				return ml;

			if (mp != null && mp.isMiMaMd)
				return mp;

			return null;
		}

		public override string ToString()
		{
			return m_title;
		}

		#endregion
		#region Static methods
		/// <summary>
		/// Standard deviation divided by the square root of the count. Example: count 4 and SD 2
		/// give 1; a count of 0 or less gives NaN.
		/// </summary>
		public static double StandardError(double count, double SD)
		{
			if (count > 0.0)
			{
				return SD / Math.Sqrt(count);
			}
			else
			{
				return double.NaN;
			}
		}

		#endregion
		#endregion
	}
}
