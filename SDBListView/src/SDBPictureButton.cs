/*
 * On every text change, the button makes its image transparent. MakeTransparent without a colour
 * uses the bitmap's bottom-left pixel colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SDBListView
{
    public sealed class SDBPictureButton : System.Windows.Forms.Button
    {
        public SDBPictureButton()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.TextChanged += new System.EventHandler(this.SDBPictureButton_TextChanged);
        }

        private void SDBPictureButton_TextChanged(object sender, EventArgs e)
        {
            // The image must be a Bitmap for this cast to succeed.
            if(this.Image != null)
                ((Bitmap)this.Image).MakeTransparent();
        }
    }
}
