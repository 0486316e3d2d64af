/*
 * Supplies NewRequest so each request it creates is a simulation request for the given study.
 */
namespace Sytaria.Rescut
{
	public class SDBRescutModelSimulationRequests : SDBRescutModelRequests
	{
		public override SDBRescutModelRequest NewRequest(Sytaria.Study.SDBStudy study)
		{
			return new SDBRescutModelSimulationRequest(study);
		}

	}
}
