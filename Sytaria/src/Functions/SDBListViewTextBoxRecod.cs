/*
 * A text-box cell editor for the recode column. DoubleClick opens one reused text box over column
 * 3, and SetValue cleans the typed text according to the type of the variable found in the study
 * before storing it in the row. For every handled type, a missing-value token NA is stripped out,
 * the rest is cleaned, and NA is added back once at the end. For SIMPLE, MULTIPLE and NUMERIC
 * variables, the text is filtered to digits and separators, checked by a regex, split on ';', and
 * each range is rewritten so the lower bound comes first. SetValue sets m_multiple and m_numeric,
 * and Multi reads them, so Multi follows the last SetValue.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Sytaria.Misc;
using Sytaria.Utils;
using SDBListView;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Description résumée de SDBListViewTextBoxRecod.
	/// </summary>
	public class SDBListViewTextBoxRecod : SDBListView.SDBListViewTextBox
	{
		private bool m_multiple;
		private bool m_numeric;

		/// <summary>
		/// Constructeur
		/// </summary>
		public SDBListViewTextBoxRecod()
		{
		}
		
		/// <summary>
		/// Enregistre la valeur modifiée
		/// </summary>
		/// <param name="line"></param>
		/// <param name="column"></param>
		/// <param name="data"></param>
		/// <param name="value"></param>
		public override void SetValue(int line, int column, SDBListView.SDBListViewItemWrapper data, Object value)
		{
			// m_data is set when DoubleClick opens the editor, so nothing is stored before an edit
			// starts; a null value is ignored as well.
			if ((null!=m_data)&&(value!=null))
			{
				// The value is cast to string, so a value that is not a string throws
				// InvalidCastException.
				string strValue = (string)value;
				strValue = strValue.Trim();
				// Only the input is upper-cased, not NA, so a typed NA is found in any letter case
				// only when the message text is itself upper case.
				string NA = "@" + SDBMessages.GetMessage("Study.NA");
				int position = strValue.ToUpper().IndexOf(NA);

				// The variable type comes from the study's variable named by VarNameWithoutTitle
				// of the row's VariableInfo, not from the row's own Variable.
				string name = SDBFunction.VarNameWithoutTitle(((SDBRecodLine)data.data).VariableInfo);
				SDBVariable Var = ((SDBRecodLine)data.data).Variable.study.GetVariable(name);

				//Si type quelconque (!=nombre vide) et liste de valeurs non vide
				bool NAOccured = false;
				// Input that is empty after trimming skips the type switch and clears the cell.
				if (strValue.Length > 0)
				{
					Regex regex;
					// A type with no case here stores nothing and leaves the cell as it was.
					switch (Var.type)
					{
					case EVariableType.TEXT : 
						// #BM59521 - BEGIN - suppress the last ";" if exists
						if (-1 < position)
						{
							// Every NA is removed by searching again after each removal; e.g. 'a;'
							// + NA + ';b' becomes 'a;;b', which the next line turns into 'a;b'.
							while(strValue.ToUpper().IndexOf(NA)>-1)
							{
								position = strValue.ToUpper().IndexOf(NA);
								strValue = strValue.Remove(position, NA.Length); // #BM6351 - Ne pas supprimer une valeur
							}
							// This is a single pass: ';;;' becomes ';;', not ';'.
							strValue = strValue.Replace(";;", ";");
							// The empty check keeps the index from being -1 when removing NA left
							// nothing.
							if ((strValue != "")&&(strValue[strValue.Length - 1] == ';'))
							{
								strValue = strValue.Remove(strValue.Length - 1, 1);
							}
							// #BM59521 - END - suppress the last ";" if exists
							NAOccured = true;
						}
						// If NA was present, it is added after '; ' when formatted values remain,
						// and stored alone when none remain.
						SDBFormatValuesList formatValues = new SDBFormatValuesList(Var.type, strValue);
						if (NAOccured==true)
						{
							if (formatValues.ToString().Length > 0)
							{
								data.SetValue(column, formatValues.ToString()+"; "+ NA);
							}
							else
							{
								data.SetValue(column, NA);
							}
						}
						else
						{
							data.SetValue(column, formatValues.ToString());

						}
						break;
					case EVariableType.BASE : 
						// BASE accepts one character only, 0 or 1; NA anywhere in the input takes
						// precedence, and anything else clears the cell.
						regex = new Regex("^[0-1]$");
						//#BM51316 - Valeur Manquante.

						if (-1 < position)
						{
							data.SetValue(column, NA);
						}
						else if (regex.IsMatch(strValue))
						{
							data.SetValue(column, strValue);
						}
						else
						{
							data.SetValue(column, "");
						}
						break;
					case EVariableType.SIMPLE : 
					case EVariableType.MULTIPLE : 
					case EVariableType.NUMERIC :
						//--> special case of multiple variables

						m_multiple = (Var.type==EVariableType.MULTIPLE);
						m_numeric = (Var.type==EVariableType.NUMERIC);

						if (-1 < position)
						{
							while(strValue.ToUpper().IndexOf(NA)>-1)
							{
								position = strValue.ToUpper().IndexOf(NA);
								strValue = strValue.Remove(position, NA.Length); // #BM6351 - Ne pas supprimer une valeur
							}
							strValue = strValue.Replace(";;", ";");
							strValue = strValue.Replace("; ", ";"); // QC : 6351 - les valeurs manquantes (# Suppress double-spaces before this)
							if ((strValue != "")&&(strValue[strValue.Length - 1] == ';'))
							{
								strValue = strValue.Remove(strValue.Length - 1, 1);
							}
							NAOccured = true;
						}

						//remove embedded white spaces
						while (strValue.IndexOf("  ")>-1)
						{
							strValue = strValue.Replace("  "," ");
						}

						string numDest = "";
						regex=null;
						
						// For NUMERIC, commas become dots, so '1,5' and '1.5' are treated alike;
						// characters other than digits, ';', '-', '.' and space are dropped, so
						// '1.5a-3' yields '1.5-3'.
						if(m_numeric)
						{
							strValue = strValue.Replace(",","."); // QC 6050 : Acceepte si on entre "," ou "."
							for (int i=0;i<strValue.Length;i++)
							{
								if (!(char.IsDigit(strValue,i)
									||strValue[i].Equals(';')
									||strValue[i].Equals('-')
									||strValue[i].Equals('.')
									||strValue[i].Equals(' ')))
									continue;
								numDest+=strValue[i].ToString();
							}
							
							//build the regex filter
							regex = new Regex("^((0|(-? ?(((0|[1-9]\\d*)\\.\\d+)|([1-9]\\d*)))))? ?-? ?(;? ?-? ?((0|(-? ?(((0|[1-9]\\d*)\\.\\d+)|([1-9]\\d*))))))*$");	
						}
						else
						{
							// Other types keep only digits, ';', '-' and space; a dot is dropped,
							// so '1.5' becomes '15'.
							for (int i=0;i<strValue.Length;i++)
							{
								if (!(char.IsDigit(strValue,i)
									||strValue[i].Equals(';')
									||strValue[i].Equals('-')
									||strValue[i].Equals(' ')
									))
									continue;
								numDest+=strValue[i].ToString();
							}
							
							//build the regex filter
							regex = new Regex("^((0|(-? ?(((0|[1-9]\\d*))|([1-9]\\d*)))))? ?-? ?(;? ?-? ?((0|(-? ?(((0|[1-9]\\d*))|([1-9]\\d*))))))*$");
						}
						// Text that fails the pattern is not kept: the cell gets NA alone. A list
						// such as '1-5;8' passes.
						if (regex.IsMatch(numDest))
						{
							// Each ';' piece is handled on its own. A piece with no '-' is kept as
							// typed, '-' or '--' alone is emptied, and a range with two bounds is
							// rewritten with the lower bound first.
							string[] ranges = Regex.Split(numDest, ";");
							for (int i=0; i < ranges.Length; i++)
							{
								bool negative = false;
								string[] limits = null;
								// '--' or '- -' marks a negative upper bound, as in '5--3'. These
								// tests must come before the plain '-' split, which would cut
								// '5--3' into '5', '' and '3'.
								if(ranges[i].IndexOf("--")>-1)
								{
									limits = Regex.Split(ranges[i],"--");
									negative=true;
								}
								else if(ranges[i].IndexOf("- -")>-1)
								{
									limits = Regex.Split(ranges[i],"- -");
									negative=true;
								}
										
								else if (ranges[i].IndexOf("-")>-1 && !negative)
								{
									limits = Regex.Split(ranges[i],"-");
								}
								
								if (limits == null)
									continue;

								if (ranges[i] == "-" || ranges[i] == "--")
								{
									ranges[i] = "";
									continue;
								}
								
								// An empty first part means the piece starts with '-'. For
								// example, '-3' becomes '-' + Multi('3'), and '-3-5' splits into
								// '', '3' and '5' and becomes '-3 - 5'.
								if (limits[0] == "" || limits[0] == " ")
								{
									if (limits.Length > 1)
									{
										ranges[i] = "-" + Multi(limits[1]);
										if (limits.Length > 2)
										{
											if (negative)
												ranges[i] += limits[0] + " - -" + Multi(limits[1]);
											else
												ranges[i] += " - " + limits[2];
										}
										continue;
									}
								}

								// An empty second part means an open range: '4-' is stored as '4 -
								// '.
								if ("" != limits[1])
								{
									if (m_numeric)
									{
										// Bounds are parsed with SDBConfiguration.ci. The negative
										// flag flips the upper bound, so '5--3' compares 5 with -3
										// and is rewritten as '-3 - 5'. '2-2' becomes '2', and
										// '1-5' becomes '1 - 5'.
										Double min = Double.Parse(limits[0], SDBConfiguration.ci);
										Double max = Double.Parse(limits[1], SDBConfiguration.ci);
										if (negative)
											max = -max;
										if (min == max)
											ranges[i] = limits[0];
										if (min > max)
										{
											if (negative)
												ranges[i] = "-"+Multi(limits[1]) + " - " + limits[0];
											else
												ranges[i] = limits[1] + " - " + limits[0];
										}
										if (min < max)
										{
											if (negative)
												ranges[i] = limits[0] + " - -" + Multi(limits[1]);
											else
												ranges[i] = limits[0] + " - " + limits[1];
										}
									}
									else
									{
										// Convert.ToInt32 throws OverflowException for a bound
										// outside the int range, e.g. an eleven-digit number.
										int min = Convert.ToInt32(limits[0]);
										int max = Convert.ToInt32(limits[1]);
										if (negative)
											max = -max;
										if (min == max)
											ranges[i] = limits[0];
										if (min > max)
										{
											if (negative)
												ranges[i] = "-"+Multi(limits[1]) + " - " + limits[0];
											else
												ranges[i] = limits[1] + " - " + limits[0];
										}
										if (min < max)
										{
											if (negative)
												ranges[i] = limits[0] + " - -" + Multi(limits[1]);
											else
												ranges[i] = limits[0] + " - " + limits[1];
										}
									}
								}
								else
								{
									ranges[i] = limits[0] + " - ";
								}
							}
							// Pieces are joined with ';' and the last ';' is removed; an emptied
							// piece leaves an empty slot, so '1;-;3' gives '1;;3'.
							string newValues = "";
							for (int i=0; i < ranges.Length; i++)
							{
								newValues += ranges[i] + ";";
							}
							newValues = newValues.Remove(newValues.Length - 1, 1);
							newValues.Replace(";","; ");
							while (newValues.IndexOf("  ")>-1)
							{
								newValues = newValues.Replace("  "," ");
							}
							// As in the TEXT case, NA goes last after '; ', or alone when no
							// ranges remain.
							if (NAOccured == true)
							{
								if (newValues.Length > 0)
								{
									data.SetValue(column, newValues+"; "+NA);
								}
								else
								{
									data.SetValue(column, NA);
								}
							}
							else
							{
								data.SetValue(column, newValues);
							}
						}
						//dernier test de vérification de la validité de la chaine
						else
						{
							//#BM51316 - Valeur Manquantes
							data.SetValue(column, NA);
						}
						break;
					}
				}
				else
				{
					data.SetValue(column, "");
				}
			}
		}

		/// <summary>
		/// #BM52839 - Activer une case lorsqu'on double-clique
		/// </summary>
		/// <param name="colX"></param>
		/// <param name="colWidth"></param>
		/// <param name="mx"></param>
		/// <param name="my"></param>
		/// <param name="line"></param>
		/// <param name="column"></param>
		/// <param name="data"></param>
		public override void SetFocus(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data) 
		{
			// Focus opens the editor only on column 3; other columns are left alone.
			if (3==column)
			{
				DoubleClick(colX, colWidth, mx, my, line, column, data);
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="colX"></param>
		/// <param name="colWidth"></param>
		/// <param name="mx"></param>
		/// <param name="my"></param>
		/// <param name="line"></param>
		/// <param name="column"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		public  override int DoubleClick(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper  data)
		{
			// Rows whose VariableInfo is null or blank get no editor.
			if ( ((SDBRecodLine)data.data).VariableInfo != null)
			{
				if (((SDBRecodLine)data.data).VariableInfo.Trim().Length > 0)
				{
					// The cell position is recorded, and double quotes are stripped from the row's
					// Recodification before the text is shown.
					m_line = line;
					m_column = column;
					// #BM51316 - Quotes marks displayed
					((SDBRecodLine)data.data).Recodification = ((SDBRecodLine)data.data).Recodification.Replace("\"","");
				
					m_data = data;
					if (m_data!=null)
					{
						if (isEnabled(line, column, data))
						{
							// One text box is reused across edits and made again only when it is
							// missing or disposed. It is added to the list's controls, sized to
							// the row rectangle narrowed to the column's x and width, and shown
							// with the cell's display text.
							if (m_textBox == null || m_textBox.IsDisposed)
								m_textBox = new SDBTextBox(this);
							m_textBox.Parent = data.listView;
							System.Drawing.Rectangle rectangle = data.listView.GetItemRect(line);
							rectangle.X = colX;
							rectangle.Width = colWidth;
							m_textBox.Tag = data;
							m_textBox.Visible = true;
							data.listView.Controls.Add(m_textBox);
							data.listView.EditorOpened(this);
							m_textBox.Display(rectangle, GetDisplayText(line, column, data));
						}
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Retourne vrai si on peut changer la valeur
		/// </summary>
		/// <param name="line"></param>
		/// <param name="column"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		public override bool isEnabled(int line, int column, SDBListViewItemWrapper data)
		{
			// Only column 3 is editable, the recode column in the editor's order of code, label,
			// variable, recod; line and data are ignored.
			bool ret = false;
			if (3==column) { ret = true; }
			return ret;
		}

		public override bool AllowCopy() { return true; }
		public override bool AllowPaste() { return true; }
		public override bool AllowReset() { return true; }

		/// <summary>
		/// For MULTIPLE variables a bound above 2 is capped to '2', so '5' gives '2'; other values,
		/// and all values for other types, pass through unchanged.
		/// </summary>
		private string Multi(string s)
		{
			String ret = s;
			if (m_multiple)
			{
				if (Convert.ToInt32(s) > 2)
					ret="2";
			}

			return ret;
		}
	}
}
