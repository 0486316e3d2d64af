/*
 * Runs significance tests and confidence intervals over one page of a cross table held in a
 * four-dimensional cube indexed by page, column, line and value slot, and writes per-cell results
 * into a three-dimensional tests array or appends a summary row to a list. The caller builds the
 * object with the page, its column and line cells and the candidate total cells, then calls one
 * Compute method per test. Each test loops over column and line pairs and skips pairs by the
 * result of SDBRequest.isMNB. It asks a GetAdequateTotal variant which total cell to divide by, a
 * choice that depends on IsWeighted and on each cell's LMI.weight flag. The proportions and means
 * tests pack every significant comparison into one double per cell as powers of two.
 */
using Sytaria.Presentation.TableCells;
using Sytaria.Requests;
using System;
using System.Windows.Forms;
using Sytaria.Presentation;
using Sytaria.Models;
using System.Collections;
using System.Collections.Generic;

namespace Sytaria.Presentation.Data
{
    /// <summary>
    /// Holds one page's column and line cells plus candidate total cells, all as SDBTableCellData
    /// whose cellIndex addresses the cube; the object keeps no results of its own, since every
    /// Compute method writes into arrays or lists the caller passes in.
    /// </summary>
    public class SDBElementaryTable
    {
        /// <summary>
        /// The page.
        /// </summary>
        private SDBTableCellData _page;

        /// <summary>
        /// The columns.
        /// </summary>
        private ArrayList _columns = new ArrayList();

        /// <summary>
        /// The column TUW.
        /// </summary>
        private SDBTableCellData _columnTUW = null;

        /// <summary>
        /// The column TW.
        /// </summary>
        private SDBTableCellData _columnTW = null;

        /// <summary>
        /// The column AUW.
        /// </summary>
        private SDBTableCellData _columnAUW = null;

        /// <summary>
        /// The column AW.
        /// </summary>
        private SDBTableCellData _columnAW = null;

        /// <summary>
        /// The column NTUW. 
        /// </summary>
        private SDBTableCellData _columnNTUW = null;
        
        /// <summary>
        /// The column NTW.
        /// </summary>
        private SDBTableCellData _columnNTW = null;

        /// <summary>
        /// The lines.
        /// </summary>
        private ArrayList _lines = new ArrayList();

        /// <summary>
        /// The line TUW.
        /// </summary>
        private SDBTableCellData _lineTUW = null;

        /// <summary>
        /// The line TW.
        /// </summary>
        private SDBTableCellData _lineTW = null;

        /// <summary>
        /// The line AUW.
        /// </summary>
        private SDBTableCellData _lineAUW = null;

        /// <summary>
        /// The line AW.
        /// </summary>
        private SDBTableCellData _lineAW = null;

        /// <summary>
        /// The line NTUW.
        /// </summary>
        private SDBTableCellData _lineNTUW = null;

        /// <summary>
        /// The line NTW.
        /// </summary>
        private SDBTableCellData _lineNTW = null;

        /// <summary>
        /// The default request weighting. 
        /// </summary>
        private Boolean _defaultRequestWeighting;

