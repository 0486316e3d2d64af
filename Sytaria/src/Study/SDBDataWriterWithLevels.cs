using System.Collections.Generic;

namespace Sytaria.Study
{
  /// <summary>
  /// This class builds the input variables tree/list from a study
  /// </summary>
  public class SDBDataWriterWithLevels
  {
    #region Fields

    private SDBStudy m_study;

    #endregion Fileds

    #region Constructor

    /// <summary>
    /// Create an instance of this class
    /// </summary>
    /// <param name="study">the study to use for tree/list building</param>
    public SDBDataWriterWithLevels(SDBStudy study)
    {
      m_study = study;
    }

    #endregion Constructor

    #region Methods

    /// <summary>
    /// Build the input variable tree/list if any
    /// </summary>
    /// <returns>The input variable tree/list if available or an empty one</returns>
    public IList<SDBDataInputStep> BuildInputTree()
    {
      // One step is added for each input variable found, followed by its followers; a level starts
      // with no current step, so followers before any input get a step without an input variable.
      IList<SDBDataInputStep> tree = new List<SDBDataInputStep>();
      // variables are ordered by level, so iterate over level to compute input step
      int levelsCount = m_study.hasLevels ? m_study.levels : 1;
      // Levels are numbered from 1 for isToRun; a study without levels is treated as a single
      // level.
      for(int levelIdx = 0; levelIdx < levelsCount; ++levelIdx)
      {
        SDBDataInputStep levelInputStep = null;
        foreach (SDBVariable variable in m_study.variables)
        {
          if (variable.run != null)
          {
            if (variable.run.isToRun(levelIdx + 1, 0))
            {
              levelInputStep = new SDBDataInputStep(variable);
              tree.Add(levelInputStep);
            }
            if (variable.run.isToRun(levelIdx + 1, 1))
            {
              if (levelInputStep == null)
              {
                levelInputStep = new SDBDataInputStep();
                tree.Add(levelInputStep);
              }
              levelInputStep.AddFollower(variable);
            }
          }
        }
      }
      return tree;
    }

    /// <summary>
    /// Build the input variable tree/list if any
    /// </summary>
    /// <param name="study">the study to search input variables from</param>
    /// <returns>The input variable tree/list if available or an empty one</returns>
    public static IList<SDBDataInputStep> BuildInputTree(SDBStudy study)
    {
      SDBDataWriterWithLevels writer = new SDBDataWriterWithLevels(study);
      return writer.BuildInputTree();
    }

    #endregion Methods
  }
}
