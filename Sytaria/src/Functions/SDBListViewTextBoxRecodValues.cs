using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Sytaria.Misc;
using SDBListView;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Description résumée de SDBListViewTextBoxRecodValues.
	/// </summary>
	public class SDBListViewTextBoxRecodValues : SDBListView.SDBListViewTextBox
	{
		/// <summary>
		/// Constructeur
		/// </summary>
		public SDBListViewTextBoxRecodValues()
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
			if ((null!=m_data)&&(value!=null))
			{
				String valeur = (String) value;
				valeur = valeur.Trim();
				// All spaces are removed, so "1 2" is read as "12".
				valeur = valeur.Replace(" ","");
				
				if(valeur.Length == 0)	// Case vide
				{
					data.SetValue(column, "");
					return;
				}


				String NA = "@" + SDBMessages.GetMessage("Study.NA");
				String IndefiniteValueStr = SDBMessages.GetMessage("Study.Indefinite");

				// #      91001 - Valeur indefinie en colonne 'end' - correction
				if ( ((SDBRecodValues) data.data).Begin == NA)	// Manque sur la variable sous jacente
					return;

				// Typing the indefinite word into one bound when the other already holds it clears
				// both bounds.
				if(((((SDBRecodValues) data.data).Begin == IndefiniteValueStr)&&(1 == column)&&(valeur == IndefiniteValueStr))	// On vient de taper indéfini en 'begin'
					|| ((((SDBRecodValues) data.data).End == IndefiniteValueStr)&&(0 == column)&&(valeur == IndefiniteValueStr)))	// On vient de taper indéfini en 'end'
				{
					data.SetValue(0,"");
					data.SetValue(1,"");
					return;
				}

				switch (((SDBRecodValues) data.data).Type)
				{
				case EVariableType.TEXT : 
					data.SetValue(column, valeur);
					break;

				case EVariableType.BASE : 
					Regex regex = new Regex("^[0-1]$");
					if (regex.IsMatch(valeur))
					{
						data.SetValue(column, valeur);
					}
					else
					{
						data.SetValue(column, "");
					}
					break;
				case EVariableType.SIMPLE : 
				case EVariableType.MULTIPLE : 
					// 051002 : Manage the negative values
					// L'input -inf <= x <= 3 est refusé, permettre des vaelurs avec '-' à l'interieur de l'intervalle
					regex = new Regex("^((0|(-?(((0|[1-9]\\d*))|([1-9]\\d*)))))$");
					// Accepts a single whole number, optionally negative; ranges are not allowed
					// in one cell.
					if (regex.IsMatch(valeur))
					{
						// 301002 : Avoid negative value entered for MULTIPLE variables
						if ((((SDBRecodValues) data.data).Type == EVariableType.MULTIPLE) && (Convert.ToInt32(valeur)<-2 ))
						{
							valeur="-2";
						}

						valeur = valeur.Replace(" ",""); // Output corruption: Remove space issued from Sample's test data results
						// Indefinite empty 'begin' or 'end' boxes in Recoding tab, spaces must be inserted around the '-' sign
						if(valeur.IndexOf("-")>0)
						{
							valeur = valeur.Replace("-"," - "); 
						}

						data.SetValue(column, valeur); 
					}
					else
					{
						data.SetValue(column, "");
					}
					break;
				case EVariableType.NUMERIC:
					string nbDest = "";
					valeur = valeur.Replace(",",".");
					// Only digits and dots survive, so a minus sign is dropped and negative
					// numeric values cannot be entered here.
					for (int i=0;i<valeur.Length;i++)
					{
						if (!(char.IsDigit(valeur,i)||valeur[i].Equals('.')))
							continue;
						nbDest+=valeur[i].ToString();
					}
					
					//build the regex filter
					regex = new Regex("^((0|(-?(((0|[1-9]\\d*)\\.\\d+)|([1-9]\\d*)))))$");
					if (regex.IsMatch(nbDest))
					{
						nbDest =nbDest.Replace(" ",""); // Output corruption: Remove space issued from Sample's test data results
						// Indefinite empty 'begin' or 'end' boxes in Recoding tab, spaces must be inserted around the '-' sign
						if(nbDest.IndexOf("-")>0)
						{
							nbDest = nbDest.Replace("-"," - "); 
						}
						data.SetValue(column, nbDest);
					}
					else
					{
						data.SetValue(column, "");
					}
					break;
				}
			}
		}
	}
}
