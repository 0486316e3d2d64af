/*
 * Base for input functions that also write a variable's values to an output buffer: Write calls
 * _Write once per occurrence index of a multi-occurrence variable, or once for the variable,
 * logging and rethrowing any exception. Subclasses supply _Write and three Format overloads taking
 * a length with a string, int or double value.
 */
using System;
using System.Windows.Forms;
using Sytaria.Utils;
using Sytaria.Study;

namespace Sytaria.Functions
{
	public abstract class SDBFunctionInputBaseImpl : SDBFunction
	{
		protected string m_recordType="";

		protected SDBFunctionInputBaseImpl(SDBVariable variable) : base(variable)
		{
		}

		public void Write(SDBDataOutputBuffer buffer)
		{
			try
			{
				if (m_variable.dimension>1)
				{
					for (int index=0;index<m_variable.dimension;index++)
						_Write(buffer, index);
				}
				else
				{
					_Write(buffer);
				}
			}
			catch(Exception e)
			{
				m_variable.study.LogError(e.ToString());
				throw e;
			}
		}

		protected virtual void _Write(SDBDataOutputBuffer buffer)
		{}

		protected virtual void _Write(SDBDataOutputBuffer buffer, int index)
		{}

		abstract protected string Format(int length, string value);

		abstract protected string Format(int length, int intValue);

		abstract protected string Format(int length, double doubleValue);
	}
}
