/*
 * Shows a model's items as list view rows and keeps their base references consistent when rows are
 * inserted, cloned, deleted or swapped. Each row's Tag wraps the SDBModelItem at the same index in
 * the model's Items, so the list order and the model order must stay in step. Setting model calls
 * Reload, which rebuilds every row from the model. Bases hold 1-based row numbers, so each
 * structural change renumbers them.
 */
using System;
using System.Windows.Forms;
using SDBListView;
using Sytaria.Utils;


namespace Sytaria.Models
{
	/// <summary>
	/// Summary description for SDBListViewModelItems.
	/// </summary>
	public class SDBListViewModelItems : SDBListView.SDBListView
	{
		private SDBModel m_model = null;
		public SDBModel model
		{
			get { return m_model; }
			set { SetModel(value); }
		}

		public SDBListViewModelItems() : base()
		{
			selectedColumn = 0;
		}
	
		/// <summary>
		/// The new item's number is index+1, so every base at or above it moves up one. Example:
		/// inserting at index 1 makes the new item number 2; a base of 2 becomes 3 and a base of 1
		/// stays. Without a model no row is created and null is returned.
		/// </summary>
		protected override SDBListViewItemWrapper NewTag(int index, object from)
		{
			if(m_model != null)
			{
				SDBModelItem mi = new SDBModelItem(m_model);
				m_model.Items.Insert(index, mi);
				foreach(SDBModelItem item in m_model.Items)
				{
					if(item.lbase >= mi.number)
						item.lbase++;
				}
				return new SDBModelItemWrapper(this, mi, SDBModelItemTemplate.Get());
			}
			return null;
		}

		protected override bool DeleteTag(object tag)
		{
			// Deleting index i removes row number i+1. Bases that pointed at it become 0, and
			// higher bases drop by one. Example: deleting index 1 turns base 2 into 0 and base 3
			// into 2, and leaves base 1 unchanged. An item not found in the model returns false.
			SDBModelItem mi = (SDBModelItem)tag;
			int i = m_model.Items.IndexOf(mi);
			if(i >= 0)
			{
				m_model.Items.RemoveAt(i);
				foreach(SDBModelItem item in m_model.Items)
				{
					if(item.lbase == (i + 1))
						item.lbase = 0;
					else if(item.lbase > i)
						item.lbase--;
				}
				Invalidate();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Swaps the row tags and the model items together so both orders still match. It then
		/// exchanges the bases that point at the two rows. It returns j, which is where the row
		/// that was at i now sits.
		/// </summary>
		protected override int Swap(int i, int j)
		{
			SDBModelItemWrapper wrapperI = (SDBModelItemWrapper) Items[i].Tag;
			SDBModelItemWrapper wrapperJ = (SDBModelItemWrapper) Items[j].Tag;
			Items[i].Tag = wrapperJ;
			Items[j].Tag = wrapperI;

			object itemI = m_model.Items[i];
			object itemJ = m_model.Items[j];
			m_model.Items[i] = itemJ;
			m_model.Items[j] = itemI;

			m_model.SwapBases(i, j);

			Invalidate();
			Update();
			return j;
		}

		public void SetModel(SDBModel model)
		{
			m_model = model;
			Reload();
		}
		
		public override void Reload()
		{
			Items.Clear();
			if(m_model != null)
			{
				foreach(SDBModelItem mi in m_model.Items)
				{
					Items.Add("").Tag = new SDBModelItemWrapper(this, mi, SDBModelItemTemplate.Get());
				}
			}
		}

		

		/// <summary>
		/// The clone goes directly after its source. Bases at or beyond the clone's row number are
		/// shifted as in NewTag.
		/// </summary>
		protected override SDBListViewItemWrapper CloneTag(int index, object from)
		{
			// The clone is bound to this model. Because it is inserted after the source, its
			// number is index+2. Example: cloning index 0 makes the clone number 2; a base of 2
			// becomes 3, while a base of 1 still points at the source.
			SDBModelItem mi = ((SDBModelItem)((SDBModelItemWrapper)from).data).Clone(m_model);
			m_model.Items.Insert(index+1, mi);
			foreach(SDBModelItem item in m_model.Items)
			{
				if(item.lbase >= mi.number)
					item.lbase++;
			}
			return new SDBModelItemWrapper(this, mi, SDBModelItemTemplate.Get());
		}

		public override SDBListViewItemTemplate GetDefaultTemplate()
		{
			return SDBModelItemTemplate.Get();
		}

		/// <summary>
		/// The column numbers match SDBModelItem's value indexes: 2 is the base, 4 the heading text
		/// and 5 the decimals. Other columns are left unchanged.
		/// </summary>
		protected override void ResetItem(int line, int column, object data)
		{
			SDBModelItem mi = (SDBModelItem)data;
			switch(column)
			{
				case 2:
					mi.lbase = 0;
					break;
				case 4:
					mi.heading.text = "";
					break;
				case 5:
					mi.decimals = 0;
					break;
			}
		}

	}
}
