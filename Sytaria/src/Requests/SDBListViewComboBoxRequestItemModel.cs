/*
 * Drop-down editor for a request item's model cell, which stores a model number where 0 means no
 * model. Draw asks GetModel for the model to show, paints its number in a shaded box beside its
 * name, then adds the combo button. GetDisplayText resolves the stored number to a name through
 * the item's study, and SetValue stores the number of the chosen model. The constructor sets the
 * list of models offered; subclasses replace that list and may override GetModel.
 */
using System.Windows.Forms;
using Sytaria.Models;
using SDBListView;
using System.Drawing;
using Sytaria.Study;
namespace Sytaria.Requests
{
	public class SDBListViewComboBoxRequestItemModel : SDBListViewComboBox
	{

		public SDBListViewComboBoxRequestItemModel() : base()
		{
			m_list = new SDBListViewComboBoxListModels();
			m_list.SetEditor(this);
		}

		/// <summary>
		/// Returns no model here, so Draw paints only the combo button unless a subclass supplies
		/// one.
		/// </summary>
		protected virtual SDBModel GetModel ( int line, int column, SDBListViewItemWrapper data )
		{
			return null;
		}

		public override void Draw( Graphics g, Font font, Brush brush, Rectangle itemRect, int line, int column, SDBListViewItemWrapper data )
		{
			SDBModel model = GetModel( line, column, data );
			if ( model != null )
			{
				int reference = (int)(data.GetValue(column));
				// Pads to at least three digits: 7 becomes "007", while 1234 stays "1234".
				string number = string.Format( "{0:000}", model.number );
				string name = model.name;

				Rectangle rectNumber = itemRect;
				Rectangle rectName = itemRect;

				// The number box is as wide as five zero digits in the current font; the name
				// starts 4 pixels after it and stops short of the square combo button on the
				// right.
				int width = (int)(g.MeasureString( "00000", font ).Width);
				rectNumber.Width = width;
				rectName.X += width + 4;
				rectName.Width -= width + 4 + rectName.Height;

				Brush pinkBrush = new SolidBrush ( Color.FromKnownColor( KnownColor.ControlText ) );
				Brush grayBrush = new SolidBrush ( Color.FromKnownColor( KnownColor.Control ) );

				Font fontToUse;
				// A default model has its number drawn in bold.
				if ( model.isDefault )
				{
					fontToUse = new Font ( font.FontFamily, font.Size, font.Style | FontStyle.Bold );
				}
				else
				{
					fontToUse = font;
				}

				g.FillRectangle( grayBrush, rectNumber );
				StringFormat stringFormat = new StringFormat();
				stringFormat.FormatFlags = StringFormatFlags.NoWrap;
				stringFormat.Trimming = StringTrimming.EllipsisCharacter;
				stringFormat.Alignment = StringAlignment.Center;

				// A stored reference of 0 or less leaves the shaded number box empty and draws no
				// name.
				if ( reference > 0 )
				{
					g.DrawString( number, fontToUse, pinkBrush, rectNumber, stringFormat );
					g.DrawString( GetDisplayText( line, column, data ), font, brush, rectName );
				}
			}

			if ( isEnabled( line, column, data ) )
			{
				Rectangle r = itemRect;
				r.X += r.Width - r.Height;
				r.Width = r.Height;
				ControlPaint.DrawComboButton( g, r, ButtonState.Normal );
			}
		}

		public override string GetDisplayText ( int line, int column, SDBListViewItemWrapper data )
		{
			if ( data != null )
			{
				int reference = ( int )(data.GetValue( column ));
				if ( reference == 0 )
				{
					return "";
				}
                // The row is taken to hold an SDBRequestItem, and the number is looked up in that
                // item's study; an unknown number shows as empty text.
                SDBModel model = ((SDBRequestItem)(data.data)).request.study.GetModel( reference );
				if ( model != null )
				{
					return model.name;
				}
				return "";
			}
			return "";
		}

		public override Control GetListParent( SDBListViewItemWrapper data )
		{
            // The drop-down list is hosted by the list view's grandparent control.
            return data.listView.Parent.Parent;
		}

		public override void SetValue ( int line, int column, SDBListViewItemWrapper data, object value )
		{
			// Stores the model's number, not the model; a null value leaves the cell unchanged.
			SDBModel model = (SDBModel)value;
			if ( model != null )
			{
				data.SetValue( column, model.number );
			}
		}

		public override bool AllowReset ()
		{
			return true;
		}

		public override bool isEnabled( int line, int column, SDBListViewItemWrapper data )
		{
			if ( data != null )
			{
				return true;
			}
			return false;
		}

		public override bool isVisible( int line, int column, SDBListViewItemWrapper data )
		{
			if ( data != null )
			{
				return true;
			}
			return false;
		}
	}
}
