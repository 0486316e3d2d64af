/*
 * Turns a label value specification into a sorted list of SDBValueRange objects and answers
 * membership queries against it. ParseValues splits the text into items, ParseValue builds one
 * integer or string range for each ';'-separated entry, and Normalize sorts the ranges and, for
 * non-text types, folds neighbouring ranges together. ToString joins the ranges again with ';'.
 */
using System.Collections;

namespace Sytaria.Study
{
	public class SDBFormatValuesList
	{
		public ArrayList values
		{
			get { return(m_values); }
		}

		protected EVariableType	m_type;
		protected ArrayList		m_values = new ArrayList();

		/// <summary>
		/// The type must be set before parsing because ParseValue and Normalize read it; a null
		/// values string fails at its Length.
		/// </summary>
		public SDBFormatValuesList(EVariableType type, string values)
		{
			m_type		= type;
			m_values	= ParseValues(values);
		}

		protected ArrayList ParseValues(string values)
		{
			ArrayList	RL	= new ArrayList();
			int			l	= values.Length;
			int			i	= 0;
			char		p=(char) 0, c=(char) 0;
			ArrayList	V	= new ArrayList();
			string		s	= "";
            bool q = false;
            for (; i < l;i++)
			{
				c = values[i];
				switch (c)
				{
					// Inside quotes ';' and '-' are kept as literal characters; the closing quote
					// ends the current item.
					case '"' :
                        if (q && p != '\\')
                        {
                            if (s.Length > 0)
                            {
                                V.Add(s);
                                s = "";
                            }
                            q = false;
                        }
                        else
                        {
                            q = true;
                        }
                        break;
					case '\\':
						if (p == '\\')
							p = (char) 0;
						continue;
					case ';' :
                        if (!q)
						{
							if (s.Length > 0)
							{
								V.Add(s);
								s = "";
							}
							ParseValue(RL, V);
						}
						else
						{
							s += c.ToString();
						}
						break;
					// Outside quotes a '-' ends the pending item when there is one, and otherwise
					// starts a negative number: "1-5;-3" gives the items [1,5] and then [-3], and
					// "-2--1" gives [-2,-1].
					case '-' :
                        if (!q)
						{
							if (s.Length > 0)
							{
								V.Add(s);
								s = "";
							}
							else
								s += c.ToString();
						}
						else
						{
							s += c.ToString();
						}
						break;
					default :
						s	+= c.ToString();
						break;
				}
				p	= c;
			}
			if (s.Length > 0)
				V.Add(s);
			ParseValue(RL, V);
			return(Normalize(RL));

		}

		protected ArrayList Normalize(ArrayList RL)
		{
			if(m_type == EVariableType.TEXT)
			{
				RL.Sort(new SDBValueRangeStringComparer());
				return(RL);
			}
			RL.Sort(new SDBValueRangeIntComparer());
			ArrayList		RL2 = new ArrayList();
			SDBValueRange	VR1, VR2;

			int				i=0, j;
			// Each sorted range starts a group and absorbs the following ranges while its Merge
			// accepts them. The inner loop starts at i itself, so i only moves past ranges that
			// Merge accepted.
			for(; i<RL.Count; i=j)
			{
				VR1	= ((SDBValueRange) RL[i]);
				RL2.Add(VR1);
				for(j=i; j<RL.Count; j++)
				{
					VR2 = ((SDBValueRange) RL[j]);
					if (!VR1.Merge(VR2))
						break;
				}
			}
			return(RL2);
		}


		/// <summary>
		/// A single item gives a range with equal bounds, and items after the second are ignored. A
		/// constructor exception or an invalid range drops the entry, and the item list is always
		/// cleared for the next entry.
		/// </summary>
		protected void ParseValue(ArrayList RL, ArrayList items)
		{
			if (items.Count > 0)
			{
				string	v1		= (string) items[0];
				string	v2		= (items.Count > 1)? (string) items[1]: (string) items[0];
				SDBValueRange value	= null;
				try
				{
					if (m_type == EVariableType.SIMPLE || m_type == EVariableType.MULTIPLE)
						value	= new SDBValueRangeInt(v1, v2);
					else
						value	= new SDBValueRangeString(v1, v2);
				}
				catch (System.Exception) {}
				if (value != null && value.isValid())
					RL.Add(value);
			}
			items.Clear();
		}

		public bool isIn(object value)
		{
			foreach(object range in m_values)
			{
				if (((SDBValueRange) range).isIn(value))
					return(true);
			}
			return(false);
		}

		public bool isSimple()
		{
			return((m_values.Count == 1) && (m_values[0] as SDBValueRange).isSimple());
		}

		public override string ToString()
		{
			string	S="";
			foreach(SDBValueRange VR in m_values)
			{
				S += ";" + VR.ToString();
			}
			if (S.Length > 0)
				return(S.Substring(1));
			return("");
		}
	}
}
