namespace Sytaria.Functions
{
	/// <summary>
	/// Which study levels a variable chooser offers, relative to the variable being edited
	/// (SDBListViewChooseVariables.Reload). 0, the default, is SAME_OR_SINGLE.
	/// </summary>
	public enum ELevelConstraint
	{
		SAME_OR_SINGLE = 0,
		SAME = 1,
		LOWER = 2,
		ALL = 3
	}
}