        /// <summary>
        /// Initializes a new instance of the <see cref="SDBElementaryTable" /> class.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="columns">The columns.</param>
        /// <param name="columnTUW">The column TUW.</param>
        /// <param name="columnTW">The column TW.</param>
        /// <param name="columnAUW">The column AUW.</param>
        /// <param name="columnAW">The column AW.</param>
        /// <param name="lines">The lines.</param>
        /// <param name="defaultRequestWeighting">if set to <c>true</c> [default request weighting].</param>
        public SDBElementaryTable(SDBTableCellData page, ArrayList columns, SDBTableCellData columnTUW, SDBTableCellData columnTW, SDBTableCellData columnAUW, SDBTableCellData columnAW, ArrayList lines, Boolean defaultRequestWeighting)
        {
            // The page's cellIndex becomes the first index of every cube and tests access made by
            // the Compute methods.
            _page = page;
            // AddRange copies the references into this object's own lists, so later changes to the
            // caller's ArrayLists do not reach this table; a null argument makes AddRange throw.
            _columns.AddRange(columns);
            _lines.AddRange(lines);
            // Only the four column totals are set here; the NTUW and NTW columns and all six line
            // totals keep their null defaults, so every line total resolves to null and the
            // methods that check for it skip the cell or return.
            _columnTUW = columnTUW;
            _columnTW = columnTW;
            _columnAUW = columnAUW;
            _columnAW = columnAW;

            // Fallback used by IsWeighted when none of the column, line or page cells is flagged
            // Weighted.
            _defaultRequestWeighting = defaultRequestWeighting;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SDBElementaryTable" /> class.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="columns">The columns.</param>
        /// <param name="columnTUW">The column TUW.</param>
        /// <param name="columnTW">The column TW.</param>
        /// <param name="columnAUW">The column AUW.</param>
        /// <param name="columnAW">The column AW.</param>
        /// <param name="columnNTUW">The column NTUW.</param>
        /// <param name="columnNTW">The column NTW.</param>
        /// <param name="lines">The lines.</param>
        /// <param name="lineTUW">The line TUW.</param>
        /// <param name="lineTW">The line TW.</param>
        /// <param name="lineAUW">The line AUW.</param>
        /// <param name="lineAW">The line AW.</param>
        /// <param name="lineNTUW">The line NTUW.</param>
        /// <param name="lineNTW">The line NTW.</param>
        /// <param name="defaultRequestWeighting">if set to <c>true</c> [default request weighting].</param>
        public SDBElementaryTable(SDBTableCellData page, ArrayList columns, SDBTableCellData columnTUW, SDBTableCellData columnTW, SDBTableCellData columnAUW, SDBTableCellData columnAW, SDBTableCellData columnNTUW, SDBTableCellData columnNTW, ArrayList lines, SDBTableCellData lineTUW, SDBTableCellData lineTW, SDBTableCellData lineAUW, SDBTableCellData lineAW, SDBTableCellData lineNTUW, SDBTableCellData lineNTW, Boolean defaultRequestWeighting)
        {
            // Same storage as the shorter constructor, but every candidate total is supplied,
            // including the NTUW and NTW variants that only GetAdequateTotalForArrayChi2 reads.
            _page = page;
            _columns.AddRange(columns);
            _lines.AddRange(lines);
            _columnTUW = columnTUW;
            _columnTW = columnTW;
            _columnAUW = columnAUW;
            _columnAW = columnAW;
            _columnNTUW = columnNTUW;
            _columnNTW = columnNTW;
            // ComputeChi2, ComputeProportions and ComputeArrayChi2 resolve their line total
            // (lineT) from these; leaving them all null makes those methods skip cells.
            _lineTUW = lineTUW;
            _lineTW = lineTW;
            _lineAUW = lineAUW;
            _lineAW = lineAW;
            _lineNTUW = lineNTUW;
            _lineNTW = lineNTW;

            _defaultRequestWeighting = defaultRequestWeighting;
        }

        /// <summary>
        /// Gets whether the cell whose line, columns and page are provided would not be weighted
        /// since the line, the column and the page are all flagged with NW.
        /// </summary>
        /// <param name="page"></param>
        /// <param name="column"></param>
        /// <param name="line"></param>
        /// <returns></returns>
        public Boolean GetCellWeight(SDBTableCellData page, SDBTableCellData column, SDBTableCellData line)
        {
            // IsWeighted is checked first, and only when it is true are the LMI objects of page,
            // column and line read, so all three must be non-null in that case. A null LMI counts
            // the same as one whose weight flag is false.
            if (IsWeighted(column, line, page))
            {
                if (page.LMI == null || (page.LMI != null && !page.LMI.weight))
                {
                    if (column.LMI == null || (column.LMI != null && !column.LMI.weight))
                    {
                        // Example: column flagged Weighted and all three LMI null gives true; the
                        // same column with line.LMI.weight set gives false, because one cell
                        // carries its own weight flag.
                        if (line.LMI == null || (line.LMI != null && !line.LMI.weight))
                        {
                            return true;
                        }
                    }
                }
            }
            // Reached when nothing is weighted (IsWeighted false) or when any of the three cells
            // has LMI.weight set.
            return false;
        }

        /// <summary>
        /// Determines whether the specified column is weighted.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="line">The line.</param>
        /// <param name="page">The page.</param>
        /// <returns>
        ///   <c>true</c> if the specified column is weighted; otherwise, <c>false</c>.
        /// </returns>
        private Boolean IsWeighted(SDBTableCellData column, SDBTableCellData line, SDBTableCellData page)
        {
            // Checks column, then line, then page, and null arguments are skipped rather than
            // dereferenced. Since any one flag gives true, the order does not change the result,
            // which is why callers may pass line and column swapped.
            if (column != null && column.Weighted) { return true; }
            if (line != null && line.Weighted) { return true; }
            if (page != null && page.Weighted) { return true; }
            // With no flag set, the request-wide default from the constructor decides, so a table
            // built with true treats every cell as weighted.
            return this._defaultRequestWeighting;
        }
               
        /// <summary>
        /// Gets the adequate column and line total.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="column">The column.</param>
        /// <param name="columnTUW">The column TUW.</param>
        /// <param name="columnTW">The column TW.</param>
        /// <param name="columnAUW">The column AUW.</param>
        /// <param name="columnAW">The column AW.</param>
        /// <param name="columnT">The column T.</param>
        /// <param name="line">The line.</param>
        /// <param name="lineTUW">The line TUW.</param>
        /// <param name="lineTW">The line TW.</param>
        /// <param name="lineAUW">The line AUW.</param>
        /// <param name="lineAW">The line AW.</param>
        /// <param name="lineT">The line T.</param>
        private void GetAdequateTotal(SDBTableCellData page, SDBTableCellData column, SDBTableCellData columnTUW, 
            SDBTableCellData columnTW, SDBTableCellData columnAUW, SDBTableCellData columnAW, out SDBTableCellData columnT, 
            SDBTableCellData line, SDBTableCellData lineTUW, SDBTableCellData lineTW, SDBTableCellData lineAUW, 
            SDBTableCellData lineAW, out SDBTableCellData lineT)
        {
            // Three cases pick the out totals. Case one: weighted and no LMI.weight flag on page,
            // column or line, so the TW total is used, falling back to AW. Case two: not weighted,
            // so the chain TUW, AUW, TW, AW takes the first non-null. Case three: weighted but
            // some cell has its own LMI.weight, so only TUW or AUW qualify and the result may be
            // null.
            if (IsWeighted(column, line, page))
            {
                if (page.LMI == null || (page.LMI != null && !page.LMI.weight))
                {
                    if (column.LMI == null || (column.LMI != null && !column.LMI.weight))
                    {
                        if (line.LMI == null || (line.LMI != null && !line.LMI.weight))
                        {
                            // Line and column totals resolve independently, so lineT may come from
                            // TW while columnT comes from AW.
                            lineT = lineTW != null ? lineTW : lineAW;
                            columnT = columnTW != null ? columnTW : columnAW;
                            return;
                        }
                    }
                }
            }

            // Reaching this point with IsWeighted true means case three; the check is repeated
            // because the first block returns only when all of its nested conditions hold.
            if (!IsWeighted(column, line, page))
            {
                // Example: lineTUW null and lineAUW set gives lineAUW; if all four are null, lineT
                // is null and callers skip the cell.
                lineT = lineTUW != null ? lineTUW : lineAUW != null ? lineAUW : lineTW != null ? lineTW : lineAW;
                columnT = columnTUW != null ? columnTUW : columnAUW != null ? columnAUW : columnTW != null ? columnTW : columnAW;
                return;
            }

            // W-suffixed totals are never chosen here, so when TUW and AUW are both null the out
            // value is null.
            lineT = lineTUW != null ? lineTUW : lineAUW;
            columnT = columnTUW != null ? columnTUW : columnAUW;

            return;
        }

        /// <summary>
        /// Gets the adequate column and line total for Array Chi2.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="column">The column.</param>
        /// <param name="columnTUW">The column TUW.</param>
        /// <param name="columnTW">The column TW.</param>
        /// <param name="columnAUW">The column AUW.</param>
        /// <param name="columnAW">The column AW.</param>
        /// <param name="columnNTUW">The column NTUW.</param>
        /// <param name="columnNTW">The column NTW.</param>
        /// <param name="columnT">The column T.</param>
        /// <param name="line">The line.</param>
        /// <param name="lineTUW">The line TUW.</param>
        /// <param name="lineTW">The line TW.</param>
        /// <param name="lineAUW">The line AUW.</param>
        /// <param name="lineAW">The line AW.</param>
        /// <param name="lineNTUW">The line NTUW.</param>
        /// <param name="lineNTW">The line NTW.</param>
        /// <param name="lineT">The line T.</param>
        private void GetAdequateTotalForArrayChi2(SDBTableCellData page, SDBTableCellData column, SDBTableCellData columnTUW, 
            SDBTableCellData columnTW, SDBTableCellData columnAUW, SDBTableCellData columnAW, SDBTableCellData columnNTUW, 
            SDBTableCellData columnNTW, out SDBTableCellData columnT, SDBTableCellData line, 
            SDBTableCellData lineTUW, SDBTableCellData lineTW, SDBTableCellData lineAUW, SDBTableCellData lineAW,
            SDBTableCellData lineNTUW, SDBTableCellData lineNTW, out SDBTableCellData lineT)
        {
            // Same three cases as the out-parameter GetAdequateTotal, with the NT variants tried
            // first in each chain: NTW before TW and AW in the first case, NTUW before TUW and AUW
            // in the others.
            if (IsWeighted(column, line, page))
            {
                if (page.LMI == null || (page.LMI != null && !page.LMI.weight))
                {
                    if (column.LMI == null || (column.LMI != null && !column.LMI.weight))
                    {
                        if (line.LMI == null || (line.LMI != null && !line.LMI.weight))
                        {
                            // The ?? chain returns the first non-null; for example lineNTW null
                            // and lineTW set gives lineTW.
                            lineT = lineNTW ?? lineTW ?? lineAW;
                            columnT = columnNTW ?? columnTW ?? columnAW;
                            return;
                        }
                    }
                }
            }

            if (!IsWeighted(column, line, page))
            {
                // Not weighted: the three UW-suffixed candidates come first, then the three
                // W-suffixed ones, so a total is found whenever any of the six is set.
                lineT = lineNTUW ?? lineTUW ?? lineAUW ?? lineNTW ?? lineTW ?? lineAW;
                columnT = columnNTUW ?? columnTUW ?? columnAUW ?? columnNTW ?? columnTW ?? columnAW;
                return;
            }

            // Weighted with an LMI.weight flag set: only the UW-suffixed candidates qualify, so
            // the result is null when all three are null and ComputeArrayChi2 then returns without
            // adding a row.
            lineT = lineNTUW ?? lineTUW ?? lineAUW;
            columnT = columnNTUW ?? columnTUW ?? columnAUW;

            return;
        }

        /// <summary>
        /// Gets the adequate total.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="line">The line.</param>
        /// <param name="column">The column.</param>
        /// <param name="totalUW">The total UW.</param>
        /// <param name="totalW">The total W.</param>
        /// <param name="AUW">The AUW.</param>
        /// <param name="AW">The AW.</param>
        /// <returns></returns>
        private SDBTableCellData GetAdequateTotal(
            SDBTableCellData page, SDBTableCellData line, SDBTableCellData column, 
            SDBTableCellData totalUW, SDBTableCellData totalW, SDBTableCellData AUW, SDBTableCellData AW)
        {
            // Single-total form used by ComputeProportions and ComputeMeans. The weighted,
            // flag-free case returns totalW or else AW; past that, totalUW then AUW are returned
            // if present, and only when neither exists does an unweighted cell fall back to totalW
            // or AW while a weighted cell gets null.
            if (this.IsWeighted(column, line, page))
            {
                if (page.LMI == null || (page.LMI != null && !page.LMI.weight))
                {
                    if (column.LMI == null || (column.LMI != null && !column.LMI.weight))
                    {
                        if (line.LMI == null || (line.LMI != null && !line.LMI.weight))
                        {
                            return totalW == null ? AW : totalW;
                        }
                    }
                }
            }

            // Unlike the out-parameter form, totalUW and AUW are returned here whether or not
            // IsWeighted is true.
            if (totalUW != null) { return totalUW; }
            if (AUW != null) { return AUW; }

            // Example: IsWeighted false, totalUW and AUW null, totalW set gives totalW.
            if (!this.IsWeighted(column, line, page)) { return totalW == null ? AW : totalW; }

            // Null makes ComputeProportions skip the cell, or makes ComputeMeansForColumnTotal
            // return without a comparison.
            return null;
        }

        /// <summary>
        /// Computes the chi2 test.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="tests">The tests.</param>
        public void ComputeChi2(Double[, , ,] cube, Double[, ,] tests)
        {
            // Runs a 2x2 chi-square test of each cell against the rest of its line and column and
            // stores a signed level from -3 to 3 in tests. Cells that are skipped keep whatever
            // tests already held, since nothing is written for them.
            for (int columnIndex = 0; columnIndex < this._columns.Count; columnIndex++)
            {
                SDBTableCellData column = (SDBTableCellData)this._columns[columnIndex];
                for (int lineIndex = 0; lineIndex < this._lines.Count; lineIndex++)
                {
                    SDBTableCellData line = (SDBTableCellData)this._lines[lineIndex];

                    // Pairs for which isMNB returns non-null are left out here; ComputeMeans and
                    // ComputeCI handle exactly those pairs.
                    if (Sytaria.Requests.SDBRequest.isMNB(column.MI, line.MI, this._page.MI) != null) { continue; }

                    SDBTableCellData lineT = null;
                    SDBTableCellData columnT = null;
                    // Column total first, then line total; this overload takes column arguments
                    // before line arguments.
                    this.GetAdequateTotal(this._page, column, this._columnTUW, this._columnTW, this._columnAUW, this._columnAW, out columnT, line, this._lineTUW, this._lineTW, this._lineAUW, this._lineAW, out lineT);
                    if (lineT == null || columnT == null)
                    {
                        continue;
                    }

                    // columnTValue is the line's value in the total column, columnValue is this
                    // column's value on the total line, lineValue is the cell, and lineTValue is
                    // where both totals meet, so together they give the four margins of a 2x2
                    // table.
                    Double columnTValue = cube[this._page.cellIndex, columnT.cellIndex, line.cellIndex, 0];
                    Double columnValue = cube[this._page.cellIndex, column.cellIndex, lineT.cellIndex, 0];
                    Double lineValue = cube[this._page.cellIndex, column.cellIndex, line.cellIndex, 0];
                    Double lineTValue = cube[this._page.cellIndex, columnT.cellIndex, lineT.cellIndex, 0];
                    // A zero or NaN margin would divide by zero below; lineValue may be zero but
                    // not NaN.
                    if (double.IsNaN(columnTValue) || columnTValue == 0) { continue; }
                    if (double.IsNaN(columnValue) || columnValue == 0) { continue; }
                    if (double.IsNaN(lineTValue) || lineTValue == 0 || double.IsNaN(lineValue)) { continue; }

                    // nb counts how many of the four expected counts reach 5.
                    Int32 nb = 0;
                    // Expected count of the cell: line total times column total over the grand
                    // total. The next three are the expected counts of the other three quadrants
                    // of the 2x2 split.
                    Double totalColumn = (columnTValue * columnValue) / lineTValue;
                    if (totalColumn >= 5d)
                    {
                        nb++;
                    }

                    Double totalColumn2 = (columnTValue * (lineTValue - columnValue)) / lineTValue;
                    if (totalColumn2 >= 5d)
                    {
                        nb++;
                    }

                    Double totalColumn3 = (columnValue * (lineTValue - columnTValue)) / lineTValue;
                    if (totalColumn3 >= 5d)
                    {
                        nb++;
                    }

                    Double totalColumn4 = ((lineTValue - columnTValue) * (lineTValue - columnValue)) / lineTValue;
                    if (totalColumn4 >= 5d)
                    {
                        nb++;
                    }

                    // At least three of the four expected counts must be 5 or more, otherwise the
                    // cell gets no result.
                    if (nb < 3)
                    {
                        continue;
                    }

                    // In a 2x2 table every quadrant deviates from its expectation by the same
                    // amount, so the chi-square sum reduces to the squared deviation times the sum
                    // of reciprocal expected counts. Example: line total 50, column total 40,
                    // grand total 100, cell 30 gives expected 20, 30, 20, 30, all at least 5, and
                    // (30 − 20)² × (1/20 + 1/30 + 1/20 + 1/30) ≈ 16.67.
                    Double totalTCell = Math.Pow(lineValue - totalColumn, 2) *
                        (1 /
                            (totalColumn)
                            + 1 /
                            (totalColumn2)
                            + 1 /
                            (totalColumn3)
                            + 1 /
                            (totalColumn4)
                        );

                    Double toReturn = 0;
                    // The cut-offs 6.63, 3.84 and 2.71 are about the squares of the 2.576, 1.96
                    // and 1.645 z cut-offs used by the proportion and mean tests, mapped to levels
                    // 3, 2 and 1; the example value 16.67 gives 3.
                    if (totalTCell >= 6.63)
                    {
                        toReturn = 3;
                    }
                    else if (totalTCell >= 3.84)
                    {
                        toReturn = 2;
                    }
                    else if (totalTCell >= 2.71)
                    {
                        toReturn = 1;
                    }
                    else
                    {
                        toReturn = 0;
                    }
                    // Math.Sign makes the level positive when the cell exceeds its expected count
                    // and negative when below; a cell exactly at expectation stores 0. The example
                    // stores +3.
                    tests[this._page.cellIndex, column.cellIndex, line.cellIndex] =  toReturn * Math.Sign(lineValue - totalColumn);
                }
            }
        }
        
        /// <summary>
        /// Computes the array chi2 test.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="results">The results.</param>
        public void ComputeArrayChi2(Double[, , ,] cube, ArrayList results)
        {
            // Builds one chi-square over a whole table of label columns by label lines and appends
            // a summary row to results; it returns without adding a row when the labels do not
            // qualify, totals are missing or there are no degrees of freedom.
            Double finalValue = 0;
            // Stays true unless more than one low-count cell is found among the effective lines
            // and columns below.
            Boolean unlimitedLines = true;

            //Look for label
            SDBModelItem aLabel = null;
            ArrayList aLabels = new ArrayList();
            // Only columns whose LMI option is D, that are SDBTableLabelCellData and have a simple
            // label format take part.
            foreach (SDBTableCellData c in this._columns)
            {
                if (c.LMI.option != EModelItemOption.D || !(c is SDBTableLabelCellData) || !((SDBTableLabelCellData)c).IsSimpleLabelFormat()) continue;

                aLabels.Add(c);
                // All qualifying columns must share one LMI object; a second, different one ends
                // the method and discards what was gathered.
                if (aLabel != null && aLabel != c.LMI) return;
                aLabel = c.LMI;
            }

            // A single label column gives nothing to compare, so at least two are required.
            if (aLabels.Count <= 1) return;

            SDBModelItem bLabel = null;
            ArrayList bLabels = new ArrayList();
            foreach (SDBTableCellData l in this._lines)
            {
                if (l.LMI.option != EModelItemOption.D || !(l is SDBTableLabelCellData) || !((SDBTableLabelCellData)l).IsSimpleLabelFormat()) continue;

                bLabels.Add(l);
                if (bLabel != null && bLabel != l.LMI) return;
                bLabel = l.LMI;
            }

            // Lines are screened with the same rules as the columns and also need at least two.
            if (bLabels.Count <= 1) return;

            // The first column label and first line label stand for all labels on their side when
            // resolving totals and titling the result row.
            SDBTableCellData currentA = (SDBTableCellData)aLabels[0];
            SDBTableCellData currentB = (SDBTableCellData)bLabels[0];

            SDBTableCellData columnT;
            SDBTableCellData lineT;

            this.GetAdequateTotalForArrayChi2(
                    this._page,
                    currentA, this._columnTUW, this._columnTW, this._columnAUW, this._columnAW, this._columnNTUW, this._columnNTW, out columnT,
                    currentB, this._lineTUW, this._lineTW, this._lineAUW, this._lineAW, this._lineNTUW, this._lineNTW, out lineT
            );

            if (lineT == null || columnT == null)
            {
                return;
            }

            //GET MISSING VALUE, if any
            if (columnT.LMI.option == 0 || columnT.LMI.option == EModelItemOption.NT)
            {
                // Runs when the resolved column total has option 0 or NT: the first column with
                // option N and the same LMI.weight as the labels is added as an extra category,
                // and the break keeps it to one.
                foreach(SDBTableCellData c in this._columns) {
                    if (c.LMI.option != EModelItemOption.N) continue;
                    if (c.LMI.weight != currentA.LMI.weight) continue;
                    aLabels.Add(c);
                    break;
                }
            }

            // Same extra-category rule for lines, matched on the first line label's weight flag.
            if (lineT.LMI.option == 0 || lineT.LMI.option == EModelItemOption.NT)
            {
                foreach (SDBTableCellData l in this._lines)
                {
                    if (l.LMI.option != EModelItemOption.N) continue;
                    if (l.LMI.weight != currentB.LMI.weight) continue;
                    bLabels.Add(l);
                    break;
                }
            }  

            // Keyed by cellIndex, these record which columns and lines hold at least one positive
            // count; their sizes, not the label counts, set the degrees of freedom.
            Dictionary<Int32, Boolean> effectiveA = new Dictionary<int, bool>();
            Dictionary<Int32, Boolean> effectiveB = new Dictionary<int, bool>();

            // Column and line cellIndex pairs whose observed count is below 5.
            List<KeyValuePair<Int32, Int32>> lessThan5 = new List<KeyValuePair<Int32, Int32>>();

            foreach (SDBTableCellData c in aLabels)
            {
                foreach (SDBTableCellData l in bLabels)
                {
                    // Pairs excluded by isMNB contribute neither to the statistic nor to the
                    // effective sets.
                    if (Sytaria.Requests.SDBRequest.isMNB(c.MI, l.MI, this._page.MI) != null) continue;
                    // T is the line's value in the total column, A is the column's value on the
                    // total line, B is the observed cell, TT is the grand total.
                    Double T = cube[this._page.cellIndex, columnT.cellIndex, l.cellIndex, 0];
                    Double A = cube[this._page.cellIndex, c.cellIndex, lineT.cellIndex, 0];
                    Double B = cube[this._page.cellIndex, c.cellIndex, l.cellIndex, 0];
                    Double TT = cube[this._page.cellIndex, columnT.cellIndex, lineT.cellIndex, 0];

                    //B > 0
                    if (B > 0)
                    {
                        // A column or line counts as effective once any one of its cells has B >
                        // 0, even if its other cells are zero.
                        effectiveA[c.cellIndex] = true;
                        effectiveB[l.cellIndex] = true;
                    }
                    //B < 5
                    if (B < 5)
                    {
                        lessThan5.Add(new KeyValuePair<Int32, Int32>(c.cellIndex, l.cellIndex));
                    }

                    // Expected count E = T × A / TT, and a non-positive or NaN expected count adds
                    // nothing. Example: T 60, A 50, TT 200, B 20 gives E 15 and adds 25 / 15 ≈
                    // 1.67.
                    Double E = (T * A) / TT;
                    finalValue += (E > 0) ? ((Math.Pow((B - E), 2) / E)) : 0;
                }
            }

            Int32 effectAToRemove = 0;
            // Counts low-count cells lying in both an effective column and an effective line; a
            // second one clears unlimitedLines and the scan stops.
            foreach (KeyValuePair<Int32, Int32> kvp in lessThan5)
            {
                if (effectiveA.ContainsKey(kvp.Key) && effectiveB.ContainsKey(kvp.Value))
                {
                    effectAToRemove += 1;
                    //The value file expect this to be strictly "less", not "less or equal"
                    if (effectAToRemove > 1)
                    {
                        unlimitedLines = false;
                        break;
                    }
                }
            }

            // Degrees of freedom are (effective columns − 1) × (effective lines − 1); for example
            // 3 effective columns and 4 effective lines give 2 × 3 = 6. Zero means one side has a
            // single effective category and no row is added.
            Int32 aDegree = effectiveA.Count - 1;
            Int32 bDegree = effectiveB.Count - 1;
            Int32 degFreedom = aDegree * bDegree;
            if (degFreedom == 0)
            {
                return;
            }

            // The three entries are read as rising cut-offs: meeting index 2 gives +++, index 1
            // gives ++, index 0 gives +, and meeting none leaves the symbol empty.
            Double[] values = SDBChi2Calculator.Get(finalValue, degFreedom);
            // Normal approximation sqrt(2χ²) − sqrt(2 × df − 1); for example χ² 50 with 40 degrees
            // gives 10 − sqrt(79) ≈ 1.11. It is stored in every row but compared only when df
            // exceeds 30.
            Double normalValue = Math.Sqrt(2 * finalValue) - Math.Sqrt(2 * degFreedom - 1);
            String toReturn_symbol = "";
            // Up to 30 degrees the raw statistic is compared with values; above that the normal
            // approximation is compared with the same array.
            if (degFreedom <= 30)
            {
                if (finalValue >= values[2])
                {
                    toReturn_symbol = "+++";
                }
                else if (finalValue >= values[1])
                {
                    toReturn_symbol = "++";
                }
                else if (finalValue >= values[0])
                {
                    toReturn_symbol = "+";
                }
            }
            else
            {
                if (normalValue >= values[2])
                {
                    toReturn_symbol = "+++";
                }
                else if (normalValue >= values[1])
                {
                    toReturn_symbol = "++";
                }
                else if (normalValue >= values[0])
                {
                    toReturn_symbol = "+";
                }
            }

            // The row carries the page text, the titles of the first column and line labels, the
            // statistic, degrees of freedom, normal value, symbol and the low-count flag.
            results.Add(new SDBArrayChi2TestLine(_page.ToString(), currentA.GetTitle(), currentB.GetTitle(), 
                finalValue, degFreedom, normalValue, toReturn_symbol, unlimitedLines

            ));
        }

        #region COLUMN REGION - ProportionsTest

        /// <summary>
        /// Two-proportion z test between the cell (Xa over Na) and the same line in another column,
        /// adding bit code to the cell's tests value when significant. Proportions use the lineT
        /// counts while the variance uses NaNW and the peer's lineTUW count, which fall back to the
        /// lineT counts when no lineTUW cell exists.
        /// </summary>
        private void ComputeProportionsForColumnPeer(
            Double[, , ,] cube, Double[, ,] tests, int code, 
            Double Xa, Double Na, Double NaNW,
            SDBTableCellData line, SDBTableCellData lineT, SDBTableCellData lineTUW, 
            SDBTableCellData column, SDBTableCellData compareToColumn, int threshold)
        {
            // A column is never compared with itself.
            if (compareToColumn == column) { return; }

            Double compareToColumnLineValue = cube[this._page.cellIndex, compareToColumn.cellIndex, line.cellIndex, 0];
            Double compareToColumnLineTValue = cube[this._page.cellIndex, compareToColumn.cellIndex, lineT.cellIndex, 0];
            Double compareToColumnLineTUWValue = lineTUW == null ? compareToColumnLineTValue : cube[this._page.cellIndex, compareToColumn.cellIndex, lineTUW.cellIndex, 0];

            // Zero totals would divide by zero; a combined base of at least 40 and positive counts
            // on both sides are required before testing.
            if (!(compareToColumnLineTValue > 0 && compareToColumnLineTUWValue > 0)) { return; }
            if (!(NaNW + compareToColumnLineTUWValue >= 40 && Xa > 0 && compareToColumnLineValue > 0)) { return; }

            // p1 and p2 are the two proportions and pI the pooled one. Example: Xa 30 of 100 and
            // peer 20 of 100, with the same bases for the variance, give pI 0.25 and z = 0.10 /
            // sqrt(0.25 × 0.75 × 0.02) ≈ 1.63, just below 1.645, so nothing is added.
            Double p1 = (Xa / Na);
            Double p2 = compareToColumnLineValue / compareToColumnLineTValue;
            Double pI = (Xa + compareToColumnLineValue) / (Na + compareToColumnLineTValue);
            Double q = 1 - pI;
            Double criticalValue = Math.Abs(p1 - p2) / Math.Sqrt(pI * q * ((1d / NaNW) + (1d / compareToColumnLineTUWValue)));
            Double confidal = 0;
            // The z cut-offs map to confidence 99, 95 or 90; below 1.645 confidence stays 0 and no
            // threshold branch fires.
            if(criticalValue >= 2.576) { confidal = 99.00d; }
            else if(criticalValue >= 1.96) { confidal = 95.00d; }
            else if (criticalValue >= 1.645) { confidal = 90.00d; }

            // Encoding by threshold: 0 adds the integer bit 2^code at 95 or more and the
            // fractional bit 2^-(code+1) from 90 up to 95; 1 does the same at 99 and 95; 2, 3 and
            // 4 add only 2^code at 90, 95 or 99. Example: code 3 adds 8 or 0.0625.
            if (threshold == 0 && confidal >= 90)
            {
                if(confidal >= 95)
                {
                    tests[this._page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                }
                else
                {
                    tests[this._page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, -(code + 1));
                }
            }
            else if(threshold == 1 && confidal >= 95) 
            {
                // Exact comparison works because confidal only ever holds the literals 0, 90, 95
                // or 99.
                if(confidal == 99)
                {
                    tests[this._page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                }
                else
                {
                    tests[this._page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, -(code + 1));
                }
            }
            else if(threshold == 2 && confidal >= 90)
            {
                tests[this._page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
            }
            else if(threshold == 3 && confidal >= 95)
            {
                tests[this._page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
            }
            else if(threshold == 4 && confidal >= 99.00d)
            {
                tests[this._page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
            }           
        }
        
        /// <summary>
        /// Compares the cell's proportion with the proportion of the same line in the total column,
        /// using the total's own p1 in the variance instead of a pooled value; the result is
        /// encoded like the peer test, with code 25 or 24 chosen by the caller.
        /// </summary>
        private void ComputeProportionsForTotalColumn(
            Double[, , ,] cube, Double[, ,] tests, int code,
            Double Xa, Double Na, Double NaNW, 
            SDBTableCellData line, SDBTableCellData lineT, SDBTableCellData lineTUW,
            SDBTableCellData column, SDBTableCellData columnT, int threshold)
        {
            // Without a total column there is nothing to compare.
            if (columnT == null) { return; }

            //Cell Content (effectif)
            Double columnTLineValue = cube[this._page.cellIndex, columnT.cellIndex, line.cellIndex, 0]; 

            //Line Effective
            Double columnLineTValue = cube[this._page.cellIndex, columnT.cellIndex, lineT.cellIndex, 0];

            //Line Weighted count
            Double columnLineTUWValue = lineTUW == null ? columnLineTValue : cube[this._page.cellIndex, columnT.cellIndex, lineTUW.cellIndex, 0];

            // Zero totals in the total column would divide by zero.
            if (!(columnLineTValue > 0 && columnLineTUWValue > 0)) { return; }

            // Unlike the peer test, no combined-base minimum or positive-count check applies here.
            Double p1 = (columnTLineValue / columnLineTValue);
            Double q1 = 1 - p1;

            Double p2 = (Xa / Na);

            // Example: total proportion 0.40 with base 400, cell 0.50 with base 100 gives z = 0.10
            // / sqrt(0.24 × (1/400 + 1/100)) ≈ 1.83, which is confidence 90.
            Double criticalValue = Math.Abs(p1 - p2) / Math.Sqrt(p1 * q1 * ((1d / columnLineTUWValue) + (1 / NaNW)));
            Double confidal = 0;
            if (criticalValue >= 2.576) { confidal = 99.00d; }
            else if (criticalValue >= 1.96) { confidal = 95.00d; }
            else if (criticalValue >= 1.645) { confidal = 90.00d; }
            // Same threshold encoding as ComputeProportionsForColumnPeer.
            if (threshold == 0 && confidal >= 90)
            {
                if (confidal >= 95)
                {
                    tests[this._page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                }
                else
                {
                    tests[this._page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, -(code + 1));
                }
            }
            else if (threshold == 1 && confidal >= 95)
            {
                if (confidal == 99)
                {
                    tests[this._page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                }
                else
                {
                    tests[this._page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, -(code + 1));
                }
            }
            else if (threshold == 2 && confidal >= 90)
            {
                tests[this._page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
            }
            else if (threshold == 3 && confidal >= 95)
            {
                tests[this._page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
            }
            else if (threshold == 4 && confidal >= 99.00d)
            {
                tests[this._page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
            }
        }

        /// <summary>
        /// For each line and column cell, resets the tests value to 0 and then adds one bit per
        /// significant comparison: against the total column (bit 25 or 24) when compareToTotal is
        /// set, and against each other column with a smaller slot-2 value and the same
        /// GetCellWeight result. Cells skipped before the reset keep their earlier tests value.
        /// </summary>
        public void ComputeProportions(
            Double[, , ,] cube, Double[, ,] tests, int threshold, Boolean compareToTotal)
        {
            Int32 code = 0;
            for (int lineIndex = 0; lineIndex < this._lines.Count; lineIndex++)
            {
                SDBTableCellData line = (SDBTableCellData)this._lines[lineIndex];
                for (int columnIndex = 0; columnIndex < this._columns.Count; columnIndex++)
                {
                    SDBTableCellData column = (SDBTableCellData)this._columns[columnIndex];
                    if (Sytaria.Requests.SDBRequest.isMNB(column.MI, line.MI, this._page.MI) != null) { continue; }

                    // This overload takes page, line, column in that order; lineT is the total
                    // line for this column.
                    SDBTableCellData lineT = this.GetAdequateTotal(this._page, line, column, this._lineTUW, this._lineTW, this._lineAUW, this._lineAW);
                    if (lineT == null) { continue; }

                    // When the line total's LMI option is 0 the TUW line feeds the variance,
                    // otherwise the AUW line; a null choice makes the counts fall back to
                    // lineTValue.
                    SDBTableCellData lineTUW = lineT.LMI != null && lineT.LMI.option == 0 ? this._lineTUW : this._lineAUW;

                    Double lineValue = cube[this._page.cellIndex, column.cellIndex, line.cellIndex, 0];
                    Double lineTValue = cube[this._page.cellIndex, column.cellIndex, lineT.cellIndex, 0];
                    Double lineTUWValue = lineTUW == null ? lineTValue : cube[this._page.cellIndex, column.cellIndex, lineTUW.cellIndex, 0];

                    // Both totals for this column must be positive, or the cell is skipped before
                    // its tests value is reset.
                    if (!(lineTValue > 0 && lineTUWValue > 0)) { continue; }

                    // code restarts for every cell so each column gets the same bit position in
                    // every cell.
                    code = 0;

                    // Line and column are passed swapped relative to the line-total call;
                    // IsWeighted and the LMI checks treat the three cells alike, so only the
                    // candidate list differs.
                    SDBTableCellData columnT = this.GetAdequateTotal(this._page, column, line, this._columnTUW, this._columnTW, this._columnAUW, this._columnAW);

                    tests[this._page.cellIndex, column.cellIndex, line.cellIndex] = 0;

                    if (compareToTotal && columnT != null)
                    {
                        // Bit 25 when the total column's option is 0, otherwise 24.
                        this.ComputeProportionsForTotalColumn(
                            cube, tests, columnT.LMI.option == 0 ? 25 : 24, lineValue, lineTValue, lineTUWValue,
                            line, lineT, lineTUW, column, columnT, threshold
                        );
                    }

                    // Peers are compared only when GetCellWeight gives them the same result as
                    // this cell.
                    Boolean cellWeight = this.GetCellWeight(this._page, column, line);

                    foreach (SDBTableCellData col in this._columns)
                    {
                        // The slot-2 comparison means that in each pair with unequal values only
                        // the cell with the larger value records the bit, and equal values record
                        // nothing; code < 24 keeps peer bits below the bits used for totals.
                        if (
                            col != column
                            && col != columnT
                            && code < 24
                            && cube[this._page.cellIndex, col.cellIndex, line.cellIndex, 2] < cube[this._page.cellIndex, column.cellIndex, line.cellIndex, 2]
                            && cellWeight == this.GetCellWeight(this._page, col, line)
                        )
                        {
                            // Option A columns share bit 24 instead of a position of their own.
                            this.ComputeProportionsForColumnPeer(
                                cube, tests, col.LMI.option == EModelItemOption.A ? 24 : code, lineValue, lineTValue, lineTUWValue,
                                line, lineT, lineTUW, column, col, threshold
                            );
                        }
                        // code counts every non-A column in list order, compared or not, so a
                        // peer's bit is its position among non-A columns; with columns X, A, Y, a
                        // comparison with Y uses bit 1.
                        if (col.LMI.option != EModelItemOption.A)
                        {
                            code++;
                        }
                    }

                }
            }
        }
        #endregion

        #region COLUMN REGION - MeansTest

        /// <summary>
        /// Computes the means for column total.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="tests">The tests.</param>
        /// <param name="Ma">The ma.</param>
        /// <param name="Na">The na.</param>
        /// <param name="Sa">The sa.</param>
        /// <param name="page">The page.</param>
        /// <param name="line">The line.</param>
        /// <param name="column">The column.</param>
        /// <param name="compareToColumn">The compare to column.</param>
        /// <param name="threshold">The threshold.</param>
        private void ComputeMeansForColumnTotal(
            Double[, , ,] cube, Double[, ,] tests,
            Double Ma, Double Na, Double Sa,
            SDBTableCellData page, SDBTableCellData line, SDBTableCellData column, SDBTableCellData compareToColumn, int threshold)
        {
            // Without a total column there is nothing to compare.
            if (compareToColumn == null) { return; }

            // Bit 25 for an option-0 total, 24 otherwise, matching ComputeProportions.
            int code = compareToColumn.LMI.option == 0 ? 25 : 24;

            Double Mb = cube[page.cellIndex, compareToColumn.cellIndex, line.cellIndex, 0];
            Double Nb = cube[page.cellIndex, compareToColumn.cellIndex, line.cellIndex, 2];
            Double Sb = cube[page.cellIndex, compareToColumn.cellIndex, line.cellIndex, 1];

            // The total's slot 0, 2 and 1 values fill Mb, Nb and Sb, the same slots that gave Ma,
            // Na and Sa; Nb must be positive and Na + Nb must exceed 5.
            if (!(Nb > 0 && Na + Nb > 5)) { return; }

            // Only the total's Sb enters the denominator. Example: Ma 10, Mb 8, Sb 4, Na 50, Nb
            // 200 gives z = 2 / sqrt(16 × 0.025) ≈ 3.16, confidence 99.
            Double criticalValue = Math.Abs(Mb - Ma) / Math.Sqrt((Sb * Sb) * (1d / Nb + 1d / Na));
            Double confidal = 0;
            if (criticalValue >= 2.576) { confidal = 99.00d; }
            else if (criticalValue >= 1.96) { confidal = 95.00d; }
            else if (criticalValue >= 1.645) { confidal = 90.00d; }

            // Same threshold encoding as the proportion tests.
            if (threshold == 0 && confidal >= 90)
            {
                if (confidal >= 95)
                {
                    tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                }
                else
                {
                    tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, -(code + 1));
                }
            }
            else if (threshold == 1 && confidal >= 95)
            {
                if (confidal == 99)
                {
                    tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                }
                else
                {
                    tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, -(code + 1));
                }
            }
            else if (threshold == 2 && confidal >= 90)
            {
                tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
            }
            else if (threshold == 3 && confidal >= 95)
            {
                tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
            }
            else if (threshold == 4 && confidal >= 99)
            {
                tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
            }
        }
               
        /// <summary>
        /// Computes the means for column peer.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="tests">The tests.</param>
        /// <param name="code">The code.</param>
        /// <param name="Ma">The ma.</param>
        /// <param name="Na">The na.</param>
        /// <param name="Sa">The sa.</param>
        /// <param name="page">The page.</param>
        /// <param name="line">The line.</param>
        /// <param name="column">The column.</param>
        /// <param name="compareToColumn">The compare to column.</param>
        /// <param name="threshold">The threshold.</param>
        private void ComputeMeansForColumnPeer(
            Double[, , ,] cube, Double[, ,] tests, int code,
            Double Ma, Double Na, Double Sa,
            SDBTableCellData page, SDBTableCellData line, SDBTableCellData column, SDBTableCellData compareToColumn, int threshold)
        {
            // The early return also covers the cell's own column, which ComputeMeans lets through
            // because its filter uses <=.
            if (compareToColumn == column) { return; }

            Double Mb = cube[page.cellIndex, compareToColumn.cellIndex, line.cellIndex, 0];
            Double Nb = cube[page.cellIndex, compareToColumn.cellIndex, line.cellIndex, 2];
            Double Sb = cube[page.cellIndex, compareToColumn.cellIndex, line.cellIndex, 1];

            // Requires a positive peer count and a combined count above 5; Na is already positive
            // because ComputeMeans checks it.
            if (!(Nb > 0 && Na + Nb > 5)) { return; }
           
            // V2 combines the two squared spreads weighted by their counts, divided by Na + Nb −
            // 2, and is read only in the smaller-count branch.
            Double V2 = ((Sa * Sa * Na) + ((Sb * Sb) * Nb)) / (Na + Nb - 2);
            Double criticalValue;
            // With both counts at least 30 each side keeps its own spread; otherwise V2 is used
            // for both. Example: Ma 10, Mb 8, Sa = Sb = 4, Na = Nb = 50 gives 2 / sqrt(0.32 +
            // 0.32) = 2.5, confidence 95.
            if(Na>=30 && Nb>=30){
                criticalValue = Math.Abs((Ma - Mb) / Math.Sqrt(((Sa * Sa) / (Na)) + ((Sb * Sb) / (Nb))));
            }
            else
            {
                criticalValue = Math.Abs((Ma - Mb) / Math.Sqrt(((V2) / (Na)) + ((V2) / (Nb))));
            }
            Double confidal = 0;
            if (criticalValue >= 2.576) { confidal = 99.00d; }
            else if (criticalValue >= 1.96) { confidal = 95.00d; }
            else if (criticalValue >= 1.645) { confidal = 90.00d; }
            // Encoding as in ComputeMeansForColumnTotal, with the bit chosen by the caller.
            if (threshold == 0 && confidal >= 90)
            {
                if (confidal >= 95)
                {
                    tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                }
                else
                {
                    tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, -(code + 1));
                }
            }
            else if (threshold == 1 && confidal >= 95)
            {
                if (confidal == 99)
                {
                    tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                }
                else
                {
                    tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, -(code + 1));
                }
            }
            else if (threshold == 2 && confidal >= 90)
            {
                tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
            }
            else if (threshold == 3 && confidal >= 95)
            {
                tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
            }
            else if (threshold == 4 && confidal >= 99)
            {
                tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
            }
        }

        /// <summary>
        /// Computes the means.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="tests">The tests.</param>
        /// <param name="threshold">The threshold.</param>
        /// <param name="compareToTotal">if set to <c>true</c> [compare to total].</param>
        public void ComputeMeans(
            Double[, , ,] cube, Double[, ,] tests, int threshold, Boolean compareToTotal)
        {
            // Slot 0, 2 and 1 of a cell are passed to the helpers as M, N and S; code restarts for
            // every cell so bit positions line up across cells.
            int code = 0;
            for (int lineIndex = 0; lineIndex < this._lines.Count; lineIndex++)
            {
                SDBTableCellData line = (SDBTableCellData)this._lines[lineIndex];
                for (int columnIndex = 0; columnIndex < this._columns.Count; columnIndex++)
                {
                    SDBTableCellData column = (SDBTableCellData)this._columns[columnIndex];
                    // Only pairs for which isMNB returns non-null are tested here, the opposite
                    // filter to the proportion, chi-square and CIV/CIH tests.
                    if (Sytaria.Requests.SDBRequest.isMNB(column.MI, line.MI, this._page.MI) == null) { continue; }

                    code = 0;
                    Double lineValue = cube[this._page.cellIndex, column.cellIndex, line.cellIndex, 0];
                    Double lineRWValue = cube[this._page.cellIndex, column.cellIndex, line.cellIndex, 2];
                    Double lineSValue = cube[this._page.cellIndex, column.cellIndex, line.cellIndex, 1];

                    // Cells without a positive slot-2 value are skipped and keep their prior tests
                    // value.
                    if (!(lineRWValue > 0)) { continue; }

                    tests[this._page.cellIndex, column.cellIndex, line.cellIndex] = 0;

                    // The single-total resolver gives the total column; a null result makes
                    // ComputeMeansForColumnTotal return at once.
                    SDBTableCellData columnT = this.GetAdequateTotal(this._page, line, column, this._columnTUW, this._columnTW, this._columnAUW, this._columnAW);
                    
                    if (compareToTotal)
                    {
                        this.ComputeMeansForColumnTotal(
                            cube, tests, lineValue, lineRWValue, lineSValue,
                            this._page, line, column, columnT, threshold
                        );
                    }

                    foreach (SDBTableCellData col in this._columns)
                    {
                        // Only columns whose option is neither A nor 0 get a bit and advance code,
                        // so option-0 and A columns are never peers here.
                        if(col.LMI.option!=EModelItemOption.A && col.LMI.option!=0){
                            // Peers whose slot-0 value is no greater than this cell's are tested,
                            // so for unequal values only the larger cell records the bit, while
                            // equal values record it on both sides.
                            if (code < 24 && col != columnT && cube[this._page.cellIndex, col.cellIndex, line.cellIndex, 0] <= cube[this._page.cellIndex, column.cellIndex, line.cellIndex, 0])
                            {
                                this.ComputeMeansForColumnPeer(
                                    cube, tests, col.LMI.option == EModelItemOption.A ? 24 : code, lineValue, lineRWValue, lineSValue,
                                    this._page, line, column, col, threshold
                                    );

                            }
                            // code advances even when no test ran, tying each qualifying column's
                            // bit to its position among qualifying columns.
                            code++;
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Gets the base.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="cellData">The cell data.</param>
        /// <returns></returns>
        private SDBTableCellData GetBase(ArrayList items, SDBTableCellData cellData)
        {
            // lbase holds the number of the item serving as base, and 0 means no base; the first
            // item whose LMI.number matches is returned, or null if none does.
            Int32 lBase = cellData.LMI.lbase;
            if (lBase == 0)
            {
                return null;
            }

            for (int i = 0; i < items.Count; i++)
            {
                SDBTableCellData curData = (SDBTableCellData)items[i];
                if (curData.LMI.number == lBase)
                {
                    return curData;
                }

            }
            return null;
        }

        /// <summary>
        /// Computes the CIV.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="tests">The tests.</param>
        /// <param name="precision">The precision.</param>
        public void ComputeCIV(Double[, , ,] cube, Double[, ,] tests, Double precision)
        {
            // For each line with a base line, writes precision × sqrt(freq × (100 − freq) / base
            // count) for every column, reading freq from slot 2 of the cell and the base count
            // from slot 0 of the base line.
            for (int lineIndex = 0; lineIndex < this._lines.Count; lineIndex++)
            {
                SDBTableCellData line = (SDBTableCellData)this._lines[lineIndex];
                // The base is looked up once per line since it does not depend on the column.
                SDBTableCellData baseData = this.GetBase(this._lines, line);
                for (int columnIndex = 0; columnIndex < this._columns.Count; columnIndex++)
                {
                    SDBTableCellData colData = (SDBTableCellData)this._columns[columnIndex];
                    if (Sytaria.Requests.SDBRequest.isMNB(colData.MI, line.MI, this._page.MI) != null) { continue; }

                    // NaN is written first so that cells with no base, the base line itself and
                    // cells with a zero base count end up NaN rather than keeping an old value.
                    tests[this._page.cellIndex, colData.cellIndex, line.cellIndex] = Double.NaN;
                    if (baseData == null || line == baseData)
                    {
                        continue;
                    }

                    Double baseEffective = cube[this._page.cellIndex, colData.cellIndex, baseData.cellIndex, 0];
                    Double freq = cube[this._page.cellIndex, colData.cellIndex, line.cellIndex, 2];
                    if (baseEffective == 0)
                    {
                        continue;
                    }

                    // freq is on a 0 to 100 scale; for example freq 20 with base 400 gives sqrt(20
                    // × 80 / 400) = 2, and precision 1.96 stores 3.92.
                    Double vtr = Math.Sqrt(freq * (100 - freq) / baseEffective);

                    tests[this._page.cellIndex, colData.cellIndex, line.cellIndex] = precision * vtr;
                }
            }

        }

        /// <summary>
        /// Computes the CIH.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="tests">The tests.</param>
        /// <param name="precision">The precision.</param>
        public void ComputeCIH(Double[, , ,] cube, Double[, ,] tests, Double precision)
        {
            // Mirror of ComputeCIV with bases found among columns: the base count comes from slot
            // 0 of the base column on the same line, and freq from slot 1 of the cell rather than
            // slot 2.
            for (int columnIndex = 0; columnIndex < this._columns.Count; columnIndex++)
            {
                SDBTableCellData column = (SDBTableCellData)this._columns[columnIndex];
                SDBTableCellData baseData = this.GetBase(this._columns, column);
                for (int lineIndex = 0; lineIndex < this._lines.Count; lineIndex++)
                {
                    SDBTableCellData line = (SDBTableCellData)this._lines[lineIndex];
                    if (Sytaria.Requests.SDBRequest.isMNB(column.MI, line.MI, this._page.MI) != null) { continue; }

                    // As in ComputeCIV, NaN marks cells with no usable base.
                    tests[this._page.cellIndex, column.cellIndex, line.cellIndex] = Double.NaN;
                    if (baseData == null || column == baseData)
                    {
                        continue;
                    }

                    Double baseEffective = cube[this._page.cellIndex, baseData.cellIndex, line.cellIndex, 0];
                    Double freq = cube[this._page.cellIndex, column.cellIndex, line.cellIndex, 1];
                    if (baseEffective == 0)
                    {
                        continue;
                    }

                    // Example: freq 50 with base 100 gives sqrt(25) = 5 before scaling by
                    // precision.
                    Double vtr = Math.Sqrt(freq * (100 - freq) / baseEffective);
                    tests[this._page.cellIndex, column.cellIndex, line.cellIndex] = precision * vtr;
                }
            }
        }

        /// <summary>
        /// Computes the CI.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="tests">The tests.</param>
        /// <param name="precision">The precision.</param>
        public void ComputeCI(Double[, , ,] cube, Double[, ,] tests, Double precision)
        {
            // Covers the isMNB non-null pairs, like ComputeMeans, and writes precision times
            // SDBRequest.StandardError of slot 2 and slot 1, or NaN when slot 2 is zero or slot 1
            // is NaN.
            for (int columnIndex = 0; columnIndex < this._columns.Count; columnIndex++)
            {
                SDBTableCellData column = (SDBTableCellData)this._columns[columnIndex];
                for (int lineIndex = 0; lineIndex < this._lines.Count; lineIndex++)
                {
                    SDBTableCellData line = (SDBTableCellData)this._lines[lineIndex];
                    if (Sytaria.Requests.SDBRequest.isMNB(column.MI, line.MI, this._page.MI) == null) { continue; }
                    
                    Double effective = cube[this._page.cellIndex, column.cellIndex, line.cellIndex, 2];
                    Double mean = cube[this._page.cellIndex, column.cellIndex, line.cellIndex, 1];
                    // Every visited cell gets a value in one branch or the other, so no stale
                    // result remains for these pairs.
                    if (effective != 0 && !Double.IsNaN(mean))
                    {
                        tests[this._page.cellIndex, column.cellIndex, line.cellIndex] = precision * Sytaria.Requests.SDBRequest.StandardError(effective, mean);
                    }else{
                        tests[this._page.cellIndex, column.cellIndex, line.cellIndex] = Double.NaN;
                    }
                }
            }
        }
    }
}
