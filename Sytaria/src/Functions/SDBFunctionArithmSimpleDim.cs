/*
 * Integer version of the per-occurrence evaluation. For the target occurrence at index, each
 * operand is either one shared value (one-dimensional, or its text contains "<") or the operand's
 * occurrence at the same index. Every value is truncated to int before it is added to the
 * expression, and the string is solved with Postfix.SolveInt. int.MinValue stored with NA marks an
 * occurrence with no result.
 */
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
    protected override void _Run(int index)
    {
      string text = "";
      SDBOccurence occurence = (SDBOccurence)m_variable.occurences[index];
      foreach (SDBArithmLine e in ArithmLines)
      {
        if (!IsNumber(e.VarOrConst[0]))
        {
          string varName = SDBFunction.VarNameWithoutTitle(e.VarOrConst);
          SDBVariable variable = m_variable.study.GetVariable(varName);
          // In this branch NA is detected only through an empty list or a value equal to
          // int.MinValue; the variable's NA flag is not checked.
          if (variable.dimension == 1 || SDBFunction.VarNameWithoutTitleOccurOK(e.VarOrConst).IndexOf("<") > -1)
          {
            object value = OccOrVar(e.VarOrConst, variable);
            if (value.GetType().Name.Equals("ArrayList") && ((ArrayList)value).Count == 0)
            {
              occurence.currentValue[0] = int.MinValue;
              occurence.NA = true;
              return;
            }
            int operand = (int)double.Parse(value.ToString().Replace(",", "."), SDBConfiguration.ci);
            if (operand == int.MinValue)
            {
              occurence.currentValue[0] = int.MinValue;
              occurence.NA = true;
              return;
            }
            text += operand;
          }
          else
          {
            // An NA occurrence at the same index makes the target occurrence NA without checking
            // the other terms.
            SDBOccurence operandOccurence = (SDBOccurence)variable.occurences[index];
            if (operandOccurence.NA)
            {
              occurence.currentValue[0] = int.MinValue;
              occurence.NA = true;
              return;
            }
            // The occurrence value is truncated like the other operands before being appended.
            int occNum = (int)double.Parse(operandOccurence.currentValue[0].ToString().Replace(",", "."), SDBConfiguration.ci);
            text += occNum;
          }
        }
        else
        {
          int constant = (int)double.Parse(e.VarOrConst.Replace(",", "."), SDBConfiguration.ci);
          text += constant;
        }
        text += e.Operator;
      }
      // Drops the trailing operator of the last term, so "4-1*" becomes "4-1".
      text = text.Remove(text.Length - 1, 1);
      try
      {
        // Only solving is inside the try; errors in the loop above go to the caller.
        int result = int.Parse(m_postfix.SolveInt(m_postfix.Convert(text)), SDBConfiguration.ci);
        occurence.currentValue[0] = result;
        occurence.NA = result == int.MinValue;
      }
      catch (Exception)
      {
        occurence.currentValue[0] = int.MinValue;
        occurence.NA = true;
      }
    }
  }
}
