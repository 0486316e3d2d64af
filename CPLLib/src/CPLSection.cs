namespace CPLLib
{
	/// <summary>
	/// Summary description for CPLSection.
	/// </summary>
	public class CPLSection:CPLBlock
	{
		public CPLSection(CPLScript script):base(script)
		{}

		/// <summary>
		/// An exit-section exception thrown anywhere inside the block ends only this section and
		/// yields a null result instead of propagating.
		/// </summary>
		public override CPLValue Execute()
		{
			CPLValue returnValue = null;
			try
			{
				returnValue = base.Execute();
			}
			catch(CPLExitSectionException)
			{
				//just exit and return an emtpy value
			}
			return returnValue;
		}
	}
}
