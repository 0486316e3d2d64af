using System.Collections.Generic;

namespace Sytaria.Study
{
  /// <summary>
  /// One input variable together with the variables computed after it at the same level;
  /// InputVariable is null when computed variables come before any input.
  /// </summary>
  public class SDBDataInputStep
  {
    #region Fields

    private SDBVariable m_inputTarget;
    private IList<SDBVariable> m_followers = new List<SDBVariable>();

    #endregion Fields

    #region Properties

    public SDBVariable InputVariable { get { return m_inputTarget; } }
    public IList<SDBVariable> Followers { get { return m_followers; } }
    #endregion Properties

    #region Constructor(s)

    /// <summary>
    /// Create an instance of this class
    /// </summary>
    /// <param name="variable">the variable reading input with it its associated 
    /// function and the level it is defined at</param>
    public SDBDataInputStep(SDBVariable variable = null)
    {
      m_inputTarget = variable;
    }

    #endregion Constructor(s)

    #region Public methods

    /// <summary>
    /// Add a variable dependent of the current input variable
    /// </summary>
    /// <param name="follower">the variable to add</param>
    public void AddFollower(SDBVariable follower)
    {
      Followers.Add(follower);
    }

    /// <summary>
    /// Computes followers if any available
    /// </summary>
    public void ProcessFollowers()
    {
      foreach (SDBVariable follower in Followers)
      {
        if (follower.run != null)
        {
          follower.run.Run();
        }
      }
    }

    #endregion Public methods
  }
}
