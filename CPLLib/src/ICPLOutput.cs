/*
 * Defines a text output target that is opened, written, reset and closed.
 */
using System.Collections;

namespace CPLLib
{
	public interface ICPLOutput
	{
		bool Open ();
		void Write (string text);
		void Write (string format, ArrayList text);
		void WriteLine ();
		void Reset ();
		void Close ();
	}
}
