/*
 * Creates output writers, either from an argument list or by file name.
 */
using System.Collections;

namespace CPLLib
{
	public interface ICPLFileWriterFactory
	{
		ICPLOutput NewFileWriter (ArrayList args);
		CPLFileWriter FileWriter (string file);
	}
}
