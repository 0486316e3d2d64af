/*
 * Builds study variables from two text files: a fixed-column definition file and a companion file
 * of titles, labels and occurrence names. Parse reads the definition file first, turning each line
 * into a variable with an input function and adding it to the study. It then scans the second file
 * and attaches text to variables already added, matched by their cleaned name. The by-rank flag
 * passed to Parse is kept in a field that ProcessVariable reads, so it is set before any
 * definition line is handled. A bad type code raises an exception carrying the line number and raw
 * text.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Sytaria.Functions;

namespace Sytaria.Study
{
    public class SDBConversoftParser
    {
        private SDBStudy m_study = null;
        /// <summary>
        /// Set on each Parse call; decides whether a multi-valued field is read as one range of
        /// ranks or split into several equal value slots.
        /// </summary>
        private bool m_importMultipleByRank = false;
        public SDBConversoftParser(SDBStudy study)
        {
            m_study = study;
        }
        /// <summary>
        /// Every reject in this parser goes through here, so each message ends with the localized
        /// Global.AtLine text, the line number and the raw line on its own row.
        /// </summary>
        private void ThrowParsingException(string msg, int lineno, string line)
        {
            throw new Exception(msg + 
                " (" + FMain.message("Global.AtLine") + " " + lineno.ToString() + ") : \n" + line);
        }
        /// <summary>
        /// Turns one fixed-column definition line into a variable. Columns: name 0-9, type code 13,
        /// dimension 22-25, first column 35-41, last column 42-47, width 48-53, value count 54-59.
        /// </summary>
        public void ProcessVariable(int lineno, string line)
        {
            SDBVariable v = new SDBVariable(null);
            // Padding to 61 keeps every Substring below in range for short lines; fields past the
            // end of the text read as blanks.
            line = line.PadRight(61);
            string name = line.Substring(0, 10).Trim();
            // Non-word characters are dropped so the name equals the one the second file yields
            // through the same regex.
            name = System.Text.RegularExpressions.Regex.Replace(name, @"[^\w]", "");
            v.name = name;
            char cType = line[13];
            // Q numeric, E simple, M multiple, T or O text; any other code aborts the whole parse
            // through the thrown exception.
            switch (cType)
            {
                case 'Q':
                    v.type = EVariableType.NUMERIC;
                    break;
                case 'E':
                    v.type = EVariableType.SIMPLE;
                    break;
                case 'M':
                    v.type = EVariableType.MULTIPLE;
                    break;
                case 'T':
                case 'O':
                    v.type = EVariableType.TEXT;
                    break;
                default:
                    ThrowParsingException(FMain.message("Parsing.ParsingError"), lineno, line);
                    break;
            }
            string arranges = line.Substring(35, 7).Trim();
            // First column, last column and width must hold integers, since a blank field makes
            // Convert.ToInt32 throw FormatException. Only the value count may be blank, which
            // means 0.
            int valFrom = Convert.ToInt32(arranges);
            arranges = line.Substring(42, 6).Trim();
            int valTo = Convert.ToInt32(arranges);
            int amp = Convert.ToInt32(line.Substring(48, 6).Trim());
            arranges = line.Substring(54, 6).Trim();
            int multicard = arranges.Length > 0 ? Convert.ToInt32(arranges) : 0;
            string val_dim = line.Substring(22, 4).Trim();
            int val_dim_nb = 0;
            if (val_dim.Length > 0)
            {
                val_dim_nb = Convert.ToInt32(val_dim);
                // A dimension of 0 or 1 leaves the variable undimensioned.
                if (val_dim_nb > 1)
                {
                    v.dimension = val_dim_nb;
                }
            }
            // Multi-valued field. By rank, one range spans all columns and is read once. Otherwise
            // the span is cut into count slots: From 10, To 21, width 12, count 3 gives To 10 +
            // 11/3 = 13, ValueStep 4 and NbValues 3, with integer division dropping remainders.
            if (multicard > 0)
            {
                SDBFunctionInput f = (SDBFunctionInput)SDBFunction.newFunction(EFunctionType.INPUT, v);
                v.run = f;
                f.From = valFrom;
                if (m_importMultipleByRank)
                {
                    f.To = valTo;
                    f.ByValue = false;
                    f.ValueStep = 1;
                    f.NbValues = 1;
                }
                else
                {
                    f.To = valFrom + (valTo - valFrom) / multicard;
                    f.ByValue = true;
                    f.ValueStep = amp / multicard;
                    f.NbValues = multicard;
                }
                // size holds the value count in both modes.
                v.size = multicard;
            }
            else if (val_dim_nb > 1)
            {
                // Dimensioned field: the first occurrence spans a dimension-th of the range, and
                // each next one starts occur_size columns on. From 10, To 29, width 20, dimension
                // 4 gives occur_size 5 and To 10 + 19/4 = 14.
                int occur_size = amp / val_dim_nb;
                SDBFunctionInput f = (SDBFunctionInput)SDBFunction.newFunction(EFunctionType.INPUT, v);
                v.run = f;
                f.From = valFrom;
                f.To = valFrom + (valTo - valFrom) / val_dim_nb;
                f.ValueStep = occur_size;
                f.OccurStep = occur_size;
            }
            else
            {
                SDBFunctionInput f = (SDBFunctionInput)SDBFunction.newFunction(EFunctionType.INPUT, v);
                v.run = f;
                // Convert.ToInt32 accepts surrounding blanks, so these untrimmed fields give the
                // same numbers as valFrom and valTo.
                f.From = Convert.ToInt32(line.Substring(35, 7));
                f.To = Convert.ToInt32(line.Substring(42, 6));
            }
            v.study = m_study;
            m_study.AddVariable(v);
        }
        /// <summary>
        /// Reads label lines: columns 8-11 hold a code and text from column 13 is its label. A
        /// blank code column continues the previous label, joined with a space. The label set is
        /// created on the first code and named after the variable, so a variable with no codes gets
        /// none.
        /// </summary>
        private void ProcessVariableLabels(Sytaria.Misc.SDBStreamReader sr, SDBVariable v, ref int lineno, ref string line)
        {
            SDBLabels labels = null;
            string rank = "";
            string srank = null;
            string val = null;
            while ((line = sr.ReadLine()) != null)
            {
                ++lineno;
                // The first line not starting with a space belongs to the next block. It is pushed
                // back and uncounted, so the next reader sees it with the right number.
                if (line[0] != ' ')
                {
                    sr.PushBack(line);
                    --lineno;
                    return;
                }
                // Lines too short to reach the label column are passed over.
                if (line.Length < 13)
                {
                    continue;
                }
                srank = line.Substring(8, 4).Trim();
                val = line.Substring(13).Trim();
                if (srank.Length > 0)
                {
                    rank = srank;
                    if (labels == null)
                    {
                        labels = m_study.AddLabels(v.name);
                        v.labels = v.name;
                        labels.type = v.type;
                    }
                    labels.AddKey(srank, val);
                } else
                {
                    labels.SetValue(rank, labels.GetValue(rank) + " " + val);
                }
            }
        }
        /// <summary>
        /// Reads occurrence titles. Text in columns 0-7 starts occurrence n, with n in columns
        /// 8-11, one-based, and stored at n-1. A line blank there appends to the current title. An
        /// SQ line is skipped; any other unindented line ends the block and is pushed back.
        /// </summary>
        private void ProcessVariableOccurences(Sytaria.Misc.SDBStreamReader sr, SDBVariable v, ref int lineno, ref string line)
        {
            int occ = 0;
            string sOcc;
            int newOcc;
            while((line = sr.ReadLine()) != null)
            {
                ++lineno;
                if (line[0] != ' ')
                {
                    if (line.Equals("SQ"))
                    {
                        ++lineno;
                        continue;
                    }
                    sr.PushBack(line);
                    --lineno;
                    return;
                }
                sOcc = line.Substring(0, 8).Trim();
                string title = line.Substring(13).Trim();
                if (sOcc.Length > 0)
                {
                    // A bad number, or an index GetOccurence rejects, is dropped silently. occ
                    // then keeps the previous occurrence, so later continuation lines land there.
                    try {
                        newOcc = Convert.ToInt32(line.Substring(8, 4).Trim()) - 1;
                        v.GetOccurence(newOcc).title = title;
                        occ = newOcc;
                    } catch(Exception) {
                    }
                } else
                {
                    // occ starts at 0, so continuation text before any numbered line goes to the
                    // first occurrence.
                    SDBVariable sub = v.GetOccurence(occ);
                    sub.title = sub.title + " " + title;
                }
            }
        }
        /// <summary>
        /// Handles one variable block of the second file, entered on a trimmed line starting with L
        /// whose name starts at column 2. An unknown name returns at once, leaving its remaining
        /// lines to Parse's loop.
        /// </summary>
        private void ProcessVariableInSCO(Sytaria.Misc.SDBStreamReader sr, ref int lineno, ref string line)
        {
            const int kfirstItemIndex = 2;
            string name = line.Substring(kfirstItemIndex).Trim();
            name = System.Text.RegularExpressions.Regex.Replace(name, @"[^\w]", "");
            SDBVariable v = m_study.GetVariable(name);
            if (v == null)
            {
                return;
            }
            // Consecutive TTL lines build the title, each piece followed by a space. The first
            // other line ends the run and is consumed here, so label reading starts with the line
            // after it.
            while ((line = sr.ReadLine()) != null)
            {
                ++lineno;
                if (line.Substring(0, 3).Trim().Equals("TTL"))
                {
                    v.title += line.Substring(3).Trim() + " ";
                }
                else
                    break;
            }
            // Labels come before occurrences; each stops on an unindented line and pushes it back
            // for the next reader.
            ProcessVariableLabels(sr, v, ref lineno, ref line);
            ProcessVariableOccurences(sr, v, ref lineno, ref line);
        }
        public void Parse(string sxd, string sco, bool importMultipleByRank, System.Text.Encoding encoding)
        {
            m_importMultipleByRank = importMultipleByRank;
            // With no encoding given, the system's default encoding is used.
            using (Sytaria.Misc.SDBStreamReader sr = new Sytaria.Misc.SDBStreamReader(sxd, encoding != null ? encoding : Encoding.Default))
            {
                string line;
                int lineno = 0;
                // The first four lines are a header. A file with fewer lines ends the whole parse,
                // and the second file is then not read.
                for (int i = 0; i < 4; ++i)
                {
                    line = sr.ReadLine();
                    ++lineno;
                    if (line == null)
                    {
                        sr.Close();
                        return;
                    }
                }
                while ((line = sr.ReadLine()) != null)
                {
                    ++lineno;
                    // The first blank line ends the definitions; anything after it is ignored.
                    if (line.Trim().Length == 0)
                        break;
                    ProcessVariable(lineno, line);
                }
                sr.Close();
            }
            using (Sytaria.Misc.SDBStreamReader sr = new Sytaria.Misc.SDBStreamReader(sco, encoding != null ? encoding : Encoding.Default))
            {
                string line;
                int lineno = 0;
                while ((line = sr.ReadLine()) != null)
                {
                    ++lineno;
                    // Lines are trimmed before both tests, so an indented L line also starts a
                    // block and an all-space line stops the scan.
                    line = line.Trim();
                    if (line.Length == 0)
                        break;
                    if (line[0] == 'L')
                    {
                        ProcessVariableInSCO(sr, ref lineno, ref line);
                    }
                }
                sr.Close();
            }
        }
    }
}
