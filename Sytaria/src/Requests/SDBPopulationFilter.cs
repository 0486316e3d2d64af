/*
 * Tests whether a variable's current value lies in ranges parsed from a label's values. Parsing
 * happens once, in the constructor, using the variable's type.
 */
using Sytaria.Study;

namespace Sytaria.Requests
{
	public class SDBPopulationFilter
	{
		private readonly SDBVariable			m_variable;
		private readonly SDBFormatValuesList	m_parsedValues;

		//Accessors
		//---------
		public SDBVariable Variable
		{
			get { return	m_variable; }
		}

		//Constructor
		//-----------
		public SDBPopulationFilter(SDBVariable variable, SDBLabel label)
		{
			m_variable = variable;
			m_parsedValues = new SDBFormatValuesList(variable.type, label.values);
		}

		//Apply
		//-----
		public bool Apply()
		{
			// Variables flagged NA never pass.
			if(m_variable.NA)
			{
				return false;
			}

			switch(m_variable.type)
			{
				// Simple and text variables test their first value, a multiple variable passes
				// when any value is in range, and other types fail.
				case EVariableType.SIMPLE:
					return IsIn(m_variable.currentValue[0]);

				case EVariableType.MULTIPLE:
				{
					foreach(object value in m_variable.currentValue)
					{
						if(IsIn(value))
						{
							return true;
						}
					}
					
					return false;
				}
				case EVariableType.TEXT:
					return IsIn(m_variable.currentValue[0]);
			}

			return false;
		}

		/// <summary>
		/// The occurrence argument is ignored; the result equals Apply().
		/// </summary>
		public bool Apply(int occurence)
		{
			return Apply();
		}

		private bool IsIn(object value)
		{
			foreach(SDBValueRange range in m_parsedValues.values)
			{
				if(range.isIn(value))
				{
					return true;
				}
			}
			
			return false;
		}
	}
}
