/*
 * Owner-drawn combo list of a study's models for a list view cell. Load asks the overridable
 * GetStudy for the study, lists every model in it and selects the one whose number equals the cell
 * value. DrawItem paints each entry as a shaded number column followed by the name, in bold for
 * the default model. Find jumps to an entry by the first digit of its number.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Sytaria.Study;
using SDBListView;


namespace Sytaria.Models
{
	public class SDBListViewComboBoxListModels : SDBListViewComboBoxList
	{
		public SDBListViewComboBoxListModels() : base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// OwnerDrawFixed makes the control raise DrawItem for each entry, and the handler wired
		/// here does all the painting.
		/// </summary>
		private void InitializeComponent()
		{
			this.DrawMode		= DrawMode.OwnerDrawFixed;

			this.DrawItem		+= new DrawItemEventHandler(this.SDBListViewComboBoxListModels_DrawItem);
		}

		/// <summary>
		/// The base version returns null; subclasses return the study the row belongs to.
		/// </summary>
		public virtual SDBStudy GetStudy(int line, int column, SDBListViewItemWrapper data)
		{
			// Must be overrided
			//
			return null;
		}

		public override void Load(int line, int column, SDBListViewItemWrapper data)
		{
			// Lit la liste des modèles
			//
			Items.Clear();

			SDBStudy study = GetStudy(line, column, data);

			// With no value in the cell the list stays empty; otherwise the value is read as a
			// model number.
			if( data.GetValue(column) != null)
			{
				int		selectedModelNumber		= (int) data.GetValue(column);

				int i = -1;
				
				// add all models of the study
				//
				for(int j = 0; j < study.models.Count; j++)
				{
					SDBModel	model = (SDBModel) study.models[j];
					Items.Add(model);

					// if model matches the one passed as parameter
					//
					if( model.number == selectedModelNumber )
					{
						// If several models share the number, the last one is selected.
						i = j;
					}
				}

				// selects the current model
				//
				if(i >= 0 && i < study.models.Count)
				{
					SelectedIndex = i;
				}
			}
		}
		
		private void SDBListViewComboBoxListModels_DrawItem(object sender, DrawItemEventArgs e)
		{

			if(e.Index >= 0) 
			{
				SDBModel model = (SDBModel) this.Items[e.Index];

				// convert name to a displayable value
				string nb		= String.Format("{0:000}", model.number);
				string name		= model.name;

				// Draws the background of the item
				e.DrawBackground();

				// calculates nb rect
				Rectangle nbRect	= e.Bounds;
				Rectangle nameRect	= e.Bounds;

				// The number column is as wide as five zeros in the control font, so numbers
				// padded to three digits fit with room to spare; for example 7 shows as "007" and
				// 1234 as "1234".
				int		nbWidth		= (int) e.Graphics.MeasureString("00000", this.Font).Width ;

				nbRect.Width		= nbWidth;

				// The name area starts four pixels right of the number column and shrinks by the
				// same amount, so its right edge lands at the item width.
				nameRect.X			= nbWidth + 4;
				nameRect.Width		-= nbWidth + 4;

				Brush nbBrush = new SolidBrush(Color.FromKnownColor(KnownColor.Control));

				Font font;
				if( model.isDefault )
					font = new Font(this.Font.FontFamily, this.Font.Size, this.Font.Style | FontStyle.Bold);
				else
					font = this.Font;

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
					// Selected entries use the highlight text colour so they contrast with the
					// selection background painted by DrawBackground.
					e.Graphics.DrawString(	name, 
											font,
											new SolidBrush(Color.FromKnownColor(System.Drawing.KnownColor.HighlightText)), 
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
		/// Searches forward from the entry after the selection, wrapping to the start, and compares
		/// c with the first character of the model number's decimal text; it returns -1 if no entry
		/// matches.
		/// </summary>
		public override int Find(char c)                 
		{
			int i = this.SelectedIndex + 1;

			if(i >= this.Items.Count)
			{
				i = 0;
			}

			for(int j = i; j < this.Items.Count; j++)
			{
				if(Convert.ToString(((SDBModel) Items[j]).number)[0] == c)
				{
					return j;
				}
			}

			for(int j = 0; j < i; j++)
			{
				if(Convert.ToString(((SDBModel) Items[j]).number)[0] == c)
				{
					return j;
				}
			}

			return -1;
		}
	
	}
}
