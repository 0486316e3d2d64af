/*
 * Edits a request's line, column or page items in a list where each top-level row is followed by
 * its child rows. The control's Tag holds the item type as a number, and most operations read it
 * to choose between page and line/column behaviour. Each edit changes both the rows and the
 * SDBRequest model: insert, delete, swap, indent and paste call into the request or a parent item,
 * then the rows are retagged, toggled or refreshed. The request property must be set before Reload
 * or NewTag, which dereference it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Sytaria.Study;
using SDBListView;
using Sytaria.Utils;

namespace Sytaria.Requests
{
	public class SDBListViewRequestItems : SDBListView.SDBListView
	{
		private SDBRequest					m_request;
		private SDBRequestEditor			m_editor;
		/// <summary>
		/// Shared by every wrapper this list creates and returned by GetDefaultTemplate.
		/// </summary>
		private SDBRequestItemTemplate		m_requestItemTemplate;

		public SDBRequest request
		{
			get { return m_request; }
			set { m_request = value; }
		}

		public SDBRequestEditor editor
		{
			get { return m_editor; }
			set { m_editor = value; }
		}

		public SDBListViewRequestItems()			
		{
			InitializeComponent();
			m_requestItemTemplate = new SDBRequestItemTemplate();
		}

		protected override SDBListViewItemWrapper NewTag(int index, object from)
		{
			// Tag is converted through Int32 and Int16 to the item-type enum; a Tag that Convert
			// cannot turn into a number throws here.
			ESDBRequestItemType	itemType = (ESDBRequestItemType)(Int16)Convert.ToInt32(Tag);
			int					number = 0;

			// A new item takes the source row's number; with no source row it is inserted at
			// number 0.
			if(from != null)
			{
				number = ((SDBRequestItem)((SDBRequestItemWrapper)from).data).number;
			}

			return new SDBRequestItemWrapper(this, m_request.InsertRequestItem(itemType, number), m_requestItemTemplate);
		}

		protected override bool	DeleteTag(object tag)
		{
			SDBRequestItem	i =	(SDBRequestItem)tag;

			// Top-level items are removed from the request, children from their parent, and that
			// bool result goes back to the base delete logic.
			if(i.parent == null)
			{
				return i.request.RemoveRequestItem(i);
			}
			else
			{
				return i.parent.RemoveChild(i);
			}
		}

		public SDBRequestItem GetRequestItem(int index)
		{
			return (SDBRequestItem)((SDBRequestItemWrapper)Items[index].Tag).data;
		}

		public SDBRequestItem GetSelectedRequestItem()
		{	
			if(SelectedIndices.Count > 0)
			{
				int	index = SelectedIndices[0];
			
				return GetRequestItem(index);
			}

			return null;
		}

		/// <summary>
		/// Returns the index itself for a top-level row, otherwise walks back to the nearest
		/// top-level row above; e.g. rows [P, c, c] with index 2 give 0. Returns -1 if none is
		/// found.
		/// </summary>
		public int GetParentIndex(int index)
		{
			if(GetRequestItem(index).parent == null)
			{
				return index;
			}

			while(index >= 0)
			{
				if(GetRequestItem(index).parent == null)
				{
					return index;
				}

				index--;
			}

			return -1;
		}

		public object InsertStage1()
		{
			int		index = -1;
			object	parent = null;
			object	tag = null;
			
			//Selected
			//--------
			if(SelectedIndices.Count > 0)
			{
				int		selection = SelectedIndices[0];

				index = GetParentIndex(selection);
				parent = this.Items[index].Tag; 
				tag = NewTag(index, parent);

				// Skips past the parent's children so the new top-level row lands after the whole
				// group; e.g. a parent at 3 with 2 children gives 5.
				index += ((SDBListViewItemWrapper)this.Items[index].Tag).ChildrenCount();

				if(tag != null)
				{
					InsertItem(index, tag, ESDBListViewItemPosition.AFTER);
				}
			}
			
			//Empty
			//-----
			else if(this.Items.Count == 0)
			{
				tag = NewTag(0, null);
				
				if(tag != null)
				{
					InsertItem(0, tag, ESDBListViewItemPosition.AFTER);
				}
			}
			
			//Expand
			//------
			foreach(ListViewItem item in SelectedItems)
			{
				SDBRequestItemWrapper	wrapper = (SDBRequestItemWrapper)(item.Tag);
				
				// Each selected row whose wrapper reports it is not expanded is toggled.
				if(!wrapper.IsExpanded())
				{
					Toggle(item.Index);
				}
			}

			return tag;
		}

		/// <summary>
		/// Expanded selected rows are toggled first and unexpanded child rows are deselected, then
		/// DeleteItems acts on what is still selected.
		/// </summary>
		public void	DeleteStage1()
		{
			foreach(ListViewItem item in SelectedItems)
			{
				SDBRequestItemWrapper	wrapper = (SDBRequestItemWrapper)(item.Tag);

				if(wrapper.IsExpanded())
				{
					Toggle(item.Index);
				}
				else if(wrapper.IsChild())
				{
					item.Selected = false;
				}
			}

			DeleteItems();
		}

		/// <summary>
		/// Adds a child item: next to the selected child inside its parent, or appended to the
		/// selected top-level item. Returns the new wrapper, or null with no selection.
		/// </summary>
		public object InsertStage2()
		{
			if(SelectedIndices.Count > 0)
			{
				int					index = SelectedIndices[0];
				SDBRequestItem		item = (SDBRequestItem)((SDBRequestItemWrapper)(SelectedItems[0].Tag)).data;
				SDBRequestItem		parent = item.parent;
				SDBRequestItemWrapper	tag = null;
				
				if(parent != null)
				{
					int	pindex = GetParentIndex(index);
					// Offset of the selected child from its parent row; e.g. a parent at 4 and a
					// selection at 6 give 2.
					int	cindex = index - pindex;
				
					parent.InsertChild(cindex);

					tag = (SDBRequestItemWrapper)((SDBRequestItemWrapper)this.Items[pindex].Tag).WrappedChildAt(cindex);
				}
				else
				{
					item.AddChild();

					tag = (SDBRequestItemWrapper)((SDBRequestItemWrapper)this.Items[index].Tag).WrappedChildAt(item.children.Count - 1);

					//Position derriere étude
					//-----------------------
					index = index + item.children.Count - 1;
				}

				// For a top-level selection the index was moved to its last existing child; e.g.
				// row 2 with 3 children after AddChild gives 4, so the new row goes right after
				// row 4.
				InsertItem(index, tag, ESDBListViewItemPosition.AFTER);

				return tag;
			}
			
			return null;
		}

		public void	DeleteStage2()
		{
			foreach(ListViewItem item in SelectedItems)
			{
				SDBRequestItem			ri = (SDBRequestItem)((SDBRequestItemWrapper)(item.Tag)).data;
				
				// Only child rows are removed; selected top-level rows are left alone.
				if(ri.parent != null)
				{
					// If the removed child carries the last flag, the row above takes it over
					// first.
					if(((SDBRequestItemWrapper)(item.Tag)).last && (item.Index > 0))
					{
						((SDBRequestItemWrapper)(Items[item.Index - 1].Tag)).last = true;
					}
					
					ri.parent.RemoveChild(ri);

					Items.RemoveAt(item.Index);
				}
			}
		}

		public override void Reload()
		{
			Items.Clear();

			ESDBRequestItemType	itemType = (ESDBRequestItemType)(Int16)Convert.ToInt32(Tag);

			// A page list always shows two rows: the first page item and its first child, which is
			// null when there is none.
			if(itemType == ESDBRequestItemType.PAGE)
			{
				SDBRequestItem	pageItem = (SDBRequestItem)m_request.pageRequestItems[0];
				SDBRequestItem	pageSubItem = (pageItem.children.Count == 0)
												? null
												: (SDBRequestItem)pageItem.children[0];

				Items.Add("").Tag = new SDBRequestItemWrapper(this, pageItem, m_requestItemTemplate);
				Items.Add("").Tag = new SDBRequestItemWrapper(this, pageSubItem, m_requestItemTemplate);
			}
			else
			{
				ArrayList	requestItems = null;
	
				if(itemType == ESDBRequestItemType.LINE)
				{
					requestItems = m_request.lineRequestItems;
				}
				else if(itemType == ESDBRequestItemType.COLUMN)
				{
					requestItems = m_request.columnRequestItems;
				}

				if(requestItems != null)
				{
					foreach (SDBRequestItem item in requestItems)
					{
						SDBRequestItemWrapper tag = new SDBRequestItemWrapper(this, item, m_requestItemTemplate);

						Items.Add("").Tag = new SDBRequestItemWrapper(this, item, m_requestItemTemplate);

						// Each row whose wrapper is not expanded is toggled right after it is
						// added, using its new last index.
						if (!tag.IsExpanded())
						{
							Toggle(Items.Count - 1);
						}
					}
				}
			}
		}
		
		private void InitializeComponent()
		{
			// 
			// SDBListViewRequestItems
			// 
			this.Enter += new System.EventHandler(SDBListViewRequestItems_Enter);
		}

		/// <summary>
		/// Permission hooks this class always grants; subclasses can refuse insert, delete or set.
		/// </summary>
		public virtual bool AllowInsert1()
		{
			return true;
		}

		public virtual bool AllowInsert2()
		{
			return true;
		}

		public virtual bool AllowDelete1()
		{
			return true;
		}

		public virtual bool AllowDelete2()
		{
			return true;
		}

		public virtual bool AllowSet()
		{
			return true;
		}

		/// <summary>
		/// Moves row i one step toward j and returns the row index the moved item ends on, or i
		/// when nothing moves. Page items never move. Top-level rows trade places with the whole
		/// neighbouring group, and children only swap with a sibling under the same parent. Each
		/// move also swaps the items in the request model and calls SwapBases with row indexes
		/// shifted by one.
		/// </summary>
		protected override int Swap(int i, int j)
		{
			SDBRequestItemWrapper	 	wiTag = (SDBRequestItemWrapper)Items[i].Tag;
			SDBRequestItem		   	 	wiItem = (SDBRequestItem)wiTag.data;
			SDBRequestItemWrapper 		wjTag = (SDBRequestItemWrapper)Items[j].Tag;
			SDBRequestItem		   	 	wjItem = (SDBRequestItem)wjTag.data;

			Invalidate();

			//Page item
			//---------
			if(wiItem.type == ESDBRequestItemType.PAGE)
			{
				return i;
			}
			
			//Every else items
			//----------------

			//Top
			//---
			if(wiItem.parent == null)
			{
				//Down
				//----
				if(j > i)
				{
					//Not last one
					//------------
					if(i + wiTag.ChildrenCount() + 1 < Items.Count)
					{
						// Moving down, the neighbour is the next top-level row, past i's children;
						// e.g. i = 0 with 2 children gives 3.
						wjTag = (SDBRequestItemWrapper)Items[i + wiTag.ChildrenCount() + 1].Tag;
						wjItem = (SDBRequestItem)wjTag.data;
						
						Toggle(i + wiTag.ChildrenCount() + 1);
						Toggle(i);

						Items[i].Tag = wjTag;
						Items[j].Tag = wiTag;

						Toggle(j);
						Toggle(i);

						wiItem.request.Swap(wiItem, wjItem);

						wiItem.request.SwapBases(wiItem.type, i + 1, j + wjTag.ChildrenCount() + 1, j + 1, i + 1);

						return j + wjTag.ChildrenCount();
					}
					//Last one
					//--------
					else
					{
						return i;
					}
				}
				//Up
				//--
				else
				{
					//Not first one
					//-------------
					if(i > 0)
					{
						// Moving up, j is recomputed as the top-level row heading the group just
						// above.
						j = GetParentIndex(i - 1);
						wjTag = (SDBRequestItemWrapper)Items[j].Tag;
						wjItem = (SDBRequestItem)wjTag.data;
						
						Toggle(i);
						Toggle(j);

						Items[i - wjTag.ChildrenCount()].Tag = wjTag;
						Items[j].Tag = wiTag;
						
						Toggle(i - wjTag.ChildrenCount());
						Toggle(j);

						wiItem.request.Swap(wiItem, wjItem);

						wiItem.request.SwapBases(wiItem.type, i + 1, j + 1, j + 1, i - wjTag.ChildrenCount() + 1);

						return j;
					}
					//First one
					//---------
					else
					{
						return i;
					}
				}
			}
			//Children
			//--------
			else
			{
				// A child swaps only with a sibling; otherwise the method falls through and
				// returns i.
				if(wiItem.parent == wjItem.parent)
				{
					Items[i].Tag = wjTag;
					Items[j].Tag = wiTag;

					wiItem.parent.Swap(wiItem, wjItem);

					wiItem.request.SwapBases(wiItem.type, i + 1, j + 1, j + 1, i + 1);

					return j;
				}
			}

			return i;
		}

		/// <summary>
		/// Works only with column 1 selected: the selected child becomes a top-level item at its
		/// parent's number. The following child rows, up to the next top-level row, are moved under
		/// it.
		/// </summary>
		protected override void MoveLeft()
		{
			if(selectedColumn == 1 && SelectedItems.Count > 0)
			{
				SDBRequestItem	item = (SDBRequestItem)((SDBRequestItemWrapper)(SelectedItems[0].Tag)).data;
				int				index;

				if(item.parent != null)
				{
					int	rindex = item.parent.number;

					item.parent.RemoveChild(item);
					item.request.InsertRequestItem(item, rindex);

					for(index = SelectedIndices[0] + 1; index < Items.Count; index++)
					{
						SDBRequestItem	child = (SDBRequestItem)((SDBRequestItemWrapper)(Items[index].Tag)).data;

						if(child.parent == null)
						{
							break;
						}

						child.parent.RemoveChild(child);
						item.AddChild(child);
					}
				}
			}

			Refresh();
		}

		/// <summary>
		/// Works only with column 1 selected: a top-level item other than the first becomes a child
		/// of the nearest top-level item above it. It takes its position offset from that parent's
		/// row, and its own children are handed to the new parent.
		/// </summary>
		protected override void MoveRight()
		{
			if(selectedColumn == 1 && SelectedItems.Count > 0)
			{
				SDBRequestItem	item = (SDBRequestItem)((SDBRequestItemWrapper)(SelectedItems[0].Tag)).data;

				if(item.parent == null && SelectedIndices[0] > 0)
				{
					int				index = GetParentIndex(SelectedIndices[0] - 1);
					SDBRequestItem	newParent = (SDBRequestItem)((SDBRequestItemWrapper)(Items[index].Tag)).data;

					item.request.RemoveRequestItem(item);
					newParent.InsertChild(SelectedIndices[0] - index, item);

					foreach(SDBRequestItem child in item.children)
					{
						newParent.AddChild(child);
					}

					item.children.Clear();
				}
			}

			Refresh();
		}

		/// <summary>
		/// Page lists return null; line and column lists insert through InsertStage1.
		/// </summary>
		public override object Insert()
		{
			//Empty Page
			//----------
			if((ESDBRequestItemType)(Int16)Convert.ToInt32(Tag) == ESDBRequestItemType.PAGE)
			{
				return null;
			}

			//Line or Column
			//--------------
			else
			{
				return InsertStage1();
			}
		}

		public override bool Delete()
		{
			//Edit
			//----
			if((ESDBRequestItemType)(Int16)Convert.ToInt32(Tag) == ESDBRequestItemType.PAGE)
			{
				// In a page list only columns 1 and 3 can be cleared; other columns return false.
				if(selectedColumn == 1 || selectedColumn == 3)
				{
					bool	result = base.Delete();

					Invalidate();
					Update();

					return result;
				}
				return false;
			}
			else
			{
				bool	result = base.Delete();

				Invalidate();
				Update();
				
				return result;
			}
		}

		public override void MoveUp()
		{
			//Empty Page
			//----------
			if((ESDBRequestItemType)(Int16)Convert.ToInt32(Tag) == ESDBRequestItemType.PAGE)
			{
				return;
			}

			//Line or Column
			//--------------
			else
			{
				base.MoveUp();
			}
		}

		public override void MoveDown()
		{
			//Empty Page
			//----------
			if((ESDBRequestItemType)(Int16)Convert.ToInt32(Tag) == ESDBRequestItemType.PAGE)
			{
				return;
			}

			//Line or Column
			//--------------
			else
			{
				base.MoveDown();
			}
		}

		public override void Duplicate()
		{
			//Empty Page
			//----------
			if((ESDBRequestItemType)(Int16)Convert.ToInt32(Tag) == ESDBRequestItemType.PAGE)
			{
				return;
			}

			//Line or Column
			//--------------
			else
			{
				base.Duplicate();
			}
			
			//Select/Collapse
			//---------------
			for(int i = Items.Count - 1; i >= 0; i--)
			{
				// Reached only for line and column lists; rows are walked from the last one up,
				// toggling each whose wrapper is not expanded.
				ListViewItem	item = Items[i];
				SDBRequestItemWrapper	wrapper = (SDBRequestItemWrapper)(item.Tag);
				
				if(!wrapper.IsExpanded())
				{
					Toggle(item.Index);
				}
			}
		}

		/// <summary>
		/// Clones the item and inserts the clone at the original's number, into the request or the
		/// parent; an empty wrapper gives null.
		/// </summary>
		protected override SDBListViewItemWrapper CloneTag(int index, object from)
		{
			SDBListViewItemWrapper	w = (SDBListViewItemWrapper)from;

			if(w.data != null)
			{
				SDBRequestItem	item = (SDBRequestItem)w.data;
				SDBRequestItem	clone = item.Clone(item.request);

				if(item.parent == null)
				{
					item.request.InsertRequestItem(clone, item.number);
					
					return new SDBRequestItemWrapper(this, clone, m_requestItemTemplate);
				}
				else
				{
					item.parent.InsertChild(item.number, clone);

					return new SDBRequestItemWrapper(this, clone, m_requestItemTemplate);
				}
			}
			else
			{
				return null;
			}
		}

		public override SDBListViewItemTemplate GetDefaultTemplate()
		{
			return m_requestItemTemplate;
		}

		/// <summary>
		/// Copies the original's settings onto the pasted item and takes the item type from this
		/// list's Tag. A pasted child is moved to the top level at its parent's number, and its
		/// children are cleared. Any exception is logged and gives false.
		/// </summary>
		public override bool PasteObject(System.Collections.IList copy, System.Collections.IList org)
		{
			try
			{
				SDBRequestItem	originalItem = (SDBRequestItem)org;
				SDBRequestItem	newItem = (SDBRequestItem)copy;

				//Item
				//----
				newItem.type = (ESDBRequestItemType)(Int16)Convert.ToInt32(Tag);
				newItem.variable = originalItem.variable;
				newItem.expand = originalItem.expand;
				newItem.template = originalItem.template;
				newItem.pageBreak = originalItem.pageBreak;
				newItem.dynamic = originalItem.dynamic;

				// The expression is cloned only for dynamic items.
				if(originalItem.dynamic)
				{
					newItem.expression = originalItem.expression.Clone();
				}

				//Parent scheme
				//-------------
				if(newItem.parent != null)
				{
					int	index = newItem.parent.number;

					newItem.parent.RemoveChild(newItem);
					newItem.request.InsertRequestItem(newItem, index);
				}

				newItem.parent = null;
				newItem.children.Clear();

				return true;
			}
			catch(Exception ex)
			{
				Logger.Error(ex.ToString());
				return false;
			}
		}

		public override bool AllowAutoCreate()
		{
			if((ESDBRequestItemType)(Int16)Convert.ToInt32(Tag) == ESDBRequestItemType.PAGE)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Clears one cell: column 1 empties the variable, and also the template in page lists.
		/// Column 3 resets the template, column 4 the base, and other columns are left unchanged.
		/// </summary>
		protected override void ResetItem(int line, int column, object data)
		{
			SDBRequestItem	item = (SDBRequestItem)data;
			ESDBRequestItemType	type = (ESDBRequestItemType)(Int16)Convert.ToInt32(Tag);

			switch(column)
			{
				case 1:
					item.variable = "";
					
					if(type == ESDBRequestItemType.PAGE)
					{
						item.template = 0;
					}
					break;

				case 3:
					item.template = 0;
					break;

				case 4:
					item.lbase = 0;
					break;
			}
		}

		/// <summary>
		/// On focus, hands this list to the workbook's variable editor and asks the request editor
		/// to mark this item type.
		/// </summary>
		private void SDBListViewRequestItems_Enter(object sender, System.EventArgs e)
		{
			FRequestItemVariableEditor		ed = FStudyWorkbook.GetWorkbook(this).GetRequestItemVariableEditor();
		
			if(ed != null)
			{
				ed.list = this;
			}

			ESDBRequestItemType	rit = (ESDBRequestItemType)(Int16)Convert.ToInt32(Tag);

			if(m_editor != null)
			{
				m_editor.ShowFocusMark(rit);
			}
		}

		/// <summary>
		/// Sets the page break on each selected item; UncheckPageBreakForAll clears it the same
		/// way.
		/// </summary>
		public void	CheckPageBreakForAll()
		{
			foreach(int line in SelectedIndices)
			{
				GetRequestItem(line).pageBreak = true;
			}
		}

		public void	UncheckPageBreakForAll()
		{
			foreach(int line in SelectedIndices)
			{
				GetRequestItem(line).pageBreak = false;
			}
		}
	}
}
