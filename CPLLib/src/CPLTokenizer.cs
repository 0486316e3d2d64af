/*
 * Splits the characters of a CPLStreamReader into CPLToken objects. Next skips separators,
 * recording them in Escaped, then chooses by the first character among punctuation, quoted
 * strings, comments, numbers, words and operators. NextOp reads only operators and is called by
 * the parser between operands. Tokens given to PushBack sit on a stack and come out of Next before
 * any more input is read, while NextOp turns a non-operator token from that stack back into
 * characters. Each reading method pushes back the first character it does not use, so the stream
 * stays just past the token.
 */
using System;
using System.Collections;

namespace CPLLib
{
	/// <summary>
	/// Summary description for CPLTokenizer.
	/// </summary>
	public class CPLTokenizer
	{
		private CPLStreamReader m_stream;
		/// <summary>
		/// Characters skipped between tokens; each one skipped is appended to m_escaped.
		/// </summary>
		private string m_separators = " \t\r\n";
		private Stack m_stack = new Stack();
		/// <summary>
		/// Separators skipped before the last token read from the stream. Cleared at the start of
		/// each such read, but left unchanged when Next returns a stacked token.
		/// </summary>
		private string m_escaped = "";
		public string Escaped
		{
			get
			{
				return m_escaped;
			}
		}
		public int Line
		{
			get
			{
				return m_stream.Line;
			}
		}
		public int Column
		{
			get
			{
				return m_stream.Column;
			}
		}
		public int Position
		{
			get
			{
				return m_stream.Position;
			}
		}

