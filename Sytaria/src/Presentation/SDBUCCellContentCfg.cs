/*
 * Lets the user rearrange the fields of a cell-content configuration on a grid by dragging them.
 * Mouse down records the pressed cell and the field in it, and mouse move tracks the cell under
 * the pointer, both in m_mouseContext. Mouse up swaps the picked field with the target cell's
 * field in Cfg's X and Y arrays, then raises SelectedIndexChanged. Paint draws the background, the
 * grid, the picked cell and each field's text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sytaria.SDBGraphics;
using Sytaria.Presentation.Data;

namespace Sytaria.Presentation
{
  public class SDBUCCellContentCfg : System.Windows.Forms.UserControl
  {
    public SDBCellContentCfgData Cfg
    {
      get { return m_cfg; }
      set { m_cfg = value; }
    }

    private Container components = null;
    public event EventHandler SelectedIndexChanged;

    private SDBCellContentCfgData m_cfg;

    protected MouseContext m_mouseContext;
    protected struct MouseContext 
    {
      public MouseButtons button;
      public int X;
      public int Y;
      public bool activated;
      public int selectedIndex;
      public int selectedLine;
      public int selectedColumn;
      public int overLine;
      public int overColumn;
    };
    
    public SDBUCCellContentCfg()
    {
      InitializeComponent();
      SetStyle(ControlStyles.UserPaint |
               ControlStyles.AllPaintingInWmPaint |
               ControlStyles.DoubleBuffer, true);
      UpdateStyles();

      m_mouseContext.selectedIndex = -1;
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      this.BackColor = System.Drawing.SystemColors.Window;
      this.Name = "SDBUCCellContentCfg";
      this.Size = new System.Drawing.Size(283, 124);
      this.MouseUp += new MouseEventHandler(SDBUCCellContentCfg_MouseUp);
      this.Paint += new PaintEventHandler(SDBUCCellContentCfg_Paint);
      this.MouseMove += new MouseEventHandler(SDBUCCellContentCfg_MouseMove);
      this.MouseDown += new MouseEventHandler(SDBUCCellContentCfg_MouseDown);
    }

    /// <summary>
    /// Any assignment resets the selection to -1, whatever value is given.
    /// </summary>
    public int selectedIndex { get { return m_mouseContext.selectedIndex; } set { m_mouseContext.selectedIndex = -1; } }

    private void SDBUCCellContentCfg_Paint(object sender, PaintEventArgs e)
    {
      if (m_cfg != null)
      {
        // Line indexes run along x here: the width is divided by nbLines, and the cell size is
        // rounded up.
        int hcw = (int)Math.Ceiling((double)this.Width/(double)SDBCellContentCfgData.nbLines);
        int hch = (int)Math.Ceiling((double)this.Height/(double)SDBCellContentCfgData.nbColumns);

        Brush b = new SolidBrush(m_cfg.backColorData[(int)SDBCellContentData.EColorField.BACK].color);
        e.Graphics.FillRectangle(b, 0, 0, this.Width, this.Height);
        b.Dispose();

        for (int line = 0; line<SDBCellContentCfgData.nbLines; line++)
        {
          for (int column = 0; column<SDBCellContentCfgData.nbColumns; column++)
          {
            e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, line*hcw, column*hch, hcw, hch);
          }
        }

        if (m_mouseContext.selectedIndex > -1)
        {
          e.Graphics.DrawRectangle(SystemPens.Highlight, m_cfg.X[m_mouseContext.selectedIndex]*hcw, m_cfg.Y[m_mouseContext.selectedIndex]*hch, hcw, hch);
        }

        for (int i=0; i<m_cfg.nbFields; i++)
        {
          // The TEST field is hidden while no test is chosen. A field that is not visible gets a
          // stroke across its cell from lower left to upper right.
          if (!(i==(int)SDBCellContentData.EStringField.TEST && m_cfg.test == SDBElementaryTestFactory.NONE))
          {
            Rectangle rect = new Rectangle(m_cfg.X[i]*hcw+1, m_cfg.Y[i]*hch+1, hcw-2, hch-2);
            SDBFont font = new SDBFont(m_cfg.fontData[i]);
            e.Graphics.DrawString(m_cfg.strings[i], font.font, font.brush, rect, font.stringFormat);

            if (!m_cfg.visible[i])
            {
              e.Graphics.DrawLine(SystemPens.ControlDarkDark, m_cfg.X[i]*hcw, (m_cfg.Y[i]+1)*hch, (m_cfg.X[i]+1)*hcw, m_cfg.Y[i]*hch);
            }
            font.Dispose();
          }
        }
      }
    }

    private void GetCellFromPoint(Point mp, ref int l, ref int c)
    {
      l = -1;
      c = -1;

      if (m_cfg != null)
      {
        int hch = (int)Math.Ceiling((double)this.Height/(double)SDBCellContentCfgData.nbLines);
        int hcw = (int)Math.Ceiling((double)this.Width/(double)SDBCellContentCfgData.nbColumns);

        l = (int) Math.Floor((double)mp.Y/hch);
        c = (int) Math.Floor((double)mp.X/hcw);
        
        if (l > 2)
          l = 2;

        if (c > 2)
          c = 2;
      }
    }

    private int GetContentIndex(int l, int c)
    {
      if (m_cfg != null)
      {
        for (int i=0; i<m_cfg.nbFields; i++)
        {
          if (m_cfg.X[i] == c && m_cfg.Y[i] == l)
            return i;
        }
      }
      return -1;
    }

    private int GetContentIndexFromPoint(Point mp)
    {
      int l = -1;
      int c = -1;
      GetCellFromPoint(mp, ref l, ref c);
      return GetContentIndex(l, c);
    }

    /// <summary>
    /// The hovered cell starts as the pressed cell, so a release without movement leaves the field
    /// where it is.
    /// </summary>
    private void SDBUCCellContentCfg_MouseDown(object sender, MouseEventArgs e)
    {
      m_mouseContext.X = e.X;
      m_mouseContext.Y = e.Y;

      GetCellFromPoint(new Point(m_mouseContext.X, m_mouseContext.Y), ref m_mouseContext.selectedLine, ref m_mouseContext.selectedColumn);
      
      m_mouseContext.overLine = m_mouseContext.selectedLine;
      m_mouseContext.overColumn = m_mouseContext.selectedColumn;

      m_mouseContext.selectedIndex = GetContentIndex(m_mouseContext.selectedLine, m_mouseContext.selectedColumn);
      
      if (m_mouseContext.selectedIndex >= 0)
      {
        Cursor = Cursors.Hand;
      }
      this.Refresh();
    }

    private void SDBUCCellContentCfg_MouseUp(object sender, MouseEventArgs e)
    {
      Cursor = Cursors.Default;

      // A field already in the target cell moves to the start cell, so the two swap places; an
      // empty target just receives the picked field.
      if (m_cfg != null && m_mouseContext.selectedIndex >= 0 && m_mouseContext.overColumn >= 0 && m_mouseContext.overLine >= 0)
      {
        int i = GetContentIndex(m_mouseContext.overLine, m_mouseContext.overColumn);
        if (i >= 0)
        {
          m_cfg.X[i] = m_mouseContext.selectedColumn;
          m_cfg.Y[i] = m_mouseContext.selectedLine;
        }

        m_cfg.X[m_mouseContext.selectedIndex] = m_mouseContext.overColumn;
        m_cfg.Y[m_mouseContext.selectedIndex] = m_mouseContext.overLine;
      }

      // Raised after every release, moved or not, with null arguments.
      if (SelectedIndexChanged != null)
      {
        SelectedIndexChanged(this, null);
      }

      this.Refresh();
    }

    /// <summary>
    /// Tracks the hovered cell even with no button held, without repainting.
    /// </summary>
    private void SDBUCCellContentCfg_MouseMove(object sender, MouseEventArgs e)
    {
      m_mouseContext.X = e.X;
      m_mouseContext.Y = e.Y;

      GetCellFromPoint(new Point(e.X, e.Y), ref m_mouseContext.overLine, ref m_mouseContext.overColumn);
    }
  }
}
