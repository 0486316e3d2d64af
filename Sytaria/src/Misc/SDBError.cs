/*
 * Holds one diagnostic: a numeric index, a message resource key with optional format values, an
 * optional line and column, and an optional object the error concerns, tagged with an EErrorType.
 * The constructor chosen sets the type: NONE without an object, VARIABLE, MODELITEM or REQUESTITEM
 * from the object's class, FORMAT for the titled overload, and the caller's value for the
 * SDBRequest overloads. ToString renders the text through SDBMessages and prefixes it with the
 * concerned object's name. As an SDBCollection the error exposes two values, its index and that
 * text.
 */
using System;
using Sytaria.Study;
using Sytaria.Models;
using Sytaria.Requests;
using Sytaria.Utils;

namespace Sytaria.Misc
{
	public class SDBError : SDBCollection
	{
		/// <summary>
		/// Selects how ToString decorates the message; only the constructors set it.
		/// </summary>
		private EErrorType m_type;
		private int m_index;
		/// <summary>
		/// The object the error refers to, kept untyped; ToString casts it back according to m_type
		/// and adds no prefix when the cast yields null.
		/// </summary>
		private object m_on;
		private string m_key;
		/// <summary>
		/// Format arguments for the resource text; overloads that take none leave it null, and the
		/// text is then shown unformatted.
		/// </summary>
		private string[] m_values;
		public int m_line;
		public int m_column;
		/// <summary>
		/// Resource key of a heading placed before the message; only the FORMAT overload sets it.
		/// </summary>
		private string m_title;

		public EErrorType type
		{
			get
			{
				return m_type;
			}
		}

		public object on
		{
			get
			{
				return m_on;
			}
		}

		public int line
		{
			get
			{
				return m_line;
			}
		}

		public int column
		{
			get
			{
				return m_column;
			}
		}

		#region SDBErrrors Constructors...
		public SDBError(int index,string key)
		{
			m_index=index;
			m_line=0;
			m_column=0;
			m_on=null;
			m_key=key;
			m_type=EErrorType.NONE;
			return;
		}
		public SDBError(int index,string key,string[] values)
		{
			m_index=index;
			m_line=line;
			m_column=column;
			m_on=null;
			m_key=key;
			m_values=values;	
			m_type=EErrorType.NONE;
			return;
		}

		public SDBError(int index,string title,string key,string[] values)
		{
			m_index=index;
			m_line=line;
			m_column=column;
			m_on=null;
			m_title=title;
			m_key=key;
			m_values=values;
			m_type=EErrorType.FORMAT;
			return;
		}

		public SDBError(int index,int line,int column,string key)
		{
			m_index=index;
			m_line=line;
			m_column=column;
			m_on=null;
			m_key=key;
			m_type=EErrorType.NONE;
			return;
		}

		public SDBError(int index,int line,int column,SDBVariable on,string key)
		{
			m_index=index;
			m_line=line;
			m_column=column;
			m_on=on;
			m_key=key;
			// A one-element array holding an empty string, so GetMessage still runs string.Format:
			// placeholder {0} becomes empty and any higher placeholder throws FormatException.
			m_values=new string[]{""};
			m_type=EErrorType.VARIABLE;
			return;
		}

		public SDBError(int index,int line,int column,SDBModelItem on,string key)
		{
			m_index=index;
			m_line=line;
			m_column=column;
			m_on=on;
			m_key=key;
			m_type=EErrorType.MODELITEM;
			return;
		}

		public SDBError(int index,int line,int column,SDBRequestItem on,string key)
		{
			m_index=index;
			m_line=line;
			m_column=column;
			m_on=on;
			m_key=key;
			m_type=EErrorType.REQUESTITEM;
			return;
		}

