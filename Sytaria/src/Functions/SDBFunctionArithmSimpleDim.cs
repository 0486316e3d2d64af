using System;
using System.Collections;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
  public class SDBFunctionArithmSimpleDim : SDBFunctionArithm
  {
    public SDBFunctionArithmSimpleDim(SDBVariable variable, string line)
      : base(variable, line)
    {
      m_code = EFunctionCode.SIMPLEDIM;
      m_postfix = new Postfix();
    }
    /// <summary>
    /// Per-occurrence whole-number version. Failure writes int.MinValue to this occurrence only.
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
            object obj = OccOrVar(e.VarOrConst, variable);
            if (obj.GetType().Name.Equals("ArrayList") && ((ArrayList)obj).Count == 0)
            {
              sDBOccurence.currentValue[0] = int.MinValue;
              sDBOccurence.NA = true;
              return;
            }
            int num = (int)double.Parse(obj.ToString().Replace(",", "."), SDBConfiguration.ci);
            if (num == int.MinValue)
            {
              sDBOccurence.currentValue[0] = int.MinValue;
              sDBOccurence.NA = true;
              return;
            }
            text += num;
          }
          else
          {
            SDBOccurence sDBOccurence2 = (SDBOccurence)variable.occurences[index];
            if (sDBOccurence2.NA)
            {
              sDBOccurence.currentValue[0] = int.MinValue;
              sDBOccurence.NA = true;
              return;
            }
            // The occurrence value is truncated like the other operands before being appended.
            int occNum = (int)double.Parse(sDBOccurence2.currentValue[0].ToString().Replace(",", "."), SDBConfiguration.ci);
            text += occNum;
          }
        }
        else
        {
          int num2 = (int)double.Parse(e.VarOrConst.Replace(",", "."), SDBConfiguration.ci);
          text += num2;
        }
        text += e.Operator;
      }
      text = text.Remove(text.Length - 1, 1);
      try
      {
        int num3 = int.Parse(m_postfix.SolveInt(m_postfix.Convert(text)), SDBConfiguration.ci);
        sDBOccurence.currentValue[0] = num3;
        sDBOccurence.NA = num3 == int.MinValue;
      }
      catch (Exception)
      {
        sDBOccurence.currentValue[0] = int.MinValue;
        sDBOccurence.NA = true;
      }
    }
  }
}
