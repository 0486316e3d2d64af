/*
 * Collects text fragments per record at numeric positions and renders them as one line per record.
 * Add stores fragments, and ToText walks each record's fragments in ascending position. The
 * private StartRecord, Write, Pad and EndRecord steps share m_lastPosition to fill any gaps.
 * Format 1 produces delimited fields using the study's delimiter, separator and escape strings.
 * Any other format produces fixed-width text, where positions are character columns and gaps
 * become spaces.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Sytaria.Study;

namespace Sytaria.Functions
{
    public class SDBDataOutputBuffer
    {
        /// <summary>
        /// Maps each record key to a map from position to content, so a position within a record
        /// holds one value.
        /// </summary>
        private readonly IDictionary<string, IDictionary<long, string>> _buffer
            = new Dictionary<string, IDictionary<long, string>>();
        private readonly SDBStudy m_study;
        /// <summary>
        /// Holds the next position the writer expects in the current record. It is reset to 1 per
        /// record and advanced by one field in delimited format or by the written length in
        /// fixed-width format.
        /// </summary>
        private long m_lastPosition;
        private readonly int m_fileFormat;
        private readonly string m_delimitor;
        private readonly string m_separator;
        private readonly string m_escape;

        public SDBDataOutputBuffer(SDBStudy study, int fileFormat)
        {
            m_study = study;
            m_fileFormat = fileFormat;
            // Only format 1 takes the study's delimiter settings. Otherwise all three strings are
            // empty, which turns off escaping and wrapping in Write.
            if (fileFormat == 1)
            {
                m_delimitor = m_study.delimitor;
                m_separator = m_study.separator;
                m_escape = m_study.escape;
            }
            else
            {
                m_delimitor = "";
                m_separator = "";
                m_escape = "";
            }
        }

        public void Add(string record, long position, string content)
        {
            IDictionary<long, string> recordBuffer;
            if(!_buffer.TryGetValue(record, out recordBuffer))
            {
                recordBuffer = new Dictionary<long, string>();
                _buffer[record] = recordBuffer;
            }

            // Adding the same record and position again replaces the earlier content.
            recordBuffer[position] = content;
        }

        private void StartRecord(TextWriter writer)
        {
            m_lastPosition = 1;
        }

        private void Pad(TextWriter writer, long from, long to)
        {
            if (m_fileFormat == 1)
            {
                // Each skipped position becomes an empty delimited field, so padding from 1 to 3
                // writes two empty fields.
                for (long position = from; position < to; position++)
                {
                    writer.Write(m_delimitor + m_delimitor + m_separator);
                }
            }
            else
            {
                // Fixed-width gaps are one space per column, so padding from 1 to 4 gives three
                // spaces.
                writer.Write("".PadRight((int)(to - from)));
            }

            m_lastPosition = to;
        }

        /// <summary>
        /// For example, in fixed-width format with m_lastPosition 1, the value "ab" at position 4
        /// is preceded by three spaces, and m_lastPosition then becomes 6.
        /// </summary>
        private void Write(TextWriter writer, long position, string value)
        {
            // Values at or before the current position get no padding and are written straight
            // after the previous output.
            if (position > m_lastPosition)
            {
                Pad(writer, m_lastPosition, position);
            }

            // The length checks are needed because string.Replace throws on an empty search
            // string. The separator is escaped only when values are not wrapped in delimiters.
            if (m_separator.Length > 0 && m_delimitor.Length == 0)
            {
                // Replace all instances of the tab separator with the an escape sequence followed by a tab sequence
                value = value.Replace(m_separator, m_escape + m_separator);
            }

            if (m_delimitor.Length > 0)
            {
                // Replace delimitors with the escape sequence followed by a delimitor
                value = value.Replace(m_delimitor, m_escape + m_delimitor);
            }

            // Add opening and closing delimitors
            value = m_delimitor + value + m_delimitor + m_separator;
            // Note: for delimited files each value advances the position by 1 instead of by the length of the value.
            m_lastPosition += (m_fileFormat == 1) ? 1 : value.Length;

            writer.Write(value);
        }

        private void EndRecord(TextWriter writer)
        {
            writer.WriteLine();
        }

        public string ToText()
        {
            StringBuilder sb = new StringBuilder();
            using (StringWriter writer = new StringWriter(sb))
            {
                // Records come out in the dictionary's enumeration order, and only positions
                // within a record are sorted.
                foreach (string record in _buffer.Keys)
                {
                    StartRecord(writer);

                    foreach (KeyValuePair<long, string> item in _buffer[record].OrderBy(kvp => kvp.Key).ToArray())
                        Write(writer, item.Key, item.Value);

                    EndRecord(writer);
                }
            }

            return sb.ToString();
        }
    }
}
