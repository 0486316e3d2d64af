/*
 * Gives the preview text of one occurrence's current value, chosen by its variable's type. The
 * cell is empty when the study's previewLine is -1, when there is no current value, or when the
 * occurrence is NA. Missing numbers show as ".", decimals are printed with "." as the mark, and
 * multiple values are joined with ";".
 */
using System;
using Sytaria.Misc;
using Sytaria.Utils;
using SDBListView;

namespace Sytaria.Study
{
    public class SDBListViewLabelOccurencePreview : SDBListViewEditor
    {
        /// <summary>
        /// The true and false texts are read from the message table once, when the editor is
        /// created.
        /// </summary>
        private String m_trueAsString = SDBMessages.GetMessage("TrueAsString");
        private String m_falseAsString = SDBMessages.GetMessage("FalseAsString");

        public SDBListViewLabelOccurencePreview()
        {
        }

        public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
        {
            string text = "";
            if (data != null)
            {
                SDBOccurence o = (SDBOccurence)data.data;
                // A previewLine of -1 gives an empty cell whatever the value.
                if (o.study.previewLine == -1)
                {
                    return "";
                }
                if (o.currentValue != null && !o.NA)
                {
                    switch (o.variable.type)
                    {
                        case EVariableType.SIMPLE:
                            {
                                // A null first value leaves the text empty.
                                if (o.currentValue[0] != null)
                                {
                                    int intValue = Convert.ToInt32(o.currentValue[0]);
                                    // int.MinValue shows as "."; for example, 42 shows as "42".
                                    if (intValue != int.MinValue)
                                    {
                                        text = intValue.ToString();
                                    }
                                    else
                                    {
                                        text = ".";
                                    }
                                }
                            }
                            break;

                        case EVariableType.BASE:
                            // Base variables show the localized true or false text rather than a
                            // number.
                            if (o.NA)
                            {
                                text = m_falseAsString;
                            }
                            else
                            {
                                text = m_trueAsString;
                            }
                            break;

                        case EVariableType.NUMERIC:
                            {
                                if (o.currentValue[0] != null)
                                {
                                    // Parsed with SDBConfiguration.ci, printed with the current
                                    // culture, then any comma becomes a dot, so 2,5 shows as
                                    // "2.5"; NaN shows as ".".
                                    double dValue = Convert.ToDouble(o.currentValue[0], SDBConfiguration.ci);
                                    if (!double.IsNaN(dValue))
                                    {
                                        text = dValue.ToString().Replace(",", ".");
                                    }
                                    else
                                    {
                                        text = ".";
                                    }
                                }
                            }
                            break;

                        case EVariableType.TEXT:
                            if (o.currentValue[0] != null)
                            {
                                // Text is shown as stored; a null first value leaves the cell
                                // empty.
                                text = (string)(o.currentValue[0]);
                            }
                            break;

                        case EVariableType.MULTIPLE:
                            {
                                int icptValue = 0;
                                // Null entries are skipped and the rest are joined by ";", so [1,
                                // null, 4] shows "1;4", and all nulls show ".".
                                for (int i = 0; i < o.currentValue.Count; i++)
                                {
                                    if (o.currentValue[i] != null)
                                    {
                                        if (icptValue > 0)
                                        {
                                            text += ";";
                                        }
                                        text += o.currentValue[i].ToString();
                                        icptValue++;
                                    }
                                }
                                if (icptValue == 0) text = ".";
                            }
                            break;

                    }

                }
            }
            return text;

        }
    }
}
