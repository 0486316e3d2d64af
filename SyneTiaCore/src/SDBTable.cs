/*
 * Holds a grid of SDBCell objects in one of two modes. The (rows, cols) constructor gives a fixed
 * array that is returned as is; the parameterless one keeps a hashtable of cells created on demand
 * by Cell, keyed by row and column. In that mode GetCells rebuilds a dense array on each call,
 * filling unset positions with new blank cells.
 */
using System;
using System.Collections;

namespace SyneTia.Core
{
	/// <summary>
	/// Description résumée de SDBTable.
	/// </summary>
	public class SDBTable : SDBFormatterObject
	{
		#region Champs
		public string CellsPadding = "0";
		public string CellSpacing = "0";
		public string Width = "100%";
		public string UWidth = "30";

		/// <summary>
		/// Keeps keys distinct: row 1, column 12 gives "1\xff12" while row 11, column 2 gives
		/// "11\xff2".
		/// </summary>
		private static char	_separator = '\xff';

		Hashtable _definedCells;
		bool	_fixedSize;
		SDBCell[,]	_cells;

		int	_currentRow;
		int	_currentCol;
		#endregion

		#region Propriétés
		public int CurrentRow
		{
			get{return _currentRow;}
			set{_currentRow = value;}
		}
		public int CurrentCol
		{
			get{return _currentCol;}
			set{_currentCol = value;}
		}
		public SDBCell[,] Cells
		{
			get{return GetCells();}
		}
		#endregion

		#region Constructeur
		public SDBTable(int rows, int cols)
		{
			_fixedSize = true;
			_cells = new SDBCell[rows, cols];
		}
		public SDBTable()
		{
			_fixedSize = false;
			_definedCells = new Hashtable();
		}
		#endregion

		#region Méthodes
		public SDBCell[,] GetCells()
		{
			if (_fixedSize)
			{
				return _cells;
			}
			else
			{
				return buildCells();
			}
		}

		string getKey(int row, int col)
		{
			return row.ToString() + _separator + col.ToString();
		}

		public SDBCell Cell(int row, int col)	//indices 0-based
		{
			if (_fixedSize)
			{
				return _cells[row, col];
			}
			else
			{
				string key = getKey(row, col);
				if (_definedCells.Contains(key))
				{
					return _definedCells[key] as SDBCell;
				}
				else
				{
					SDBCell c = new SDBCell(row, col);
					_definedCells.Add(key, c);
					// Drops any previously built array now that the set of cells has changed.
					_cells = null;
					return c;
				}
			}
		}
		public SDBCell Cell()
		{
			return Cell(_currentRow, _currentCol);
		}

		public SDBCell[,] buildCells()
		{
			int nbRows = 0;
			int nbCols = 0;
			// The size is max row + 1 by max of Column + Colspan; a single cell at row 1, column 1
			// with Colspan 2 gives a 2 by 3 grid. Gap cells made here are not stored in the
			// hashtable.
			foreach(SDBCell c in _definedCells.Values)
			{
				nbRows = Math.Max(c.Row+1, nbRows);
				nbCols = Math.Max(c.Column+c.Colspan, nbCols);
			}
			if (nbRows==0 || nbCols==0)
			{
				return null;
			}
			_cells = new SDBCell[nbRows, nbCols];
			for(int i=0; i<nbRows; i++)
			{
				for (int j=0; j<nbCols; j++)
				{
					string key = getKey(i, j);
					if (_definedCells.Contains(key))
					{
						_cells[i, j] = _definedCells[key] as SDBCell;
					}
					else
					{
						SDBCell c = new SDBCell(i, j);
						_cells[i, j] = c;
					}
				}
			}
			return _cells;
		}
		#endregion
	}
}
