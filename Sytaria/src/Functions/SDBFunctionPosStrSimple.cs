/*
 * Finds where one string occurs inside another and stores the one-based position as the variable's
 * current value. If an input is empty, null or equal to the NA marker, if the start is past the
 * end, or if nothing is found, it stores Int32.MinValue and sets NA.
 */
using System;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Functions {
  public class SDBFunctionPosStrSimple : SDBFunctionPosStr {
    #region SDBFunctionPosStrSimple

    public SDBFunctionPosStrSimple(SDBVariable variable, String line) : base(variable, line) {
      m_code = EFunctionCode.SIMPLE;
    }

    #endregion

    #region _Run

    /// <summary>
    /// Each input comes from element 0 of a referenced variable's currentValue when a variable name
    /// is set, and otherwise from the constant.
    /// </summary>
    protected override void _Run() {
      String charStrIn = null;
      String charStrFor = null;
      if (VarSearchIn != null && VarSearchIn != "")
        charStrIn = (String) ((SDBVariable) m_variable.study.
                                              GetVariable(VarNameWithoutTitle(VarSearchIn))).currentValue[0];
      else
        charStrIn = CstSearchIn;
      if (VarSearchFor != null && VarSearchFor != "")
        charStrFor = (String) ((SDBVariable) m_variable.study.
                                               GetVariable(VarNameWithoutTitle(VarSearchFor))).currentValue[0];
      else
        charStrFor = CstSearchFor;
      // Converts BeginAt to a zero-based index, so a BeginAt of 1 starts the search at index 0.
      Int32 iPos = BeginAt - 1;
      // A start equal to the length passes this check; IndexOf then returns -1 for a non-empty
      // search string, and the result is NA.
      if (charStrIn == null || charStrIn.Length == 0 || charStrIn == "@" + SDBMessages.GetMessage("Study.NA") ||
          charStrFor == null || charStrFor.Length == 0 || charStrFor == "@" + SDBMessages.GetMessage("Study.NA") ||
          iPos > charStrIn.Length) {
        m_variable.currentValue[0] = Int32.MinValue;
        m_variable.NA = true;
        return;
      }

      if (CaseUnsensitive) {
        charStrIn = charStrIn.ToUpper();
        charStrFor = charStrFor.ToUpper();
      }
      // The padding puts a space before the first word and after the last, so the boundary check
      // below also works for words at the edges of the text.
      if (WordOnly)
        charStrIn = " " + charStrIn + " ";

      Int32 iPosF = charStrIn.IndexOf(charStrFor, iPos);

      if (WordOnly) {
        // A non-word match is skipped and the search goes on to later occurrences.
        while (iPosF > -1 && (' ' != charStrIn[iPosF - 1] || ' ' != charStrIn[iPosF + charStrFor.Length])) {
          iPosF = charStrIn.IndexOf(charStrFor, iPosF + 1);
        }
      }

      if (iPosF > -1) {
        if (WordOnly) {
          // Padded index is already one-based; a word at the start of "AB CD" is found at index 1
          // and gives 1.
          m_variable.currentValue[0] = iPosF;
          m_variable.NA = false;
        }
        else {
          // Unpadded indexes are zero-based: searching "CD" in "AB CD" gives 3, which is stored as
          // 4.
          m_variable.currentValue[0] = iPosF + 1;
          m_variable.NA = false;
        }
      }
      else {
        m_variable.currentValue[0] = Int32.MinValue;
        m_variable.NA = true;
      }
    }

    #endregion
  }
}
