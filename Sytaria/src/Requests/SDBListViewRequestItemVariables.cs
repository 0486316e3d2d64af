/*
 * Lists a study's variables as rows, each wrapped with one shared SDBRequestItemVariableTemplate.
 * Assigning a study shows or hides the levels column and adds a filter on that column when shown.
 * SetStudy must run before either Reload, since both read study.variables and pass on the template
 * SetStudy builds.
 */
using System;
using Sytaria.Study;
using SDBListView;
using Sytaria.Utils;
using System.Windows.Forms;

namespace Sytaria.Requests
{
	public class SDBListViewRequestItemVariables : SDBListView.SDBListView
	{
		protected SDBStudy						m_study;
		protected SDBRequestItemVariableTemplate	m_template;
		/// <summary>
		/// Holds the removed third column while the study has no levels; null means the column is
		/// currently in the list.
		/// </summary>
		protected ColumnHeader					m_levelColumnHeader;

		public SDBStudy study
		{
			get { return m_study; }
			set {	SetStudy(value); }
		}

		public SDBListViewRequestItemVariables()
		{
			AddFilter(1, true);
			AddFilter(2, true);
		}

		public void SetStudy(SDBStudy study)
		{
			m_study = study;

			if(m_study != null)
			{
				m_template = new SDBRequestItemVariableTemplate();
				
				if(!m_study.hasLevels)
				{
					if(m_levelColumnHeader == null)
					{
						// Removed only once, so a second study without levels does not remove a
						// different column.
						m_levelColumnHeader = Columns[2];
						Columns.RemoveAt(2);
					}
					m_template.HideLevels();
				}
				else
				{
					if(m_levelColumnHeader != null)
					{
						Columns.Insert(2, m_levelColumnHeader);
						m_levelColumnHeader = null;
					}
					AddFilter(3, true);
					m_template.ShowLevels();
				}
			}
		}

		public override void Reload()
		{
			Items.Clear();

			foreach (SDBVariable variable in study.variables)
			{
				Items.Add("").Tag = new SDBRequestItemVariableWrapper(this, variable, m_template);
			}
		}

		public virtual void Reload(SDBVariable v)
		{
			Items.Clear();

			if(study.variables.Count > 0)
			{
				int	i;

				// Adds rows only for variables before v; if v is not in the list, IndexOf gives -1
				// and no rows are added.
				for	(i = 0; i < study.variables.IndexOf(v); i++)
				{
					Items.Add("").Tag = new SDBRequestItemVariableWrapper(this, (SDBVariable)study.variables[i], m_template);
				}
			}
		}
	}
}
