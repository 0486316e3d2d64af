/*
 * Reads a text file line by line with a cap on lines returned and a stack of pushed-back lines, so
 * a parser can look ahead and hand back lines it did not consume. The cap comes from
 * Dravara.SDBSytariaLicense.maxLines(); past it, ReadLine and Peek report end of input. The
 * encoding is guessed from the byte order mark unless one is given. A static helper escapes
 * characters Windows forbids in file names.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;

namespace Sytaria.Misc
{
	public class SDBStreamReader:IDisposable
	{
		private StreamReader m_sr;
		private Stack m_stack;
		/// <summary>
		/// Lines handed out minus lines pushed back; compared against m_maxLines.
		/// </summary>
		private int m_line;
		private int m_maxLines;
	    private Encoding m_encoding;

	    public Encoding CurrentEncoding
	    {
	        get
	        {
	            return m_encoding;
	        }
        }


		public SDBStreamReader(string file)
		{
		    m_encoding = GuessFileEncoding(file);
			m_sr=new StreamReader(file, m_encoding);
			m_stack=new Stack();
			m_line=0;
			m_maxLines=Dravara.SDBSytariaLicense.maxLines();
		}
		
		public SDBStreamReader(string file,Encoding encoding)
		{
		    m_encoding = encoding;
			m_sr=new StreamReader(file,encoding);
			m_stack=new Stack();
			m_line=0;
			m_maxLines=Dravara.SDBSytariaLicense.maxLines();
		}

		public string ReadLine()
		{
			if(m_line<m_maxLines)
			{
				m_line++;
				if(m_stack.Count>0)
					return (string)m_stack.Pop();
				return m_sr.ReadLine();
			}
			else
				return null;
		}

		/// <summary>
		/// The last line pushed is read first, so several lines must be pushed in reverse order.
		/// Decrementing the count keeps a re-read line from counting twice.
		/// </summary>
		public void PushBack(string line)
		{
			m_stack.Push(line);
			m_line--;
		}

		public void Close()
		{
			m_sr.Close();
			return;
		}

		public int Peek()
		{
			if(m_line<m_maxLines)
			{
				if(m_stack.Count>0)
					return ((string)m_stack.Peek()).Length>0?((string)m_stack.Peek())[0]:'\n';
				return m_sr.Peek();
			}
			return -1;
		}

		/// <summary>
		/// Position and Seek act on the underlying stream; StreamReader reads ahead into its own
		/// buffer, and Seek leaves the push-back stack and line count as they are.
		/// </summary>
		public long Position()
		{
			return m_sr.BaseStream.Position;
		}

		public void Seek(long position)
		{
			m_sr.BaseStream.Position=position;
		}

		/// <summary>
		/// Replaces each of / \ : * ? " &lt; &gt; | with % and its two-digit hex code and copies
		/// every other character. Example: 'a/b:c' becomes 'a%2Fb%3Ac'.
		/// </summary>
		public static string EncodeToFileName(string name)
		{
			string result="";
			for(int i=0;i<name.Length;i++)
			{
				char c=name[i];
				switch(c)
				{
					case '/':
						result+="%2F";
						break;
					case '\\':
						result+="%5C";
						break;
					case ':':
						result+="%3A";
						break;
					case '*':
						result+="%2A";
						break;
					case '?':
						result+="%3F";
						break;
					case '"':
						result+="%22";
						break;
					case '<':
						result+="%3C";
						break;
					case '>':
						result+="%3E";
						break;
					case '|':
						result+="%7C";
						break;
					default:
						result+=c.ToString();
						break;
				}
			}
			return result;
		}

	    public static Encoding GuessFileEncoding(string file)
	    {
	        try
	        {
                // Encoding.Default is only the fallback: this StreamReader constructor detects a
                // byte order mark, and reading one line makes CurrentEncoding reflect it. A
                // missing or unreadable file yields Encoding.Default.
                using (var sr = new StreamReader(file, Encoding.Default))
                {
                    sr.ReadLine();
                    return sr.CurrentEncoding;
                }
            }
            catch
            {
                return Encoding.Default;
            }
        }

	    #region Dispose...
	    public void Dispose()
	    {
	        Dispose(true);
	        GC.SuppressFinalize(this);
	    }

	    protected virtual void Dispose(bool disposing)
	    {
	        if (disposing)
	        {
	            try
	            {
	                if (m_sr != null)
	                {
	                    m_sr.Dispose();
	                    m_sr = null;
	                }
	            }
	            catch (Exception)
	            {
	            }
	        }
	    }
        #endregion
    }
}
