/*
 * Evaluates the terms as a floating-point expression for a single-valued variable. Each term adds
 * either its constant text or the referenced variable's value, then its operator. The built string
 * goes through Postfix Convert and Solve, and the result is stored in currentValue[0]. An NA
 * operand, an empty list value, or any exception sets the value to NaN and marks the variable NA.
 */
using System;
using System.Collections;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
  public class SDBFunctionArithmNumeric : SDBFunctionArithm
  {
    public SDBFunctionArithmNumeric(SDBVariable variable, string line)
      : base(variable, line)
    {
      m_code = EFunctionCode.NUMERIC;
      m_postfix = new Postfix();
    }
    protected override void _Run()
    {
      string text = "";
      try
      {
        foreach (SDBArithmLine e in ArithmLines)
        {
          if (!IsNumber(e.VarOrConst[0]))
          {
            SDBFunction.VarNameWithoutTitle(e.VarOrConst);
            SDBVariable variable = m_variable.study.GetVariable(e.VarOrConst);
            if (variable.NA)
            {
              m_variable.currentValue[0] = double.NaN;
              m_variable.NA = true;
              return;
            }

            object value = OccOrVar(e.VarOrConst, variable);
            if (value.GetType().Name.Equals("ArrayList") && ((ArrayList)value).Count == 0)
            {
              m_variable.currentValue[0] = double.NaN;
              m_variable.NA = true;
              return;
            }
            // A comma is turned into a point before parsing with SDBConfiguration.ci, so "2,5"
            // reads as 2.5.
            double operand = double.Parse(value.ToString().Replace(",", "."), SDBConfiguration.ci);
            text += operand;
          }
          else
          {
            text += e.VarOrConst;
          }
          text += e.Operator;
        }
        // Drops the last character, which is the final term's operator. For example, terms
        // ("a","+") and ("2","*") with a = 3 build "3+2*", which becomes "3+2".
        text = text.Remove(text.Length - 1, 1);
        double result = Convert.ToDouble(m_postfix.Solve(m_postfix.Convert(text)).Replace(",", "."), SDBConfiguration.ci);
        m_variable.currentValue[0] = result;
        // Infinite results, such as from dividing by zero, are treated as NA as well as NaN.
        m_variable.NA = double.IsNaN(result) || double.IsNegativeInfinity(result) || double.IsPositiveInfinity(result);
      }
      catch (Exception)
      {
        m_variable.currentValue[0] = double.NaN;
        m_variable.NA = true;
      }
    }
  }
}
