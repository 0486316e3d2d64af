/*
 * Integer version of the single-valued evaluation. Every operand and constant is truncated to int,
 * the string is solved with Postfix.SolveInt, and int.MinValue is used as the NA value. An empty
 * list operand or an operand equal to int.MinValue stops the run with NA. Errors while building
 * the string are not caught here; only errors from solving set NA.
 */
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
    protected override void _Run()
    {
      string text = "";
      foreach (SDBArithmLine e in ArithmLines)
      {
        if (!IsNumber(e.VarOrConst[0]))
        {
          SDBFunction.VarNameWithoutTitle(e.VarOrConst);
          SDBVariable variable = m_variable.study.GetVariable(e.VarOrConst);

          object value = OccOrVar(e.VarOrConst, variable);
          if (value.GetType().Name.Equals("ArrayList") && ((ArrayList)value).Count == 0)
          {
            m_variable.currentValue[0] = int.MinValue;
            m_variable.NA = true;
            return;
          }
          // The operand is parsed as a double and then truncated toward zero, so "2,7" becomes 2.7
          // and then 2.
          int operand = (int)double.Parse(value.ToString().Replace(",", "."), SDBConfiguration.ci);
          if (operand == int.MinValue)
          {
            m_variable.currentValue[0] = int.MinValue;
            m_variable.NA = true;
            return;
          }
          text += operand;
        }
        else
        {
          // Constants are truncated too: "3.9" is appended as 3.
          int constant = (int)double.Parse(e.VarOrConst.Replace(",", "."), SDBConfiguration.ci);
          text += constant;
        }
        text += e.Operator;
      }
      text = text.Remove(text.Length - 1, 1);
      try
      {
        int result = int.Parse(m_postfix.SolveInt(m_postfix.Convert(text)), SDBConfiguration.ci);
        m_variable.currentValue[0] = result;
        // A solved result equal to int.MinValue is read as NA.
        m_variable.NA = result == int.MinValue;
      }
      catch (Exception)
      {
        m_variable.currentValue[0] = int.MinValue;
        m_variable.NA = true;
      }
    }
  }
}
