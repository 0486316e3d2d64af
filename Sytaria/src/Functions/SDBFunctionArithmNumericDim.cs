using System;
using System.Collections;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
  public class SDBFunctionArithmNumericDim : SDBFunctionArithm
  {
    public SDBFunctionArithmNumericDim(SDBVariable variable, string line)
      : base(variable, line)
    {
      m_code = EFunctionCode.NUMERICDIM;
      m_postfix = new Postfix();
    }
    /// <summary>
    /// Computes one occurrence. Single-dimension variables and references containing "&lt;" are
    /// read as a whole value; other variables contribute their own occurrence at the same index.
    /// </summary>
    protected override void _Run(int index)
    {
      string text = "";
      SDBOccurence sDBOccurence = (SDBOccurence)m_variable.occurences[index];
      foreach (SDBArithmLine e in ArithmLines)
      {
        if (!IsNumber(e.VarOrConst[0]))
        {
          string varName = SDBFunction.VarNameWithoutTitle(e.VarOrConst);
          SDBVariable variable = m_variable.study.GetVariable(varName);
          if (variable.dimension == 1 || SDBFunction.VarNameWithoutTitleOccurOK(e.VarOrConst).IndexOf("<") > -1)
          {
            if (variable.NA)
            {
              sDBOccurence.currentValue[0] = double.NaN;
              sDBOccurence.NA = true;
              return;
            }

            object obj = OccOrVar(e.VarOrConst, variable);
            if (obj.GetType().Name.Equals("ArrayList") && ((ArrayList)obj).Count == 0)
            {
              sDBOccurence.currentValue[0] = double.NaN;
              sDBOccurence.NA = true;
              return;
            }
            double num = double.Parse(obj.ToString().Replace(",", "."), SDBConfiguration.ci);
            text += num;
          }
          else
          {
            // The referenced variable is assumed to have at least index+1 occurrences.
            SDBOccurence sDBOccurence2 = (SDBOccurence)variable.occurences[index];
            if (sDBOccurence2.NA)
            {
              sDBOccurence.currentValue[0] = double.NaN;
              sDBOccurence.NA = true;
              return;
            }
            text += sDBOccurence2.currentValue[0];
          }
        }
        else
        {
          text += e.VarOrConst;
        }
        text += e.Operator;
      }
      text = text.Remove(text.Length - 1, 1);
      // Only solving is guarded here; a missing variable or parse error while building the text
      // propagates to the caller.
      try
      {
        double num2 = Convert.ToDouble(m_postfix.Solve(m_postfix.Convert(text)).Replace(",", "."), SDBConfiguration.ci);
        sDBOccurence.currentValue[0] = num2;
        sDBOccurence.NA = double.IsNaN(num2) || double.IsNegativeInfinity(num2) || double.IsPositiveInfinity(num2);
      }
      catch (Exception)
      {
        sDBOccurence.currentValue[0] = double.NaN;
        sDBOccurence.NA = true;
      }
    }
  }
}
