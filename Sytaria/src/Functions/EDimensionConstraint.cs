namespace Sytaria.Functions
{
	/// <summary>
	/// Which dimensions a variable chooser offers (SDBListViewChooseVariables.Reload). The values
	/// are bits: a sum of them, e.g. 4+2, matches no single rule and so offers every dimension.
	/// </summary>
	public enum EDimensionConstraint
	{
		SINGLE = 1,
		MULTIPLE = 2,
		COMPATIBLE = 4,
		ALL = SINGLE | MULTIPLE | COMPATIBLE
	}
}
