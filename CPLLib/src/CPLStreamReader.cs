using System.Collections;
using System.IO;

namespace CPLLib
{
	/// <summary>
	/// Summary description for CPLStreamReader.
	/// </summary>
	public class CPLStreamReader
	{
		private int				m_column;
		/// <summary>
		/// Characters that were pushed back; they are read again before the underlying reader.
		/// </summary>
		private Stack			m_stack = new Stack();
		/// <summary>
		/// Holds the column length of each line consumed. The count is the line number, and a
		/// pushed-back newline restores the previous column.
		/// </summary>
		private Stack			m_lines = new Stack();
		CPLTextReader			m_reader;

		/// <summary>
		/// The position in the text already consumed
		/// </summary>
		public int Position
		{
			get
			{
				// Pushed-back characters count as not yet consumed.
				return m_reader.Position - m_stack.Count;
			}
		}

		/// <summary>
		/// Current line
		/// </summary>
		public int Line
		{
			get
			{
				return m_lines.Count;
			}
		}

		/// <summary>
		/// Current column
		/// </summary>
		public int Column
		{
			get
			{
				return m_column;
			}
		}

		/// <summary>
		/// The constructor reads from an input stream
		/// </summary>
		/// <param name="reader"></param>
		public CPLStreamReader(TextReader reader)
		{
			m_reader = new CPLTextReader(reader);
			m_column = 0;
		}

		/// <summary>
		/// Read a character from the input, returns 0 at the end of the stream
		/// </summary>
		/// <returns></returns>
		public char Read()
		{
			char c;
			if(m_stack.Count > 0)				
			{
				// Characters pushed back take priority over new input.
				c = (char)m_stack.Pop();
			}
			else
			{
				int c1 = m_reader.Read();
				if(c1 != -1)
				{
					c = (char)c1;
				}
				else
				{
					// End of stream is reported as the character zero, so callers stop on zero. A
					// real zero character in the text would also end reading.
					c = (char)0;
				}
			}
			if(c == '\n')
			{
				m_lines.Push(m_column);
				m_column = 0;
			}
			else
				m_column++;
			return c;
		}

		/// <summary>
		/// Peek a character without removing it from the source stream.
		/// </summary>
		/// <returns></returns>
		public char Peek()
		{
			if(m_stack.Count > 0)
				return (char)m_stack.Peek();
			else
			{
				int c = m_reader.Peek();
				if(c != -1)
					return (char)c;
				return (char)0;
			}
		}

		/// <summary>
		/// Consume a character
		/// </summary>
		public void Consume()
		{
			char c;
			if (m_stack.Count > 0)
			{ 
				c = (char)m_stack.Pop();
			}
			else
				c = (char)m_reader.Read();
			if (c == '\n')
			{
				m_lines.Push(m_column);
				m_column = 0;
			}
			else
				m_column++;
		}
		/// <summary>
		/// Push a character back
		/// </summary>
		/// <param name="c"></param>
		public void PushBack(char c)
		{
			if(c == '\n')
			{
				if(m_lines.Count > 0)
					m_column = (int)m_lines.Pop();
				else
					m_column = 0;
			}
			else
				m_column--;
			// Last in, first out: multi-character pushbacks must be pushed in reverse, as the
			// token overload does.
			m_stack.Push(c);
		}
		/// <summary>
		/// Push a token back
		/// </summary>
		/// <param name="token"></param>
		public void PushBack(CPLToken token)
		{
			if (token != null)
			{
				string value = token.value;

				if (value != null)
				{
					// Pushed back from the last character, so the first character is read first.
					for (int i = value.Length - 1; i >= 0; i--)
					{
						PushBack(value[i]);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Summary description for CPLTextReader.
	/// </summary>
	public class CPLTextReader 
	{
		private int		m_position;
		private TextReader	m_reader;
	
		
		/// <summary>
		/// The position already read
		/// </summary>
		public int Position
		{
			get
			{
				return m_position;
			}
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="reader"></param>
		public CPLTextReader(TextReader reader)
		{
			m_position = 0;
			m_reader = reader;	
		}
		/// <summary>
		/// Read and increment the position
		/// </summary>
		/// <returns></returns>
		public int Read()
		{
			int c = m_reader.Read();
			// End of stream (-1) also advances the position.
			if(c != 0)
				m_position++;
			return c;
		}
		/// <summary>
		/// Return the next character in the stream
		/// </summary>
		/// <returns></returns>
		public int Peek()
		{
			return m_reader.Peek();
		}
	}
}
