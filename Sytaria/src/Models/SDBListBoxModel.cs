using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Sytaria.Study;

namespace Sytaria.Models
{
	/// <summary>
	/// Description résumée de SDBListBoxModel.
	/// </summary>
	public class SDBListBoxModel : System.Windows.Forms.ListBox
	{
		ArrayList	m_models	= null;

		public SDBListBoxModel() : base()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.DrawItem += new DrawItemEventHandler(this.SDBComboBoxModel_DrawItem);
		}

		private void SDBComboBoxModel_DrawItem(object sender, DrawItemEventArgs e)
		{
			if(e.Index >= 0) 
			{
				// Every item in this list must be an SDBModel; the cast below relies on it.
				SDBModel model = (SDBModel) this.Items[e.Index];

				// convert name to a displayable value
				string nb		= String.Format("{0:000}", model.number);
				string name		= model.name;

				// Draws the background of the item
				e.DrawBackground();

				// calculates nb rect
				Rectangle nbRect	= e.Bounds;
				Rectangle nameRect	= e.Bounds;

				// The number column is as wide as "00000" in the list font. The name starts 4 px
				// to its right, e.g. 40 px measured in a 200 px row gives the name X = 44 and
				// width 156.
				int		nbWidth		= (int) e.Graphics.MeasureString("00000", this.Font).Width ;

				nbRect.Width		= nbWidth;

				nameRect.X			= nbWidth + 4;
				nameRect.Width		-= nbWidth + 4;

				Brush nbBrush = new SolidBrush(Color.FromKnownColor(KnownColor.Control));

				Font font;
				// Default models are drawn in bold, in both the number and the name.
				if( model.isDefault )
					font = new Font(this.Font.FontFamily, this.Font.Size, this.Font.Style | FontStyle.Bold);
				else
					font = this.Font;

				// The number cell always gets the Control colour, even on a selected row; only the
				// name follows the highlight.
				e.Graphics.FillRectangle(nbBrush, nbRect);
		
				StringFormat format = new StringFormat();
				format.FormatFlags	= StringFormatFlags.NoWrap;
				format.Trimming		= StringTrimming.EllipsisCharacter;
				format.Alignment	= StringAlignment.Center;
				e.Graphics.DrawString(nb,			font,	new SolidBrush(this.ForeColor),     nbRect,		format);

				//
				// depending if the item is selected or not, we draw the text color
				// differently
				//
				if((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				{
					e.Graphics.DrawString(	name, 
											font,
											new SolidBrush(Color.FromKnownColor(KnownColor.HighlightText)), 
											nameRect);
				}
				else
				{
					e.Graphics.DrawString(	name, 
											font,
											new SolidBrush(this.ForeColor), 
											nameRect);					
				}
			}
		
		}
		/// <summary>
		/// SetModels must be called first. A selection of -1 picks the first model and one equal to
		/// the count picks the last. Any other value out of range leaves nothing selected.
		/// </summary>
		public void Load(int currentSelection)
		{
			// Clears the current items
			//
			this.Items.Clear();

			// add all models
			//
			for(int i = 0; i < m_models.Count; i++)
			{
				this.Items.Add(m_models[i]);
			}

			// selects the new or modified name
			//
			if(currentSelection >= 0 && currentSelection < m_models.Count)
			{
				//
				// Selects the name at the correct location
				//
				SelectedIndex = currentSelection;
			}
			else if(currentSelection == -1 && m_models.Count > 0)
			{
				SelectedIndex = 0;
			}
			else if(currentSelection == m_models.Count && m_models.Count > 0)
			{
				SelectedIndex = m_models.Count - 1;
			}
		}

		/// <summary>
		/// Models are matched by number, not by reference, so if two share a number the last one
		/// wins. modelSelected must not be null.
		/// </summary>
		public void Load(SDBModel modelSelected)
		{
			//
			// initialise selected model index
			//
			int selectedModelIndex = -1;

			//	
			// Clears the current items
			//
			this.Items.Clear();

			// add all models
			//
			for(int i = 0; i < m_models.Count; i++)
			{
				SDBModel model = (SDBModel) m_models[i];
				this.Items.Add(model);
			
				if((model.number == modelSelected.number))
				{
					selectedModelIndex = i;
				}
			}

			if(selectedModelIndex >= 0 && selectedModelIndex < m_models.Count)
			{
				//
				// Selects the name at the correct location
				//
				SelectedIndex = selectedModelIndex;
			}
	
		}
		public void SetModels(ArrayList models)
		{
			m_models = models;
		}

}

}