		/// <summary>
		/// The type is passed in rather than fixed, so this overload can report REQUESTWEIGHT,
		/// REQUESTUNIVERSE or any other kind.
		/// </summary>
		public SDBError(int index,int line,int column,SDBRequest on,EErrorType type,string key)
		{
			m_index=index;
			m_line=line;
			m_column=column;
			m_on=on;
			m_key=key;
			m_type=type;
			return;
		}

		public SDBError(int index,int line,int column,SDBVariable on,string key,string[] values)
		{
			m_index=index;
			m_line=line;
			m_column=column;
			m_on=on;
			m_key=key;
			m_values=values;
			m_type=EErrorType.VARIABLE;
			return;
		}

		public SDBError(int index,int line,int column,SDBModelItem on,string key,string[] values)
		{
			m_index=index;
			m_line=line;
			m_column=column;
			m_on=on;
			m_key=key;
			m_values=values;
			m_type=EErrorType.MODELITEM;
			return;
		}

		public SDBError(int index,int line,int column,SDBRequestItem on,string key,string[] values)
		{
			m_index=index;
			m_line=line;
			m_column=column;
			m_on=on;
			m_key=key;
			m_values=values;
			m_type=EErrorType.REQUESTITEM;
			return;
		}

		public SDBError(int index,int line,int column,SDBRequest on,EErrorType type,string key,string[] values)
		{
			m_index=index;
			m_line=line;
			m_column=column;
			m_on=on;
			m_key=key;
			m_values=values;
			m_type=type;
			return;
		}

		#endregion

		#region SDBCollection Members...
		/// <summary>
		/// Two values: position 0 is the index and position 1 the rendered message; any other
		/// position yields null.
		/// </summary>
		protected override int GetCount()
		{
			return 2;
		}

		protected override object GetValue(int index)
		{
			switch(index)
			{
				case 0:
					return m_index;
				case 1:
					return ToString();
			}
			return null;
		}
		#endregion

		public override string ToString()
		{
			// Key and values are resolved first; each case below only wraps this text. Example: a
			// VARIABLE error on a variable named x whose text is 'bad value' renders as 'x => bad
			// value'.
			string message=SDBMessages.GetMessage(m_key,m_values);

			// Any failure while building a prefix, such as a null model on an item, is swallowed
			// and the message built so far is returned.
			try
			{
				switch(m_type)
				{
					case EErrorType.VARIABLE:
						SDBVariable var=m_on as SDBVariable;
						if(var!=null)
						{
							message=string.Format("{0} => {1}",var.variableName,message);
						}
						// Every case jumps to NONE, so at most one prefix is added per error.
						goto case EErrorType.NONE;
					case EErrorType.FORMAT:
						message=SDBMessages.GetMessage(m_title) + " " + message;
						goto case EErrorType.NONE;
					case EErrorType.MODEL:
						SDBModel model=m_on as SDBModel;
						if(model!=null)
						{
							message=string.Format("{0} => {1}",model.name,message);
						}
						goto case EErrorType.NONE;
					case EErrorType.MODELITEM:
						SDBModelItem item=m_on as SDBModelItem;
						if(item!=null)
						{
							message=string.Format("{0}[{1}] => {2}",item.model.name,item.number,message);
						}
						goto case EErrorType.NONE;
					case EErrorType.REQUESTWEIGHT:
					case EErrorType.REQUESTUNIVERSE:
						SDBRequest request=m_on as SDBRequest;
						if(request!=null)
						{
							message=string.Format("{0} => {1}",request.title,message);
						}
						goto case EErrorType.NONE;
					case EErrorType.REQUESTITEM:
						SDBRequestItem ritem=m_on as SDBRequestItem;
						if(ritem!=null)
						{
							message=string.Format("{0}[{1}] => {2}",ritem.request.title,ritem.number,message);
						}
						goto case EErrorType.NONE;
					case EErrorType.NONE:
						break;
					default:
						// Types with no case land here; the throw is caught below, so the
						// undecorated message is returned.
						throw new ArgumentOutOfRangeException();
				}
			}
			catch{}

			return message;
		}


	}
}
