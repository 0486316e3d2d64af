using System.Collections;
using System.IO;
using System.Text;
namespace CPLLib
{
	/// <summary>
	/// A CPL File writer class
	/// </summary>
	public class CPLFileWriter: ICPLOutput
	{
		StreamWriter m_writer;
		string m_fileName;

		/// <summary>
		/// Constructor, fileName specifies where the writter will write into
		/// </summary>
		/// <param name="fileName">The file path</param>
		public CPLFileWriter(string fileName)
		{
			m_fileName = fileName;
		}

		/// <summary>
		/// Opens a stream to the specified file in append mode, returns false if it cannot be opened
		/// </summary>
		/// <returns></returns>
		public bool Open()
		{
			// Appends using the system default encoding. Any exception, such as an invalid path or
			// missing access, is reported as false.
			try
			{
				m_writer = new StreamWriter(m_fileName, true, Encoding.Default);
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Write into file
		/// </summary>
		/// <param name="text">The string to be written</param>
		public void Write(string text)
		{
			// Writes before a successful Open are silently dropped.
			if(m_writer != null)
				m_writer.Write(text);
		}

		/// <summary>
		/// Write formatted text into file
		/// </summary>
		/// <param name="format"></param>
		/// <param name="text"></param>
		public void Write(string format, ArrayList text)
		{
			if (m_writer != null)
				m_writer.Write(format, text.ToArray());
		}

		/// <summary>
		/// Write a line
		/// </summary>
		public void WriteLine()
		{
			if (m_writer != null)
				m_writer.WriteLine();
		}

		/// <summary>
		/// Close the file stream
		/// </summary>
		public void Close()
		{
			if (m_writer != null)
				 m_writer.Close();
		}

		/// <summary>
		/// Reset files.
		/// </summary>
		public void Reset()
		{
			// Truncates the file to empty. The writer is left open or closed as it was before.
			if (m_writer != null)
			{
				bool isOpen = m_writer.BaseStream != null;
				m_writer.Close();
				m_writer = new StreamWriter(m_fileName, false, Encoding.Default);
				if (!isOpen)
					m_writer.Close();
			}
		}
	}
}
