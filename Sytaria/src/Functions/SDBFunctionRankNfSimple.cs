/*
 * Gives the variable a rank value on every run and never leaves it NA: a level-1 variable takes
 * the study's rankNF.
 */
using System;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Functions {
  public class SDBFunctionRankNfSimple : SDBFunctionRankNf {
    #region SDBFunctionRankNfSimple

    public SDBFunctionRankNfSimple(SDBVariable variable, String line) : base(variable, line) {
      m_code = EFunctionCode.SIMPLE;
    }

    #endregion

    #region void _Run

    /// <summary>
    /// Other levels count their own runs; the first run after Reset gives 1, then 2.
    /// </summary>
    protected override void _Run() {
      m_variable.NA = false;
      if (m_variable.level == 1)
        m_variable.currentValue[0] = m_variable.study.rankNF;
      else
        m_variable.currentValue[0] = ++m_count;
    }

    #endregion
  }
}
