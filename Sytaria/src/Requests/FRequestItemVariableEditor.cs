/*
 * A tool window for filling request items in another list, the one held in m_list, from the
 * study's variables or from a typed expression. Display takes a request item wrapper and binds the
 * form to that wrapper's list through SetList, which also shows or hides the set and insert
 * buttons. It then loads the study's variables and opens the tab that matches whether the item is
 * dynamic. The add and set handlers change request items in that list between BeginUpdate and
 * EndUpdate. Closing only hides the form, so the next Display reuses it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Sytaria.Study;

namespace Sytaria.Requests
{
	/// <summary>
	/// Description of FReqyestItemVariableEditor.
	/// </summary>
	public partial class FRequestItemVariableEditor : SDBListView.SDBListViewButtonEditorDlg
	{
		public FRequestItemVariableEditor()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
		}
		
		/// <summary>
		/// Shows the form modelessly with Show and returns OK at once, so the caller gets no result
		/// from the user. The argument must be an SDBRequestItemWrapper whose listView is an
		/// SDBListViewRequestItems, or the casts throw.
		/// </summary>
		public override DialogResult Display(Object v)
		{
			m_requestItemWrapper = (SDBRequestItemWrapper) v;
			
			// Must run before any add or set handler, because those handlers read the stored list,
			// and SetList also sets which of those buttons are visible.
			SetList((SDBListViewRequestItems) m_requestItemWrapper.listView);

			listViewVariables.study = ((SDBRequestItem) m_requestItemWrapper.data).request.study;
			listViewVariables.Items.Clear();
			
			SDBRequestItem requestitem = (SDBRequestItem) ((SDBRequestItemWrapper) v).data;
			// A dynamic item holds an expression, so the expression tab is loaded with its title
			// and text; any other item opens the variable tab.
			if (requestitem.dynamic)
			{
				tabControl.SelectedIndex = 1; // Expression
				textBoxExpressionTitle.Text = requestitem.expression.title;
				textBoxExpression.Text = requestitem.expression.expression;
				textBoxExpression.Focus();
			}
			else
			{
				tabControl.SelectedIndex = 0; // Variable
				listViewVariables.Focus();
			}
			
			listViewVariables.Reload();
			listViewVariables.LoadFilters();
			listViewVariables.ResetFilters();
			
			Show();
			
			return DialogResult.OK;
		}

		void buttonVariablesToolbarClose_Click(object sender, EventArgs e)
		{
			Hide();
		}
		
		/// <summary>
		/// Inserts one row per selected variable through InsertStage1; a null row is skipped, so
		/// that variable gets no row.
		/// </summary>
		void buttonRequestItemAddV1_Click(object sender, EventArgs e)
		{
			list.BeginUpdate();
			
			foreach (ListViewItem item in listViewVariables.SelectedItems)
			{
				SDBRequestItemWrapper newRow =  (SDBRequestItemWrapper) list.InsertStage1();
				if (newRow != null)
				{
					((SDBRequestItem) newRow.data).variable = GetVariableName(item);
				}
			}
			
			list.EndUpdate();
		}
		
		/// <summary>
		/// Runs InsertStage2 once for each pair of a selected variable and a selected non-dynamic
		/// request item, so 2 variables and 3 such items make six inserts.
		/// </summary>
		void buttonRequestItemAddV2_Click(object sender, EventArgs e)
		{
			list.BeginUpdate();
			
			foreach (ListViewItem v in listViewVariables.SelectedItems)
			{
				foreach (ListViewItem i in list.SelectedItems)
				{
					if (!((SDBRequestItem) ((SDBRequestItemWrapper) i.Tag).data).dynamic)
					{
						SDBRequestItemWrapper newRow =  (SDBRequestItemWrapper) list.InsertStage2();
						if (newRow != null)
						{
							((SDBRequestItem) newRow.data).variable = GetVariableName(v);
						}
					}
				}
			}
			
			list.EndUpdate();
		}
		
		/// <summary>
		/// Builds the variable text stored in a request item. A variable wrapper gives its name,
		/// with the dimension in brackets when it is over 1: name Q with dimension 3 gives "Q[3]".
		/// Any other wrapper is cast as an occurrence and gives name&lt;key&gt;, for example
		/// "Q&lt;2&gt;". The test compares the exact runtime type name, so a subclass goes to the
		/// occurrence branch.
		/// </summary>
		string GetVariableName(ListViewItem item)
		{
			SDBListView.SDBListViewItemWrapper w = (SDBListView.SDBListViewItemWrapper) item.Tag;
			if (w.GetType().Name.Equals("SDBRequestItemVariableWrapper"))
			{
				SDBVariable v = (SDBVariable) w.data;
				if (v.dimension > 1)
				{
					return v.name + "[" + v.dimension + "]";
				}
				return v.name;
			}
			else
			{
				SDBOccurence o = (SDBOccurence) w.data;
				return o.variable.name + "<" + o.key + ">";
			}
		}
		
		/// <summary>
		/// Uses only the first selected request item and the first selected variable, and turns
		/// that item back into a plain variable item.
		/// </summary>
		void buttonRequestItemSetVariable_Click(object sender, EventArgs e)
		{
			if (list.SelectedItems.Count > 0 && listViewVariables.SelectedItems.Count > 0)
			{
				list.BeginUpdate();
				
				int index = list.SelectedIndices[0];
				SDBRequestItem requestitem = list.GetRequestItem(index);
				requestitem.variable = GetVariableName(listViewVariables.SelectedItems[0]);
				requestitem.dynamic = false;
				
				list.EndUpdate();
			}
		}
		
		/// <summary>
		/// A null list is stored, but the button visibility stays as it was.
		/// </summary>
		void SetList(SDBListViewRequestItems newList)
		{
			m_list = newList;
			
			if (m_list != null)
			{
				buttonRequestItemSetVariable.Visible = m_list.AllowSet();
				buttonRequestItemAddV1.Visible = m_list.AllowInsert1();
				buttonRequestItemAddV2.Visible = m_list.AllowInsert2();
			}
		}
		
		void FRequestItemVariableEditor_Load(object sender, EventArgs e)
		{
			if (listViewVariables.Items.Count > 0)
			{
				listViewVariables.Items[0].Selected = true;
				listViewVariables.selectedColumn = 0;
			}
		}
		
		void buttonVariablesToolbarShowAll_Click(object sender, EventArgs e)
		{
			listViewVariables.ResetFilters();
		}
		
		/// <summary>
		/// Cancels every close and hides the form instead, so Display can show it again; both close
		/// buttons end up here.
		/// </summary>
		void FRequestItemVariableEditor_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Hide();
			e.Cancel = true;
		}
		
		void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch (tabControl.SelectedIndex)
			{
				case 0: // Variable
					listViewVariables.Focus();
					break;
				case 1: // Expression
					textBoxExpression.Focus();
					break;
				default:
					break;
			}
		}
		
		/// <summary>
		/// "*" is the variable text given to expression items, as in the add handlers. Only the
		/// first selected request item is changed.
		/// </summary>
		void buttonRequestItemSetExpression_Click(object sender, EventArgs e)
		{
			if (list.SelectedItems.Count > 0)
			{
				list.BeginUpdate();
				
				int index = list.SelectedIndices[0];
				SDBRequestItem requestitem = list.GetRequestItem(index);
				requestitem.variable = "*";
				requestitem.SetExpression(textBoxExpressionTitle.Text, textBoxExpression.Text);
				requestitem.dynamic = true;
				
				list.EndUpdate();
			}
		}
		
		void buttonCheckExpression_Click(object sender, EventArgs e)
		{
			if (list.SelectedItems.Count > 0)
			{
				ArrayList expressions = new ArrayList();
				SDBRequestItemExpression.Parse(textBoxExpression.Text, expressions);
			}
		}

		/// <summary>
		/// Adds one expression row per selected variable, each with the same title and text. The
		/// variables are only counted, so with none selected nothing is added.
		/// </summary>
		void buttonRequestItemAddE1_Click(object sender, EventArgs e)
		{
			list.BeginUpdate();
			
			foreach (ListViewItem item in listViewVariables.SelectedItems)
			{
				SDBRequestItemWrapper newRow =  (SDBRequestItemWrapper) list.InsertStage1();
				if (newRow != null)
				{
					SDBRequestItem newRequestItem = (SDBRequestItem) newRow.data;
					newRequestItem.dynamic = true;
					newRequestItem.variable = "*";
					newRequestItem.SetExpression(textBoxExpressionTitle.Text, textBoxExpression.Text);
				}
			}
			
			list.EndUpdate();
		}
		
		/// <summary>
		/// Adds an expression row for each selected item that is not dynamic, or whose parent
		/// exists and is not dynamic.
		/// </summary>
		void buttonRequestItemAddE2_Click(object sender, EventArgs e)
		{
			list.BeginUpdate();
			
			foreach (ListViewItem i in list.SelectedItems)
			{
				SDBRequestItem r = (SDBRequestItem) ((SDBRequestItemWrapper) i.Tag).data;
				if (!r.dynamic || (r.parent != null && !r.parent.dynamic))
				{
					SDBRequestItemWrapper newRow =  (SDBRequestItemWrapper) list.InsertStage2();
					if (newRow != null)
					{
						SDBRequestItem newRequestItem = (SDBRequestItem) newRow.data;
						newRequestItem.dynamic = true;
						newRequestItem.variable = "*";
						newRequestItem.SetExpression(textBoxExpressionTitle.Text, textBoxExpression.Text);
					}
				}
			}
			
			list.EndUpdate();
		}
		
		void buttonCloseVariables_Click(object sender, EventArgs e)
		{
			Close();
		}
		
		void buttonCloseExpression_Click(object sender, EventArgs e)
		{
			Close();
		}
		
		void listViewVariables_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			listViewVariables.ColumnClicked(e.Column);
		}
		
		/// <summary>
		/// Lists the labels of the first selected variable as number, values and label.
		/// Occurrences, and variables with no labels name, leave the list empty.
		/// </summary>
		void listViewVariables_SelectedIndexChanged(object sender, EventArgs e)
		{
			listViewFormats.Items.Clear();
			if (listViewVariables.SelectedIndices.Count > 0)
			{
				SDBVariable var = (listViewVariables.SelectedItems[0].Tag as SDBListView.SDBListViewItemWrapper).data as SDBVariable;
				
				if (var != null)
				{
					string name = var.labels;
					if (name != null && name != "")
					{
						SDBLabels labels = var.study.GetLabels(name);
						if (labels != null)
						{
							foreach (SDBLabel l in labels.labels)
							{
								ListViewItem item = listViewFormats.Items.Add(l.number.ToString());
								item.SubItems.Add(l.values);
								item.SubItems.Add(l.label);
							}
						}
					}
				}
			}
		}
	}
}
