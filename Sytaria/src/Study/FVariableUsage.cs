using System.Collections;

namespace Sytaria.Study
{
	/// <summary>
	/// Lists the variables whose function uses the given variable, in the same window as
	/// FVariableReferences.
	/// </summary>
	public class FVariableUsage : FVariableReferences
	{
		public FVariableUsage(SDBVariable variable, SDBListViewVariables studyVariables)
			: base(variable, studyVariables)
		{
		}

		protected override ICollection GetNames()
		{
			return m_variable.ReferencedBy().Keys;
		}
	}
}
