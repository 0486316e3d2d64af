/*
 * Factory collection whose NewRequest creates a model-building request bound to the given study.
 */
using Sytaria.Study;

namespace Sytaria.Rescut
	{
	public class SDBRescutModelBuildingRequests : SDBRescutModelRequests
		{

		#region Clonage

		public override SDBRescutModelRequest NewRequest (SDBStudy study) {
			return (new SDBRescutModelBuildingRequest (study));
			}

		#endregion
		}
	}
