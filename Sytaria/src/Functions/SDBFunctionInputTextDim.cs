/*
 * Copies one fixed-position text field per occurrence of a variable between record lines and
 * occurrence objects. _Run reads the field into the occurrence's first current value and sets NA
 * for blank or unreadable fields, and _Write puts it back into an output buffer. The two-argument
 * _Run reads with zero shift.
 */
using System;

using Sytaria.Utils;
using Sytaria.Study;

namespace Sytaria.Functions
{
    //-----------------------------------------------------------------
    ///<summary>
    /// 文字入力関数 (BNF版)
    ///</summary>
    public class SDBFunctionInputTextDim : SDBFunctionInput
    {
        //----------------------------------------------
        /// <summary>
        /// 初期化
        ///</summary>
        public SDBFunctionInputTextDim( SDBVariable variable, string line )
            : base(variable, line)
        {
            m_code = EFunctionCode.TEXTDIM;
        }

        //----------------------------------------------
        /// <summary>
        /// 実行する (インデックス指定, オフセット指定)
        ///</summary>
        protected override void _Run(int index, string line, int shift)
        {
            // m_from and m_to are inclusive 1-based columns, so m_from 5 and m_to 8 give a length
            // of 4.
            int length = m_to - m_from + 1;
            // Each occurrence is m_occurStep columns further along. With m_from 5, shift 0, index
            // 2 and step 10, the zero-based start is 4 + 20 = 24.
            int from = m_from - 1 + shift + index * m_occurStep;
            SDBOccurence occurence = (SDBOccurence)m_variable.occurences[index];
            try
            {
                // A field starting past the end of the record marks the occurrence NA.
                if (from < line.Length)
                {
                    // A line that ends inside the field makes Substring throw, and the catch below
                    // then marks the occurrence NA.
                    String str = line.Substring(from, length);
                    occurence.currentValue[0] = str;

                    if (str.Trim().Length == 0)
                    {
                        // 空白
                        occurence.NA = true;
                    }
                    else
                    {
                        occurence.NA = false;
                    }
                }
                else
                {
                    occurence.NA = true;
                }
            }
            catch (Exception)
            {
                // Since the failure happens before the assignment, currentValue keeps whatever it
                // held before.
                occurence.NA = true;
            }
        }

        //----------------------------------------------
        /// <summary>
        /// 実行する (インデックス指定)
        ///</summary>
        protected override void _Run(int index, string line)
        {
            _Run(index, line, 0);
        }
        //----------------------------------------------
        /// <summary>
        /// データを書き込む (インデックス指定)
        ///</summary>
        protected override void _Write(SDBDataOutputBuffer buffer, int index )
        {
            int length = m_to - m_from + 1;
            // This keeps the 1-based start and adds no shift, unlike the read above.
            int from = m_from + index * m_occurStep;
            SDBOccurence occurence = (SDBOccurence)m_variable.occurences[index];
            // An NA occurrence is written as an empty string, formatted to the field length.
            String value = (occurence.NA) ? "" : (String)occurence.currentValue[0];
            buffer.Add(m_recordType, from, Format(length, value));
        }
    }
}
