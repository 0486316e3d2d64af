/*
 * Counts the items in the collection that OccOrVar returns for the referenced variable. It stores
 * that count as the owning variable's first current value and clears its NA flag.
 */
using Sytaria.Functions;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
  public class SDBFunctionNbRespSimple : SDBFunctionNbResp
  {
    public SDBFunctionNbRespSimple(SDBVariable variable, string line) : base(variable, line)
    {
        m_code = EFunctionCode.SIMPLE;
    }

    protected override void _Run()
    {
        string varName = SDBFunction.VarNameWithoutTitle(this.Var);

        SDBVariable v = m_variable.study.GetVariable(varName);
        int result = ((System.Collections.ArrayList)OccOrVar(Var, v)).Count;
        this.m_variable.currentValue[0] = result;
        this.m_variable.NA = false;
    }

  }
}
