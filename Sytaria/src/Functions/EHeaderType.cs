namespace Sytaria.Functions
{
	/// <summary>
	/// Filtered columns of SDBListViewChooseVariables, by position as in SDBListViewVariableChooser:
	/// the name, then the next column, then (with levels) the one after it.
	/// </summary>
	public enum EHeaderType
	{
		NAME = 1,
		TYPE = 2,
		LEVEL = 3
	}
}
