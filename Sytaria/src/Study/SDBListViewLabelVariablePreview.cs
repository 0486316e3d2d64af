/*
 * Gives the preview text for a variable's current value in a list cell. The text starts as ".", so
 * a null variable, an absent value or a dimension above 1 all show a dot. A previewLine of -1
 * empties the cell instead. Base variables are shown even when NA, as the false text; any other NA
 * variable keeps the dot. Only dimension-1 variables get a type-specific text.
 */
using System;
using Sytaria.Misc;
using Sytaria.Utils;
using SDBListView;

namespace Sytaria.Study
{
    public class SDBListViewLabelVariablePreview : SDBListViewEditor
    {

        private String m_trueAsString = SDBMessages.GetMessage("TrueAsString");
        private String m_falseAsString = SDBMessages.GetMessage("FalseAsString");

        public SDBListViewLabelVariablePreview()
        {
        }
        public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
        {
            string text = ".";
            // data is cast to SDBVariableDisplayWrapper, so it must be that wrapper type or null.
            if ((SDBVariableDisplayWrapper)data != null)
            {
                SDBVariable o = (SDBVariable)data.data;
                if (o != null)
                {
                    // This is checked before the value, so -1 gives an empty cell rather than ".".
                    if (o.study.previewLine == -1)
                    {
                        return "";
                    }
                    if (o.currentValue != null)
                    {
                        // NA hides the value for every type except BASE, where the NA state itself
                        // is what is shown.
                        if (o.type == EVariableType.BASE || !o.NA)
                        {
                            // A dimension above 1 keeps the "." text.
                            if (o.dimension == 1)
                            {

                                switch (o.type)
                                {

                                    case EVariableType.SIMPLE:
                                        // Count is checked too, so an empty value list keeps ".";
                                        // int.MinValue also shows ".".
                                        if (o.currentValue.Count > 0 && o.currentValue[0] != null)
                                        {
                                            int intValue = Convert.ToInt32(o.currentValue[0]);
                                            if (intValue != int.MinValue)
                                            {
                                                text = intValue.ToString();
                                            }
                                            else
                                            {
                                                text = ".";
                                            }
                                        }
                                        break;

                                    case EVariableType.NUMERIC:
                                        if (o.currentValue.Count > 0 && o.currentValue[0] != null)
                                        {
                                            // Parsed with SDBConfiguration.ci, printed with the
                                            // current culture, then any comma becomes a dot; NaN
                                            // shows ".".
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
                                        break;

                                    case EVariableType.BASE:
                                        // NA shows the localized false text; otherwise the true
                                        // text is shown.
                                        if (o.NA)
                                        {
                                            text = m_falseAsString;
                                        }
                                        else
                                        {
                                            text = m_trueAsString;
                                        }
                                        break;

                                    case EVariableType.TEXT:
                                        if (o.currentValue.Count > 0 && o.currentValue[0] != null)
                                        {
                                            // Text is shown as stored; a null or missing first
                                            // value keeps ".".
                                            text = (string)(o.currentValue[0]);
                                        }
                                        break;
                                    case EVariableType.MULTIPLE:
                                        // The multiple case replaces the starting ".", so values
                                        // 2 and 5 show as "2;5". A dot alone means no values.
                                        int icptValue = 0;
                                        text = "";
                                        // Null entries are skipped wherever they fall, so [null,
                                        // 3] gives "3".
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
                                        break;

                                }
                            }
                        }
                    }
                }
            }
            return text;

        }
    }
}
