using System;
using System.Collections;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
  public class SDBFunctionArithmSimple : SDBFunctionArithm
  {
    public SDBFunctionArithmSimple(SDBVariable variable, string line)
      : base(variable, line)
    {
      m_code = EFunctionCode.SIMPLE;
      m_postfix = new Postfix();
    }
    /// <summary>
    /// Whole-number version: every operand, constants included, is truncated toward zero before
    /// solving. For example 7.9 becomes 7, so "7.9/2" is solved as "7/2". int.MinValue marks NA.
    /// </summary>
    protected override void _Run()
    {
      string text = "";
      foreach (SDBArithmLine e in ArithmLines)
      {
        if (!IsNumber(e.VarOrConst[0]))
        {
          SDBFunction.VarNameWithoutTitle(e.VarOrConst);
          // The result of the call above is discarded, so the lookup uses the raw term text.
          SDBVariable variable = m_variable.study.GetVariable(e.VarOrConst);

          object obj = OccOrVar(e.VarOrConst, variable);
          if (obj.GetType().Name.Equals("ArrayList") && ((ArrayList)obj).Count == 0)
          {
            m_variable.currentValue[0] = int.MinValue;
            m_variable.NA = true;
            return;
          }
          int num = (int)double.Parse(obj.ToString().Replace(",", "."), SDBConfiguration.ci);
          if (num == int.MinValue)
          {
            m_variable.currentValue[0] = int.MinValue;
            m_variable.NA = true;
            return;
          }
          text += num;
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
        m_variable.currentValue[0] = num3;
        m_variable.NA = num3 == int.MinValue;
      }
      catch (Exception)
      {
        m_variable.currentValue[0] = int.MinValue;
        m_variable.NA = true;
      }
    }
  }
}
