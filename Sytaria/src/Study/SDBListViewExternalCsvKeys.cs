/*
 * List view for the CSV keys of an import link: each new row wraps a fresh SDBExternalCsvKey that
 * shares this view's candidate variables and one display template. At most five rows are created.
 */
using System.Collections;
using System.Windows.Forms;
using SDBListView;

namespace Sytaria.Study
{
	public class SDBListViewExternalCsvKeys : SDBListView.SDBListView
	{
		public SDBListViewExternalCsvKeys() : base()
		{
			selectedColumn = 0;
		}

		private void InitializeComponent()
		{
			FullRowSelect = false;
		}

		public SDBStudy Study
		{
			set { m_study = value; }
			get { return m_study; }
		}

		public ArrayList Variables
		{
			get { return m_variables; }
		}

		public ArrayList VariablesNames
		{
			get { return m_variablesNames; }
		}

		/// <summary>
		/// Keeps Variables and VariablesNames parallel, so index i names the same variable in both;
		/// the combo list relies on this to preselect a key's variable.
		/// </summary>
		public void AddVariable(object v) 
		{ 
			m_variables.Add(v);
			m_variablesNames.Add(((SDBVariable)v).name);
		}

		protected override SDBListViewItemWrapper NewTag(int index, object from)
		{
			// m_number only grows, so after five rows every later call returns null.
			if (m_number >= 5) return null;
			m_number++;
			SDBExternalCsvKey key = null;
			// The key gets this view's own lists, so variables added later also appear in its
			// drop-down.
			key = new SDBExternalCsvKey(0, "", Variables, VariablesNames);
			return new SDBExternalCsvKeyDisplayWrapper(this, key, m_externalKeyCsvTemplate);
		}

		protected override void ResetItem(int line, int column, object tag)
		{
			if (tag != null) ((SDBExternalCsvKey)tag).ResetItem();
		}

		private int m_number;
		private SDBStudy m_study;
		private SDBExternalCsvKeyDisplayTemplate m_externalKeyCsvTemplate = new SDBExternalCsvKeyDisplayTemplate();
		private ArrayList m_variables = new ArrayList();
		private ArrayList m_variablesNames = new ArrayList();
	}
}
