/*
 * Computes a count for one occurrence of the owning variable, then writes it into that occurrence
 * and clears its NA flag.
 */
using System;
using Sytaria.Functions;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
  public class SDBFunctionNbRespSimpleDim : SDBFunctionNbResp
  {
    public SDBFunctionNbRespSimpleDim(SDBVariable variable, string line) : base(variable, line)
    {
        m_code = EFunctionCode.SIMPLEDIM;
    }

    protected override void _Run(int index)
    {
        //For every occurence of variable, count
        string varName = SDBFunction.VarNameWithoutTitle(this.Var);

        SDBVariable v = m_variable.study.GetVariable(varName);
        SDBOccurence occ = (SDBOccurence)this.m_variable.occurences[index];

        // A one-dimensional source, or a reference containing "<", is counted as a whole through
        // OccOrVar, the same way as the simple variant.
        if (v.dimension == 1 || SDBFunction.VarNameWithoutTitleOccurOK(Var).IndexOf("<") > -1)
        {
            int result = ((System.Collections.ArrayList)OccOrVar(Var, v)).Count;
            occ.currentValue[0] = result;
        }
        else
        {
            // The source occurrence is taken at the same index, so the source needs at least
            // index+1 occurrences.
            SDBOccurence vOcc = (SDBOccurence)v.occurences[index];
            if (!vOcc.NA)
            {
                occ.currentValue[0] = vOcc.currentValue.Count;
            }
            else
            {
                // An NA source occurrence gives a count of 0, not NA, so the result is always
                // defined.
                occ.currentValue[0] = 0;
            }
        }
        occ.NA = false;
    }
  }
}