		public CPLTokenizer(CPLStreamReader stream)
		{
			m_stream = stream;
		}
		public bool IsTokenChar(char c)
		{
			if((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') ||
				c == '_' || char.IsDigit(c))
				return true;
			return false;
		}
		/// <summary>
		/// c is the first character, already read. The first non-word character is pushed back,
		/// including the 0 that marks end of stream, so the next Read sees it again.
		/// </summary>
		public string ReadString(char c)
		{
			string str = c.ToString();
			while((c = m_stream.Read()) != ((char)0) && IsTokenChar(c))
				str += c.ToString();
			m_stream.PushBack(c);
			return str;
		}
		/// <summary>
		/// Reads up to the closing quote, which is consumed but not returned; the opening quote has
		/// already been read. A backslash escapes the next character and is itself dropped, so
		/// backslash-quote gives a quote and two backslashes give one. A backslash before a line
		/// break drops the break, and for \r\n both characters are dropped. Without a closing
		/// quote, the text up to end of stream is returned.
		/// </summary>
		public string ReadQuotedString(char c)
		{
			string str = "";
			bool escapeNext = false;
			while((c = m_stream.Read()) != ((char)0))
			{
				switch(c)
				{
					case'\\':
						if(escapeNext)
						{
							str += c.ToString();
							escapeNext = false;
						}
						else
							escapeNext = true;
						break;
					case'\r':
						if(escapeNext)
							if(m_stream.Peek() != '\n')
								escapeNext = false;
							else escapeNext = true;
						else
							str += c.ToString();
						break;
					case'\n':
						if(!escapeNext)str += c.ToString();
						escapeNext = false;
						break;
					case'"':
						if(escapeNext)
						{
							str += c.ToString();
							escapeNext = false;	
						}
						else
							return str;
						break;
					default:
						str += c.ToString();
						escapeNext = false;
						break;
				}
			}
			return str;
		}
		/// <summary>
		/// Reads digits, then optionally a dot and more digits. "12" gives SIMPLECONSTANT, while
		/// "12.5" and "12." give QUANTITYCONSTANT. c may be '-' passed in from Next, so "-3" stays
		/// one token.
		/// </summary>
		public string ReadNumber(char c, out ECPLTokenType type)
		{
			string str = c.ToString();
			while((c = m_stream.Read()) != (char)0 && char.IsDigit(c))
				str += c.ToString();
			if(c == '.')
			{
				type = ECPLTokenType.QUANTITYCONSTANT;
				str += c.ToString();
				while((c = m_stream.Read()) != (char)0 && char.IsDigit(c))
					str += c.ToString();
			}
			else 
				type = ECPLTokenType.SIMPLECONSTANT;
			m_stream.PushBack(c);
			return str;
		}
		/// <summary>
		/// A word that CPLOperators.IsOperator accepts becomes an OPERATOR token; any other word,
		/// identifiers included, becomes a KEYWORD token.
		/// </summary>
		public CPLToken ReadKeywordOrOperator(char c)
		{
			string str = c.ToString();
			while((c = m_stream.Read()) != (char)0 && IsTokenChar(c))
				str += c.ToString();
			m_stream.PushBack(c);
			//operator
			if(CPLOperators.IsOperator(str))
				return new CPLToken(ECPLTokenType.OPERATOR, str);
			//keyword			
			return new CPLToken(ECPLTokenType.KEYWORD, str);
		}


		private bool isDigit(char c)
		{
			return (c >= '0' && c <= '9');
		}

		/// <summary>
		/// Read an operator
		/// </summary>
		/// <param name="c"></param>
		/// <returns></returns>
		public CPLToken ReadOperator(char c)
		{
			// Longest match: peeks one more character and consumes it only when it extends the
			// operator, so '<' followed by '>' gives "<>". Only "**=" needs a second peek.
			switch(c)
			{
				case'=':
					c = m_stream.Peek();
					if(c == '=')
					{
						m_stream.Consume();
						return new CPLToken(ECPLTokenType.OPERATOR, "==");
					}
					return new CPLToken(ECPLTokenType.OPERATOR, "=");
				case'>':
					c = m_stream.Peek();
					if(c == '=')
					{
						m_stream.Consume();
						return new CPLToken(ECPLTokenType.OPERATOR, ">=");
					}
					return new CPLToken(ECPLTokenType.OPERATOR, ">");
				case'<':
					c = m_stream.Peek();
					if(c == '=')
					{
						m_stream.Consume();
						return new CPLToken(ECPLTokenType.OPERATOR, "<=");
					}
					else if(c == '>')
					{
						m_stream.Consume();
						return new CPLToken(ECPLTokenType.OPERATOR, "<>");
					}
					return new CPLToken(ECPLTokenType.OPERATOR, "<");
				case'+':
					c = m_stream.Peek();
					if(c == '+')
					{
						m_stream.Consume();
						return new CPLToken(ECPLTokenType.OPERATOR, "++");
					}
					else if(c == '=')
					{
						m_stream.Consume();
						return new CPLToken(ECPLTokenType.OPERATOR, "+=");
					}
					return new CPLToken(ECPLTokenType.OPERATOR, "+");
				case'-':
					c = m_stream.Peek();
					if(c == '-')
					{
						m_stream.Consume();
						return new CPLToken(ECPLTokenType.OPERATOR, "--");
					}
					else if(c == '=')
					{
						m_stream.Consume();
						return new CPLToken(ECPLTokenType.OPERATOR, "-=");
					}
					return new CPLToken(ECPLTokenType.OPERATOR, "-");
				//it may be a comment
				case'/':
					c = m_stream.Peek();
					// A comment start is not an operator: '/' is pushed back and null returned, so
					// the next call to Next reads the comment.
					if(c == '*' || c == '/')
					{
						m_stream.PushBack('/');
						return null;
					}
					else if(c == '=')
					{
						m_stream.Consume();
						return new CPLToken(ECPLTokenType.OPERATOR, "/=");
					}
					return new CPLToken(ECPLTokenType.OPERATOR, "/");
				case'%':
					c = m_stream.Peek();
					if(c == '=')
					{
						m_stream.Consume();
						return new CPLToken(ECPLTokenType.OPERATOR, "%=");
					}
					return new CPLToken(ECPLTokenType.OPERATOR, "%");
				case'*':
					c = m_stream.Peek();
					if(c == '*')
					{
						//"**="
						m_stream.Consume();
						c = m_stream.Peek();
						if(c == '=')
						{
							m_stream.Consume();
							return new CPLToken(ECPLTokenType.OPERATOR, "**=");
						}
						return new CPLToken(ECPLTokenType.OPERATOR, "**");
					}
					else if(c == '=')
					{
						m_stream.Consume();
						return new CPLToken(ECPLTokenType.OPERATOR, "*=");
					}
					return new CPLToken(ECPLTokenType.OPERATOR, "*");
				case'&':
					c = m_stream.Peek();
					if(c == '=')
					{
						m_stream.Consume();
						return new CPLToken(ECPLTokenType.OPERATOR, "&=");
					}
					return new CPLToken(ECPLTokenType.OPERATOR, "&");
				case'~':
					c = m_stream.Peek();
					if(c == '=')
					{
						m_stream.Consume();
						return new CPLToken(ECPLTokenType.OPERATOR, "~=");
					}
					return new CPLToken(ECPLTokenType.OPERATOR, "~");
				case'^':
					c = m_stream.Peek();
					if(c == '=')
					{
						m_stream.Consume();
						return new CPLToken(ECPLTokenType.OPERATOR, "^=");
					}
					return new CPLToken(ECPLTokenType.OPERATOR, "^");
				case'|':
					c = m_stream.Peek();
					if(c == '=')
					{
						m_stream.Consume();
						return new CPLToken(ECPLTokenType.OPERATOR, "|=");
					}
					return new CPLToken(ECPLTokenType.OPERATOR, "|");
				case'!':
					return new CPLToken(ECPLTokenType.OPERATOR, c.ToString());
				default:
					// Any other character is pushed back and null returned, which ends the
					// operator loop in CPLValueExpression.Parse.
					m_stream.PushBack(c);
					return null;
			}
		}


		/// <summary>
		/// Read a token
		/// </summary>
		/// <param name="c"></param>
		/// <returns></returns>
		public CPLToken ReadToken(char c)
		{
			// '@' may start a word even though IsTokenChar rejects it, so it can only appear
			// first.
			if(IsTokenChar(c) || c == '@')
				return ReadKeywordOrOperator(c);
			return ReadOperator(c);
		}

		
		/// <summary>
		/// The returned text starts with "//" and runs to the end of the line; the newline is
		/// pushed back, not included.
		/// </summary>
		public string SkipInLineComment()
		{
			string str = "//";
			char c;
			while((c = m_stream.Read()) != (char)0 && c != '\n')
				str += c.ToString();
			m_stream.PushBack(c);
			return str;			
		}

		public string SkipComment()
		{
			char c;
			string str = "/*";
			bool escapeNext = false;
			while((c = m_stream.Read()) != (char)0)
			{
				if(c == '*')
				{
					if(!escapeNext)//not escaped
						if(m_stream.Peek() == '/')
						{
							m_stream.Consume();//drop the '/'
							str += "*/";
							break;
						}
					str += c.ToString();
					escapeNext = false;
				}
				else if(c == '\\')
				{
					if(escapeNext)
					{
						str += c.ToString();
						escapeNext = false;
					}
					else
						escapeNext = true;
				}
				else
				{
					str += c.ToString();
					escapeNext = false;
				}
			}
			return str;
		}

		public bool IsKeyword(string key)
		{
			return CPLKeywords.IsKeyword(key);
		}
		/// <summary>
		/// A stacked operator token is returned as is. Any other stacked token has its text put
		/// back into the stream and re-read here, so a stacked word gives null unless it begins
		/// with an operator character.
		/// </summary>
		public CPLToken NextOp()
		{
			//if the stack is not empty	
			if(m_stack.Count > 0)
			{
				CPLToken token = (CPLToken)m_stack.Pop();
				if(token.type != ECPLTokenType.OPERATOR)
					m_stream.PushBack(token);
				else
					return token;
			}
			m_escaped = "";
			//ignore separators, preserving the current escaped string
			char c;
			while((c = m_stream.Read()) != ((char)0) && m_separators.IndexOf(c) != -1)
				m_escaped += c.ToString();//ignore separators and cache them in the escaped string
			//try to parse a token
			return ReadOperator(c);
		}
		public CPLToken Next()
		{
			//if the stack is not empty 
			if(m_stack.Count > 0)
			{
				return (CPLToken)m_stack.Pop();
			}
			m_escaped = "";
			//ignore separators, preserving the current escaped string
			char c;
			while((c = m_stream.Read()) != ((char)0) && m_separators.IndexOf(c) != -1)
				m_escaped += c.ToString();//ignore separators and cache them in the escaped string
			switch(c)
			{
				//end of stream
				case((char)0):
					return null;
				//elements
				case(','):
					// A comma is typed SEMI and a semicolon COMMA. CPLValueExpression and
					// CPLVariableDeclarator continue their lists on SEMI, so commas separate list
					// items.
					return new CPLToken(ECPLTokenType.SEMI, ",");
				case(';'):
					return new CPLToken(ECPLTokenType.COMMA, ";");
				case('{'):
					return new CPLToken(ECPLTokenType.LBLOCK, "{");
				case('}'):
					return new CPLToken(ECPLTokenType.RBLOCK, "}");
				case('('):
					return new CPLToken(ECPLTokenType.LPAREN, "(");
				case(')'):
					return new CPLToken(ECPLTokenType.RPAREN, ")");
				case('['):
					return new CPLToken(ECPLTokenType.LSB, "[");
				case(']'):
					return new CPLToken(ECPLTokenType.RSB, "]");
				case('"'):
					return new CPLToken(ECPLTokenType.STRINGCONSTANT, ReadQuotedString(c));
				case '/':
					char t = m_stream.Peek();
					// Both comment forms come back as INLINECOMMENT tokens holding their full
					// text, delimiters included.
					if(t == '*')
					{
						m_stream.Consume();
						return new CPLToken(ECPLTokenType.INLINECOMMENT, SkipComment());
					}
					else if(t == '/')
					{
						m_stream.Consume();
						return new CPLToken(ECPLTokenType.INLINECOMMENT, SkipInLineComment());
					}
					return ReadToken(c);
				// '-' followed by a digit starts a negative number here. NextOp reads '-' through
				// ReadOperator instead, so in a-1 the '-' read after the atom a is an operator.
				default:
					//save the sign, if any
					if(isDigit(c) || (c == '-' && isDigit(m_stream.Peek())))
					{
						//number
						ECPLTokenType type;
						string tstr = ReadNumber(c, out type);
						return new CPLToken(type, tstr);
					}
					return ReadToken(c);
			}
		}
		/// <summary>
		/// Push a token in the stack
		/// </summary>
		/// <param name="token"></param>
		public void PushBack(CPLToken token)
		{
			// Null tokens are ignored, so callers can push back whatever Next returned, even at
			// end of stream.
			if(token != null)
				m_stack.Push(token);
		}
	}
}
