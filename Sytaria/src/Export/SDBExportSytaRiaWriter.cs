/*
 * Exports a study's data to a delimited (CSV) or fixed-width text file, and can also build a
 * companion study and a tab-separated map that describe where each exported variable sits. Open
 * runs Build, which first creates the ordered list of writers and then, when requested,
 * BuildStudy, which lays out positions or field numbers in the same variable order. Only after
 * that is the data file opened and the optional CSV header written. Each Write call pushes the
 * relevant writers, which call back into WriteValue to emit escaped, delimited pieces, and then
 * ends the line. The fields that BuildWriters fills (m_levels, m_usedLevel, m_maxLevel) are read
 * later by Write, ProcessVariable and BuildStudy.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Sytaria.Functions;
using Sytaria.Misc;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Export
{
    public class SDBExportSytaRiaWriter : SDBExportWriter
    {
        private SDBStudy m_exportStudy;
        private SDBExportSytaRiaData m_targetData;
        private TextWriter m_streamWriter;
        /// <summary>
        /// Delimiter and separator are both empty for fixed-width output and are looked up from the
        /// target's tables otherwise; an empty delimiter makes WriteValue escape separators instead
        /// of delimiters.
        /// </summary>
        private string m_delimitor;
        private string m_separator;
        private string m_escape;
        /// <summary>
        /// Writers whose push calls make up one output line, in column order: the level writer,
        /// then key writers (both multilevel only), then level-0 variables, then all other
        /// variables.
        /// </summary>
        private ArrayList m_writers = new ArrayList();
        /// <summary>
        /// One flag per file structure item, set for items an exported variable lives on and, in
        /// multilevel mode, for every ancestor of such a terminal item.
        /// </summary>
        private bool[] m_usedLevel;
        /// <summary>
        /// Maps a source level number (structure item index + 1) to an output level number; slot 0
        /// is always 0 and -1 marks a level with no records of its own. Example: with three items
        /// where only items 0 and 2 are used and have keys, this becomes {0, 1, -1, 2}.
        /// </summary>
        private int[] m_levels;
        /// <summary>
        /// Highest source level among the exported variables; its digit count also sets the width
        /// of the level code.
        /// </summary>
        private int m_maxLevel;
        private bool m_buildStudy;
        private bool m_writeHeader;
        public SDBExportSytaRiaWriter(SDBExportRequest request) : base(request)
        {
            m_targetData = (SDBExportSytaRiaData)m_request.targetData;
            if (m_targetData.fileFormat == SDBExportSytaRiaData.FIXED)
            {
                m_delimitor = "";
                m_separator = "";
            }
            else
            {
                m_delimitor = SDBExportSytaRiaData.delimitorChar[m_targetData.delimitor];
                m_separator = SDBExportSytaRiaData.separatorChar[m_targetData.separator];
            }
            m_escape = request.study.escape;
            m_buildStudy = m_targetData.buildStudy;
            m_writeHeader = m_targetData.writeHeader;
            // One slot per structure item plus slot 0 for level-0 variables; every non-zero slot
            // stays unused (-1) until BuildWriters numbers it.
            m_levels = new int[m_request.study.FileStructureItems.Count + 1];
            m_levels[0] = 0;
            for (int i = 1; i < m_levels.Length; i++)
                m_levels[i] = -1;
        }
    
        private string GetDataFileName()
        {
            // The path is derived from the target repository and number, so the file name in an
            // error message is the same one that failed to open.
            return SDBStudy.DataFileName(m_targetData.repository, m_targetData.number);
        }

        /// <summary>
        /// Build must succeed before anything is opened, so with buildStudy set the study and map
        /// files are written even if opening the data file then fails. A caller-supplied writer
        /// replaces the file; otherwise the file is overwritten in UTF-8 or the system default
        /// encoding. Open failures are logged, shown in a message box and reported as false.
        /// </summary>
        public override bool Open(TextWriter outputWriter = null)
        {
            if (!Build()) return false;
            try { m_streamWriter = outputWriter ?? new StreamWriter(GetDataFileName(), false, m_targetData.useUTF8 ? System.Text.Encoding.UTF8 : System.Text.Encoding.Default); } catch (Exception e) { Logger.Error(GetDataFileName(), e); MessageBox.Show(GetDataFileName(), e.ToString()); return false; }
            WriteFileHeader();
            return true;
        }
        
        /// <summary>
        /// Writes a header row only for CSV with writeHeader set: one name per writer, repeated
        /// nbValues times for a multiple variable exported by values, each followed by the
        /// separator, so the row ends with a trailing separator just as data rows do.
        /// </summary>
        private void WriteFileHeader()
        {
            if ((m_targetData.fileFormat == SDBExportSytaRiaData.CSV) && m_writeHeader)
            {
                foreach (object o in m_writers)
                {
                    SDBExportRequestVariable y = ((SDBExportVariableWriter)o).ExportVariable;
                    string name = y.variable.name;
                    int loopEnd = (y.variable.type == EVariableType.MULTIPLE) && y.ByValues ? y.nbValues : 1;
                    for (int i = 0; i < loopEnd; i++)
                    {
                        // Without a delimiter, a separator inside a name would split the column,
                        // so it is prefixed with the escape string.
                        if ((m_separator.Length > 0) && (m_delimitor.Length == 0))
                            name = name.Replace(m_separator, m_escape + m_separator);
                        if (m_delimitor.Length > 0)
                            name = name.Replace(m_delimitor, m_separator + m_delimitor);
                        m_streamWriter.Write(m_delimitor + name + m_delimitor + m_separator);
                    }
                }
                m_streamWriter.WriteLine();
            }
            
        }

        /// <summary>
        /// Closes the stream, including one passed in to Open, and clears it so that a second call
        /// does nothing.
        /// </summary>
        public override void Close()
        {
            if (m_streamWriter != null)
            {
                m_streamWriter.Close();
                m_streamWriter = null;
            }
        }

        /// <summary>
        /// Emits one piece of a field; the opening delimiter, closing delimiter and trailing
        /// separator are each optional so that a field can be built from several calls. Example
        /// with delimiter " and separator ;: pieces 0, 1, 0 sent with (false,true,false),
        /// (false,false,false), (true,false,true) produce "010"; in the file.
        /// </summary>
        public override void WriteValue(string value, bool addSeparator, bool addBeforeDelimitor, bool addAfterDelimitor)
        {
            // Separators are escaped only when no delimiter encloses the value, and only on pieces
            // that end with the separator.
            if ((addSeparator) && (m_separator.Length > 0) && (m_delimitor.Length == 0))
                value = value.Replace(m_separator, m_escape + m_separator);
            // With a delimiter, any delimiter character inside the value is prefixed with the
            // escape string.
            if (m_delimitor.Length > 0)
                value = value.Replace(m_delimitor, m_escape + m_delimitor);
            m_streamWriter.Write((addBeforeDelimitor ? m_delimitor : "")+ value + (addAfterDelimitor ? m_delimitor : "") + (addSeparator ? m_separator : ""));
        }

        /// <summary>
        /// Writes a complete single-piece field: delimited on both sides and followed by the
        /// separator.
        /// </summary>
        public override void WriteValue(string value)
        {
            WriteValue(value, true, true, true);
        }

        /// <summary>
        /// A line is ended only if at least one writer was pushed. In multilevel mode with
        /// m_levels[m_study.NQ] set, only writers whose level is 0 or equals NQ are pushed;
        /// otherwise all writers are pushed, but only when NQ equals m_maxLevel, and nothing is
        /// written for any other value.
        /// </summary>
        public override void Write()
        {
            bool firstwrite = true;

            if (m_targetData.multilevel && (m_levels[m_study.NQ] != -1))
            {
                foreach (SDBExportVariableWriter w in m_writers)
                {
                    if (w.level == 0 || w.level == m_study.NQ)
                    {
                        w.push(this);
                        firstwrite = false;
                    }
                }
            }
            else
                if (m_study.NQ == m_maxLevel)
                {
                    foreach (object o in m_writers)
                    {
                        ((SDBExportVariableWriter)o).push(this);
                        firstwrite = false;
                    }
                }
            if (!firstwrite)
                m_streamWriter.WriteLine();
        }
        /// <summary>
        /// BuildWriters must run first because it fills m_usedLevel, m_levels and m_maxLevel, which
        /// the study layout reads; the study and map are produced only when buildStudy is set.
        /// </summary>
        protected bool Build()
        {
            bool ok = true;
            m_maxLevel = 0;
            ok = BuildWriters();
            if (ok && m_buildStudy)
                ok |= BuildStudy();
            return ok;
        }
        /// <summary>
        /// Records the variable's level as used and creates one writer per occurrence (dimension),
        /// skipping any occurrence for which the factory returns null.
        /// </summary>
        protected void ProcessWriter(SDBExportRequestVariable exportVariable)
        {
            SDBVariable variable = exportVariable.variable;
            if (variable != null)
            {
                if (variable.level > 0)
                {
                    // m_usedLevel is zero-based while variable levels start at 1; level-0
                    // variables mark nothing.
                    m_usedLevel[variable.level - 1] = true;
                    if (variable.level > m_maxLevel)
                        m_maxLevel = variable.level;
                }
                for (int i = 0; i < variable.dimension; i++)
                {
                    SDBExportVariableWriter w = SDBExportTorriraWritersFactory.newWriter(exportVariable, i);
                    if (w != null)
                    {
                        m_writers.Add(w);
                        // Fits the missing-value text to the column width: longer text is cut and
                        // shorter text is right-aligned. Example: with length 3, "99" becomes "
                        // 99" and "99999" becomes "999".
                        if (exportVariable.NA.Length > exportVariable.length)
                            w.NA = exportVariable.NA.Substring(0, exportVariable.length);
                        else
                            w.NA = exportVariable.NA.PadLeft(exportVariable.length, ' ');
                        w.codeToLabel = m_targetData.codeToLabel;
                        w.fixedLength = m_targetData.fileFormat == SDBExportSytaRiaData.FIXED;
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the writer list from scratch and numbers the output levels. Level-0 request
        /// variables are processed before all others so that their columns come first, which is the
        /// same order BuildStudy uses for positions and fields.
        /// </summary>
        protected bool BuildWriters()
        {
            m_writers.Clear();
            m_usedLevel = new bool[m_request.study.FileStructureItems.Count];

            // Starting at 1 keeps m_maxLevel at least 1 even when only level-0 variables are
            // exported.
            m_maxLevel = 1;
            foreach (SDBExportRequestVariable ev in m_request.variables)
            {
                if (ev.level == 0)
                {
                    ProcessWriter(ev);
                    m_maxLevel = Math.Max(m_maxLevel, ev.variable.level);
                }
            }
            foreach (SDBExportRequestVariable ev in m_request.variables)
            {
                if (ev.level > 0)
                {
                    ProcessWriter(ev);
                    m_maxLevel = Math.Max(m_maxLevel, ev.variable.level);
                }
            }
            if (m_targetData.multilevel)
            {
                // Marks every ancestor of a used terminal item as used, so that records for the
                // parent levels are also emitted.
                foreach (SDBFileStructureItem fi in this.m_study.FileStructureItems)
                    if (fi.terminal && m_usedLevel[fi.index])
                    {
                        SDBFileStructureItem pfi;
                        for (pfi = fi.parentFS; pfi != null; pfi = pfi.parentFS)
                            m_usedLevel[pfi.index] = true;
                    }
                int index = 0;
                int count = 0;
                // Each used item with a key range (to >= from) gets a key writer, inserted after
                // the previous key writers and ahead of all variable writers, plus the next output
                // level number. Its key width is to - from + 1, or 0 when from is 0; for example,
                // keys on columns 3..6 give width 4.
                foreach (SDBFileStructureItem fi in this.m_study.FileStructureItems)
                {
                    if ((fi.to >= fi.from) && (m_usedLevel[index]))
                    {
                        m_writers.Insert(count, new SDBExportKeyVariableWriter(m_request.study, index, (fi.from > 0) ? fi.to - fi.from + 1 : 0));
                        m_levels[index + 1] = count = count + 1;
                    }
                    index++;
                }
            }
            // The level writer goes first; its width is the digit count of m_maxLevel, so 9 gives
            // 1 and 12 gives 2.
            if (m_targetData.multilevel)
                m_writers.Insert(0, new SDBExportLevelWriter(m_request.study, m_levels, m_maxLevel.ToString().Length));
            return true;
        }

        /// <summary>
        /// Replaces &lt; and &gt; with underscores, then makes the name unique in the target study
        /// by appending the smallest free number from 1. Example: if "age" and "age1" already
        /// exist, the variable becomes "age2".
        /// </summary>
        protected void RenameVariableIfNeeded(SDBStudy study, SDBVariable variable, string name)
        {
            name = name.Replace("<", "_");
            name = name.Replace(">", "_");
            int seq = 1;
            if (study.VariableExists(name))
            {
                while (study.VariableExists(name + seq.ToString()))
                    seq++;
                variable.name = name + seq.ToString();
            }
            else
                variable.name = name;
        }
        /// <summary>
        /// Adds a detached copy of a request variable to the export study and attaches an input
        /// function that says where to read it: a column range for fixed width, a field number for
        /// CSV. It also advances the request variable's positionTo or fieldTo past what it
        /// occupies, and BuildStudy carries that value on to the next variable.
        /// </summary>
        protected void  ProcessVariable (SDBStudy m_exportStudy, SDBExportRequestVariable exportVariable)
        {
            SDBVariable variable = exportVariable.variable;
            if (variable != null)
            {
                SDBVariable var = variable.Clone();
                var.study = null;
                // Levels are remapped to output level numbers only for a multilevel export of a
                // study that has levels; otherwise every variable lands on level 1.
                if (m_study.hasLevels && m_targetData.multilevel)
                    var.level = m_levels[variable.level];
                else
                    var.level = 1;
                bool hasLabels = variable.labels != null && variable.labels.Length > 0;
                // When codes are written as labels, a labelled non-multiple variable becomes plain
                // text without labels in the new study; otherwise its label set is copied across.
                if (m_targetData.codeToLabel && hasLabels && variable.type != EVariableType.MULTIPLE)
                {
                    var.type = EVariableType.TEXT;
                    var.labels = "";
                }
                else
                    if (hasLabels)
                        m_exportStudy.AddLabels(variable.labels, m_request.study.GetLabels(variable.labels));
                RenameVariableIfNeeded(m_exportStudy, var, variable.name);
                m_exportStudy.AddVariable(var);
                // In fixed width, positionTo moves by the full width of all occurrences. Example:
                // a multiple variable with dimension 2, length 3 and nbValues 4 moves it by 24
                // columns, with occurrences 12 columns apart.
                if (m_targetData.fileFormat == SDBExportSytaRiaData.FIXED)
                {
                    SDBFunctionInput fi = (SDBFunctionInput)SDBFunction.newFunction(EFunctionType.INPUT, var);
                    var.run = fi;
                    fi.From = exportVariable.positionFrom;
                    if (variable.type == EVariableType.MULTIPLE)
                    {
                        exportVariable.positionTo += variable.dimension *
                            exportVariable.length * exportVariable.nbValues;
                        fi.OccurStep = exportVariable.length * exportVariable.nbValues;
                        fi.ByValue = exportVariable.ByValues;
                        // By values, each code takes length columns starting at From; otherwise a
                        // single range of nbValues columns starts at From.
                        if (exportVariable.ByValues)
                        {
                            fi.NbValues = exportVariable.nbValues;
                            fi.ValueStep = exportVariable.length;
                            fi.To = fi.From + exportVariable.length - 1;
                        }
                        else
                        {
                            fi.NbValues = 1;
                            fi.ValueStep = exportVariable.nbValues;
                            fi.To = fi.From + exportVariable.nbValues - 1;
                        }
                        // Record types stay empty for level-0 variables or an export study without
                        // levels; otherwise they hold the variable's mapped output level number.
                        if (!m_exportStudy.hasLevels || variable.level == 0)
                            fi.RecordTypes = "";
                        else
                            fi.RecordTypes = m_levels[variable.level].ToString();
                    }
                    else
                    {
                        exportVariable.positionTo += variable.dimension *
                            exportVariable.length;
                        fi.NbValues = 1;
                        fi.OccurStep = exportVariable.length;
                        fi.ByValue = true;
                        fi.ValueStep = exportVariable.length;
                        fi.To = fi.From + exportVariable.length - 1;
                        if (!m_exportStudy.hasLevels || variable.level == 0)
                            fi.RecordTypes = "";
                        else
                            fi.RecordTypes = m_levels[variable.level].ToString();
                    }
                    // The CSV setup below is reached only when the format is not fixed width.
                    return;
                }
                // For CSV, fieldTo is advanced to the last field used, counting from fieldFrom.
                // Example: a simple variable with dimension 3 and length 1 spans fields f to f+2.
                SDBFunctionInputCsv fci = (SDBFunctionInputCsv)SDBFunction.newFunction(EFunctionType.INPUTCSV, var);
                var.run = fci;
                fci.Field = exportVariable.fieldFrom;
                if (variable.type == EVariableType.MULTIPLE)
                    {
                        // Not by values, each occurrence of a multiple variable is one field
                        // holding all its flags, so dimension 2 spans two fields that are one
                        // apart.
                        if (exportVariable.ByValues)
                        {
                            exportVariable.fieldTo += variable.dimension *
                                exportVariable.length * exportVariable.nbValues - 1;
                            fci.OccurStep = exportVariable.length * exportVariable.nbValues;
                        }
                        else
                        {
                            exportVariable.fieldTo += variable.dimension-1;
                            if (variable.dimension>1)
                                fci.OccurStep = 1;
                            else
                                fci.OccurStep = exportVariable.length * exportVariable.nbValues;
                        }
                        fci.NbValues = exportVariable.nbValues;
                        fci.ByValue = exportVariable.ByValues;
                        fci.ValueStep = exportVariable.length;
                        if (!m_exportStudy.hasLevels || variable.level == 0)
                            fci.RecordTypes = "";
                        else
                            fci.RecordTypes = m_levels[variable.level].ToString();
                    }
                    else
                    {
                        exportVariable.fieldTo += variable.dimension *
                            exportVariable.length - 1; ;
                        fci.NbValues = 1;
                        fci.OccurStep = exportVariable.length;
                        fci.ByValue = true;
                        fci.ValueStep = exportVariable.length;
                        if (!m_exportStudy.hasLevels || variable.level == 0)
                            fci.RecordTypes = "";
                        else
                            fci.RecordTypes = m_levels[variable.level].ToString();
                    }
           
            }
        }
        /// <summary>
        /// Builds and saves a new study describing the exported data file, then writes its map. In
        /// multilevel mode the level code takes the first levelLength columns, and each used
        /// structure item becomes a record type recognised by its number in those columns, with its
        /// key columns packed right after. Example: levelLength 1 and source key columns 5..8 give
        /// new key columns 2..5, and the next key starts at 6.
        /// </summary>
        protected bool BuildStudy()
        {
            m_exportStudy = new SDBStudy();
            m_exportStudy.title = m_request.title;
            m_exportStudy.number = m_targetData.number;
            m_exportStudy.repository = m_targetData.repository;
            m_exportStudy.dataFiles.Add(SDBStudy.DataFileName(
                m_exportStudy.repository, m_exportStudy.number));
            m_exportStudy.dataFileType = EDataFileType.ASCII;
            m_exportStudy.hasLevels = m_targetData.multilevel;
            m_exportStudy.separator = m_separator;
            m_exportStudy.delimitor = m_delimitor;
            m_exportStudy.escape = m_escape;
            int levelLength = m_exportStudy.hasLevels ? m_maxLevel.ToString().Length : 0;
            int minPosition = levelLength +1;
            if (m_targetData.multilevel)
            {
                int index = 0;
                foreach (SDBFileStructureItem fi in this.m_study.FileStructureItems)
                {
                    if (m_usedLevel[index])
                    {
                        SDBRecordType rt = new SDBRecordType(m_exportStudy);
                        m_exportStudy.RecordTypes.Add(rt);
                        rt.recordNumber = m_exportStudy.RecordTypes.Count;
                        SDBRecordTypeRule rule = new SDBRecordTypeRule();
                        rule.from = 1;
                        rule.to = levelLength;
                        rule.code = "" + m_exportStudy.RecordTypes.Count;
                        rt.rules.Add(rule);
                        SDBFileStructureItem newFSItem = new SDBFileStructureItem(m_exportStudy);
                         m_exportStudy.FileStructureItems.Add(newFSItem);
                         if (fi.from > 0)
                         {
                             newFSItem.from = minPosition;
                             minPosition += fi.to - fi.from;
                             newFSItem.to = minPosition;
                             minPosition++;
                         }
                         else
                         {
                             newFSItem.from = 0;
                             newFSItem.to = 0;
                         }
                        // The record type code and the structure item count grow together, so item
                        // n is tied to record type n.
                        newFSItem.parent = m_levels[fi.parent];
                        newFSItem.recordTypes = "" + m_exportStudy.FileStructureItems.Count;
                    }
                    index++;
                }
            }
            // Keeps one running position per level: level-0 variables are laid out first from
            // minPosition, then every level restarts just after them, matching Write pushing
            // level-0 writers with every level. Field numbers keep running across all variables.
            int[] minPosition2 = new int[m_maxLevel + 1];
            minPosition2[0] = minPosition;
            int minField = 0;
            foreach (SDBExportRequestVariable ev in m_request.variables)
            {
                if (ev.level == 0)
                {
                    minField++;
                    ev.fieldTo = ev.fieldFrom = minField;
                    ev.positionTo = ev.positionFrom = minPosition2[ev.level];
                    ProcessVariable(m_exportStudy, ev);
                    minPosition2[ev.level] = ev.positionTo;
                    minField = ev.fieldTo;
                }
            }
            for (int level = 1; level <= m_maxLevel; level++)
                minPosition2[level] = minPosition2[0];
            foreach (SDBExportRequestVariable ev in m_request.variables)
            {
                if (ev.level > 0)
                {
                    // Without multilevel, every variable shares the level-0 position counter, so
                    // all columns follow one another on a single line.
                    int actualLevel = m_targetData.multilevel ? ev.level : 0;
                    minField++;
                    ev.fieldTo = ev.fieldFrom = minField;
                    ev.positionTo = ev.positionFrom = minPosition2[actualLevel];
                    ProcessVariable(m_exportStudy, ev);
                    minPosition2[actualLevel] = ev.positionTo;
                    minField = ev.fieldTo;
                }
            }
            // The map lists field numbers for CSV and column ranges otherwise.
            m_exportStudy.Save();
            WriteMap(SDBStudy.MapFileName(m_exportStudy.repository, m_exportStudy.number),
                m_targetData.fileFormat == SDBExportSytaRiaData.CSV, m_levels);
            return true;
        }
        /// <summary>
        /// Writes one tab-separated row per exported variable: sequence number, level, name, type,
        /// dimension, value count, and then either the CSV field or the From and To columns. The
        /// cast of run must match the function type ProcessVariable attached for the format. Errors
        /// are shown in a message box, and the file is closed in every case.
        /// </summary>
        public override void WriteMap(string file, bool field, int[] levels)
        {
            TextWriter writer = null;
            try
            {
                writer = new StreamWriter(file, false, System.Text.Encoding.Default);
                string header = SDBMessages.GetMessage("Export.MapHeader");
                // The header row is written only when the message exists, with its semicolons
                // turned into tabs.
                if (header != null)
                    writer.WriteLine(header.Replace(";", "\t"));
                int number = 1;
                if (field)
                    foreach (SDBVariable va in m_exportStudy.variables)
                    {
                        SDBFunctionInputCsv fi = (SDBFunctionInputCsv)va.run;
                        writer.WriteLine("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}", number, va.level, va.name,
                            va.typeAsString, va.dimension, fi.NbValues, fi.Field);
                        number++;
                    }
                else
                    foreach (SDBVariable va in m_exportStudy.variables)
                    {
                        SDBFunctionInput fi = (SDBFunctionInput)va.run;
                        writer.WriteLine("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}", number, va.level, va.name,
                            va.typeAsString, va.dimension, fi.NbValues, fi.From, fi.To);
                        number++;
                    }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }

        }
    }

}
