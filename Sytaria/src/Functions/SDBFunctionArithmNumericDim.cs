/*
 * Evaluates the floating-point expression once for each occurrence of a multi-dimensional
 * variable, writing the result into the occurrence at the given index. An operand that is
 * one-dimensional, or whose text with its occurrence part contains "<", supplies a single value
 * through OccOrVar. Any other variable operand supplies its own occurrence at the same index, so
 * the terms are combined element by element. An NA or empty operand makes the occurrence NaN and
 * NA.
 */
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
    protected override void _Run(int index)
    {
      string text = "";
      // index must be valid for this variable's occurrences and for those of every element-wise
      // operand.
      SDBOccurence occurence = (SDBOccurence)m_variable.occurences[index];
      foreach (SDBArithmLine e in ArithmLines)
      {
        if (!IsNumber(e.VarOrConst[0]))
        {
          string varName = SDBFunction.VarNameWithoutTitle(e.VarOrConst);
          SDBVariable variable = m_variable.study.GetVariable(varName);
          // Picks between one shared value for all occurrences and the operand's value at the same
          // index.
          if (variable.dimension == 1 || SDBFunction.VarNameWithoutTitleOccurOK(e.VarOrConst).IndexOf("<") > -1)
          {
            if (variable.NA)
            {
              occurence.currentValue[0] = double.NaN;
              occurence.NA = true;
              return;
            }

            object value = OccOrVar(e.VarOrConst, variable);
            if (value.GetType().Name.Equals("ArrayList") && ((ArrayList)value).Count == 0)
            {
              occurence.currentValue[0] = double.NaN;
              occurence.NA = true;
              return;
            }
            double operand = double.Parse(value.ToString().Replace(",", "."), SDBConfiguration.ci);
            text += operand;
          }
          else
          {
            // Matches the operand's occurrence to the target one by position.
            SDBOccurence operandOccurence = (SDBOccurence)variable.occurences[index];
            if (operandOccurence.NA)
            {
              occurence.currentValue[0] = double.NaN;
              occurence.NA = true;
              return;
            }
            text += operandOccurence.currentValue[0];
          }
        }
        else
        {
          text += e.VarOrConst;
        }
        text += e.Operator;
      }
      // Only solving is inside the try; a parse or lookup error in the loop above leaves the
      // occurrence unchanged and the exception goes to the caller.
      text = text.Remove(text.Length - 1, 1);
      try
      {
        double result = Convert.ToDouble(m_postfix.Solve(m_postfix.Convert(text)).Replace(",", "."), SDBConfiguration.ci);
        occurence.currentValue[0] = result;
        occurence.NA = double.IsNaN(result) || double.IsNegativeInfinity(result) || double.IsPositiveInfinity(result);
      }
      catch (Exception)
      {
        occurence.currentValue[0] = double.NaN;
        occurence.NA = true;
      }
    }
  }
}
