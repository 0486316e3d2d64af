/*
 * Builds a vertical table header as a tree of cells and splits it into page headers that fit a
 * given width. The roots of the tree are kept in m_blocks, and the final cells, in tree order, in
 * m_allCells. Build fills both lists from the header data, and UpdateElementaryTables rebuilds the
 * label children of the final cells shown on a page. UpdateBounds derives width, depth and height
 * from m_allCells. SplitHeader copies final cells onto pages together with their ancestors, then
 * recomputes the bounds of each page.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

using SHCP = Sytaria.Presentation.Data;
using SDBPG = Sytaria.SDBGraphics;
using TorriraUtils = Sytaria.Utils;

using Sytaria.Presentation.TableCells;

namespace Sytaria.Presentation
{
  public class SDBTableVHeader : SDBTableHeader
  {
    public SDBTableVHeader( SDBTableSettings tableSettings ) : base( tableSettings )
    {
      m_direction = 0; // vertical header !

      m_tableHeaderData = tableSettings.data.vHeader;
      m_depth = m_tableHeaderData.depth;
    }
    
    /// <summary>
    /// InitFromCellData runs before m_tableHeaderData and m_depth are taken from the inherited
    /// settings, so this header starts with only the ancestor chain of vCellData.
    /// </summary>
    public SDBTableVHeader( SDBTableVHeader parent, SDBTableCellData vCellData ) : base( parent )
    {
      m_direction = 0; // vertical header !

      InitFromCellData( vCellData );
      m_tableHeaderData = tableSettings.data.vHeader;

      m_depth = m_tableHeaderData.depth;
    }

    #region Initialisation

    /// <summary>
    /// Recursing to the root first means each cell is created under its already-built parent copy.
    /// For the chain root, group, leaf, the copies are made in that order, root goes into m_blocks,
    /// and the leaf copy is returned.
    /// </summary>
    protected override SDBTableCell InitFromCellData( SDBTableCellData cellData )
    {
      SDBTableCell tableCell;

      if ( cellData.parent != null )
      {
        SDBTableCell nativeParent = InitFromCellData( cellData.parent );
        tableCell = cellData.TableCell( nativeParent );
        if ( cellData.final )
        {
          m_allCells.Add( tableCell );
        }
      }
      else
      {
        tableCell = cellData.TableCell( null );
        m_blocks.Add( tableCell );
        if ( cellData.final )
        {
          m_allCells.Add( tableCell );
        }
      }
      
      return tableCell;
    }    
    
    public override void Init()
    {
      base.Init();
      UpdateElementaryTables(0);
    }

    /// <summary>
    /// Clearing both lists lets Build run again without duplicating cells; only top-level cells are
    /// added to m_blocks here.
    /// </summary>
    public override void Build()
    {
      m_blocks.Clear();
      m_allCells.Clear();

      foreach ( SDBTableCellData cellData in m_tableHeaderData.blocks )
      {
        SDBTableCell block = ProcessCellData( cellData, null );
        m_blocks.Add( block );
      }
      UpdateBounds();
    }
    
    public override void Refresh( int pageIndex )
    {
      UpdateElementaryTables( pageIndex );
    }

    /// <summary>
    /// A cell is created before its children, so final cells enter m_allCells in depth-first
    /// preorder.
    /// </summary>
    protected override SDBTableCell ProcessCellData( SDBTableCellData cellData, SDBTableCell parent )
    {
      SDBTableCell tableCell = cellData.TableCell( parent );

      if ( cellData.final )
      {
        m_allCells.Add( tableCell );
      }

      foreach ( SDBTableCellData childData in cellData.children )
      {
        ProcessCellData( childData, tableCell );
      }

      return tableCell;
    }
    #endregion

    /// <summary>
    /// index and final are ignored, and the one shared m_format is overwritten on each call, with
    /// VJustify driving Alignment and HJustify driving LineAlignment.
    /// </summary>
    public override StringFormat GetFormat( int index, bool final)
    {
      m_format.Alignment = ( StringAlignment ) ( ( SHCP.SDBTableVHeaderData ) m_tableHeaderData ).VJustify;
      m_format.LineAlignment = ( StringAlignment )( ( SHCP.SDBTableVHeaderData )m_tableHeaderData ).HJustify;
      return m_format;
    }

    /// <summary>
    /// VW is the width still free on lastPage, and parent is the copy under which the next copy is
    /// attached; both are shared through the recursion by ref. Returns the copy of vCellFrom on the
    /// last page it reached, or null if nothing was copied.
    /// </summary>
    public SDBTableCell SplitVHeader( SDBTableCell vCellFrom, int page, int boundsW, ref int VW, ref SDBTableVHeader lastPage, ref SDBTableCell parent, ArrayList pageList )
    {
      SDBTableCell splitTableCell = null;

      // A page break opens a new page, but a current page with no final cells is reused after its
      // blocks are dropped. Either way the full width becomes free again.
      if ( vCellFrom.data.pageBreak )
      {
        if ( lastPage == null || ( lastPage != null && lastPage.allCells.Count > 0 ) )
        {
          lastPage = new SDBTableVHeader( m_tableSettings );
          lastPage.InitFromHeader( this );
          pageList.Add( lastPage );
        }
        else if ( lastPage != null )
        {
          lastPage.blocks.Clear();
        }

        lastPage.index = ( ( SDBTableBlockData )vCellFrom.data ).riIndex;
        lastPage.occurence = ( ( SDBTableBlockData )vCellFrom.data ).occurence;
        VW = boundsW;
      }

      if ( vCellFrom.children.Count > 0 )
      {
        if ( lastPage == null )
        {
          lastPage = new SDBTableVHeader( m_tableSettings );
          lastPage.InitFromHeader( this );
          pageList.Add( lastPage );
        }
        if ( lastPage.blocks.Count == 0 )
        {
          splitTableCell = lastPage.InitFromCellAndHeader( this, vCellFrom.data );
          parent = splitTableCell.parent;
        }
        else
        {
          splitTableCell = vCellFrom.data.TableCell( parent );
          if ( parent == null )
          {
            lastPage.blocks.Add( splitTableCell );
          }
        }
        parent = splitTableCell;

        SDBTableCell childCopy = null;

        // When a child opens a new page, the copy it returns has a parent on that page, so
        // splitTableCell follows it and the last line moves parent back up one level.
        foreach ( SDBTableCell vCellChild in vCellFrom.children )
        {
          childCopy = SplitVHeader( vCellChild, page, boundsW, ref VW, ref lastPage, ref parent, pageList );

          if ( childCopy != null )
          {
            splitTableCell = childCopy.parent;
          }
        }
        parent = splitTableCell.parent;
      }
      else if ( ( vCellFrom.children.Count == 0 ) && vCellFrom.visible )  // la cellule n'a pas de contenu ...
      {
        if ( m_tableHeaderData.displayEmpty || ( vCellFrom.data.empty != null && vCellFrom.data.empty[page] == false ) )
        {
          // The leaf fits if the page has at least one column unit left. For example, with
          // boundsW 300 and uWidth 100, the page holds the first leaf plus two more before a new
          // page starts.
          bool split = ( lastPage != null && VW >= m_tableHeaderData.uWidth );

          if ( split )
          {
            VW -= m_tableHeaderData.uWidth;
            splitTableCell = vCellFrom.data.TableCell( parent );
          }
          else
          {
            // A new page starts with this leaf already placed: with boundsW 300 and uWidth 100, VW
            // becomes 200.
            if ( lastPage != null && parent.children.Count == 0 )
            {
              RemoveString( parent );
            }
            lastPage = new SDBTableVHeader( m_tableSettings );
            pageList.Add( lastPage );
            splitTableCell = lastPage.InitFromCellAndHeader( this, vCellFrom.data );
            parent = splitTableCell.parent;
            VW = boundsW - m_tableHeaderData.uWidth;
          }
        }
      }

      // The copy is skipped if it is already the page's last entry, as happens when it is returned
      // up through several levels.
      if ( splitTableCell != null && splitTableCell.data.final )
      {
        if ( ( lastPage.allCells.Count == 0 ) || splitTableCell != lastPage.allCells[lastPage.allCells.Count - 1] )
        {
          lastPage.allCells.Add( splitTableCell );
        }
      }

      return splitTableCell;
    }

    /// <summary>
    /// parent is reset for each block, so each block's copies start at top level. Afterwards,
    /// blocks without children, pages without blocks and a last page with no final cells are
    /// dropped.
    /// </summary>
    public void SplitVHeader( int page, int boundsW, ArrayList pageList )
    {
      int VW = boundsW;

      SDBTableVHeader lastPage = null;
      SDBTableCell    parent = null;

      foreach ( SDBTableCell block in m_blocks )
      {
        parent = null;
        SplitVHeader( block, page, boundsW, ref VW, ref lastPage, ref parent, pageList );
      }
      RemoveEmptyBlocks( pageList );
      RemoveEmptyPages( pageList );

      if ( lastPage != null && lastPage.allCells.Count == 0 )
      {
        pageList.Remove( lastPage );
      }
    }

    /// <summary>
    /// Matches are collected first and removed in a second pass, since an ArrayList cannot change
    /// while foreach enumerates it.
    /// </summary>
    private void RemoveEmptyPages( ArrayList pageList )
    {
      ArrayList list = new ArrayList();

      foreach ( SDBTableVHeader table in pageList )
      {
         if ( table.blocks.Count == 0 )
        {
          list.Add( table );
        }
      }
      foreach ( SDBTableVHeader table in list )
      {
        pageList.Remove( table );
      }
    }

    private void RemoveEmptyBlocks( ArrayList pageList )
    {
      foreach ( SDBTableVHeader table in pageList )
      {
        ArrayList blocks = new ArrayList();
        foreach ( SDBTableCell block in table.blocks )
        {
          if ( block.children.Count == 0 )
          {
            blocks.Add( block );
          }
        }
        foreach ( SDBTableCell block in blocks )
        {
          table.blocks.Remove( block );
        }
      }
    }
    
    public override void SplitHeader( int page, int size, ArrayList pages )
    {
      SplitVHeader( page, size, pages );
      foreach ( SDBTableHeader vHeader in pages )
      {
        vHeader.UpdateBounds();
      }
    }

    #region Gestion des bords

    /// <summary>
    /// Width is uWidth times the number of visible final cells. Depth is the highest visible stage
    /// plus one, so stages 0 to n give n+1 lines. If no cell is visible, the depth stays 0
    /// and the height is 0.
    /// </summary>
    public override void UpdateBounds()
    {
      m_tWidth = 0;
      m_tHeight = 0;

      m_depth = 0;

      foreach ( SDBTableCell cell in m_allCells )
      {
        if (cell.visible)
        {
          if ( cell.data.stage > depth )
          {
            m_depth = cell.data.stage;
          }

          // Label children count toward depth too: a visible leaf at stage 2 with a visible child
          // at stage 3 gives a depth of 4.
          foreach ( SDBTableCell childCell in cell.children )
          {
            if ( childCell.visible && ( childCell.data.stage > depth ) )
            {
              m_depth = childCell.data.stage;
            }
          }

          m_tWidth += m_tableHeaderData.uWidth;
        }
      }

      if ( m_tWidth > 0 )
      {
        m_depth++;
      }

      for ( int stage = 0; stage < m_depth; stage++ )
      {
        m_tHeight += height( stage );
      }
    }

    #endregion 

    /// <summary>
    /// A negative pageIndex changes nothing. Otherwise, each visible final cell shown on that page,
    /// by the same test as in SplitVHeader, has its children replaced by new label cells built from
    /// its data. Cells that are not shown keep their old children.
    /// </summary>
    public void UpdateElementaryTables(int pageIndex)
    {
      if ( pageIndex >= 0 )
      {
        foreach ( SDBTableCell cell in m_allCells )
        {
          if ( cell.visible )
          {
            if ( m_tableHeaderData.displayEmpty || ( cell.data.empty != null && cell.data.empty[pageIndex] == false ) )
            {
              cell.children.Clear();
              foreach ( SDBTableTestLabelCellData data in cell.data.children )
              {
                SDBTableTestLabelCell child = new SDBTableTestLabelCell( cell, data );
                cell.children.Add( child );
              }
            }
          }
        }
        UpdateBounds();
      }
    }
  }
}
