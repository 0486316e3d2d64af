/*
 * Works the same way as the single-value position search, but once for each occurrence index. The
 * searched text and the searched-for text come from the same index of each referenced variable's
 * occurrences, or from the constants. The result goes into this variable's occurrence at that
 * index: a one-based position, or Int32.MinValue with NA set.
 */
using System;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Functions {
  public class SDBFunctionPosStrSimpleDim : SDBFunctionPosStr {
    #region SDBFunctionPosStrSimpleDim

    public SDBFunctionPosStrSimpleDim(SDBVariable variable, String line) : base(variable, line) {
      m_code = EFunctionCode.SIMPLEDIM;
    }

    #endregion

    #region protected override void _Run(int index)

    protected override void _Run(int index) {
      // The occurrence at the same index is the one that receives the result or the NA state.
      SDBOccurence occ = (SDBOccurence) m_variable.occurences[index];
      String charStrIn = null;
      String charStrFor = null;
      // Each variable reference is read at the same index as the occurrence that receives the
      // result, so the inputs and the output stay aligned.
      if (VarSearchIn != null && VarSearchIn != "")
        charStrIn = (String) ((SDBVariable) ((SDBVariable) m_variable.study.
                                                            GetVariable(VarNameWithoutTitle(VarSearchIn))).
                                                            occurences[index]).currentValue[0];
      else
        charStrIn = CstSearchIn;
      if (VarSearchFor != null && VarSearchFor != "")
        charStrFor = (String) ((SDBVariable) ((SDBVariable) m_variable.study.
                                                             GetVariable(VarNameWithoutTitle(VarSearchFor))).
                                                             occurences[index]).currentValue[0];
      else
        charStrFor = CstSearchFor;
      // A BeginAt of 1 gives index 0.
      Int32 iPos = BeginAt - 1;
      if (charStrIn == null || charStrIn.Length == 0 || charStrIn == "@" + SDBMessages.GetMessage("Study.NA") ||
          charStrFor == null || charStrFor.Length == 0 || charStrFor == "@" + SDBMessages.GetMessage("Study.NA") ||
          iPos > charStrIn.Length) {
        occ.currentValue[0] = Int32.MinValue;
        occ.NA = true;
        return;
      }

      if (CaseUnsensitive) {
        charStrIn = charStrIn.ToUpper();
        charStrFor = charStrFor.ToUpper();
      }
      // The spaces added on both sides keep the index checks at iPosF - 1 and after the match
      // inside the string when a word sits at either edge.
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
          // Padded index is already one-based, like a plain result.
          occ.currentValue[0] = iPosF;
          occ.NA = false;
        }
        else {
          // Converts the zero-based index to one-based, so index 0 is stored as 1.
          occ.currentValue[0] = iPosF + 1;
          occ.NA = false;
        }
      }
      else {
        occ.currentValue[0] = Int32.MinValue;
        occ.NA = true;
      }
    }

    #endregion
  }
}
