/*
 * Supplies NewRequest so each request it creates is a plain model-using request for the given
 * study.
 */
namespace Sytaria.Rescut
{
	public class SDBRescutModelUsingRequests : SDBRescutModelRequests
	{
		public override SDBRescutModelRequest NewRequest(Sytaria.Study.SDBStudy study)
		{
			return new SDBRescutModelUsingRequest(study);
		}
	}
}
