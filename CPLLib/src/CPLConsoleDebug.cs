using System;
using System.Collections;
using System.IO;

namespace CPLLib
{
	/// <summary>
	/// A TextBoxDebug
	/// </summary>
	public class CPLConsoleDebug: ICPLOutput
	{
		/// <summary>
		/// Writer supplied by the caller; this class never opens it and closes it on both Close and
		/// Reset.
		/// </summary>
		private TextWriter m_textBox;
	    /// <summary>
	    /// Output that writes to a text writer
	    /// </summary>
	    /// <param name="textBox"></param>
		public CPLConsoleDebug(TextWriter textBox)
		{
			m_textBox = textBox;
		}
		/// <summary>
		/// Does nothing
		/// </summary>
		/// <returns></returns>
		public bool Open()
		{
			return true;
		}
		/// <summary>
		/// Write text to the output
		/// </summary>
		/// <param name="text"></param>
		public void Write(String text)
		{
			m_textBox.Write(text);
		}
		/// <summary>
		/// Write a formatted text to the output
		/// </summary>
		/// <param name="format"></param>
		/// <param name="text"></param>
		public void Write(String format, ArrayList text)
		{
			// The list is expanded into format arguments, so placeholders such as {0} and {1}
			// refer to its items in order.
			m_textBox.Write(format, text.ToArray());
		}
		/// <summary>
		/// Write a default line break characters
		/// </summary>
		public void WriteLine()
		{
			m_textBox.WriteLine();
		}
		/// <summary>
		/// Closes the underlying writer
		/// </summary>
		public void Close()
		{
			m_textBox.Close();
		}

		/// <summary>
		/// Closes the underlying writer
		/// </summary>
		public void Reset()
		{
			m_textBox.Close();
		}
	}
}
