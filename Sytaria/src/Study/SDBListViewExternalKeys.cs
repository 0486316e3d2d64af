/*
 * List view for the standard external keys of an import link: each new row wraps a fresh
 * SDBExternalStdKey that shares this view's candidate variables and one display template, up to
 * five rows.
 */
using System.Collections;
using System.Windows.Forms;
using SDBListView;

namespace Sytaria.Study
{
	public class SDBListViewExternalKeys : SDBListView.SDBListView
	{
		public SDBListViewExternalKeys() : base()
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
			SDBExternalStdKey key = null;
			// The key gets this view's own lists, so variables added later also appear in its
			// drop-down.
			key = new SDBExternalStdKey(0, 0, "", Variables, VariablesNames);
			return new SDBExternalKeyDisplayWrapper(this, key, m_externalKeyTemplate);
		}

		protected override void ResetItem(int line, int column, object tag)
		{
			if (tag != null) ((SDBExternalStdKey)tag).ResetItem();
		}

		private int m_number;
		private SDBStudy m_study;
		private SDBExternalKeyDisplayTemplate m_externalKeyTemplate = new SDBExternalKeyDisplayTemplate();
		private ArrayList m_variables = new ArrayList();
		private ArrayList m_variablesNames = new ArrayList();
	}
}
