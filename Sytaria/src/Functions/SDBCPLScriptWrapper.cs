using System.Collections;

using CPLLib;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// A CPL script bound to a study: names the script does not declare itself are looked up
	/// among the study's variables, which the script then reads and writes directly. The study
	/// variables found this way are kept in Used, by name.
	/// </summary>
	public class SDBCPLScriptWrapper : CPLScript
	{
		private SDBStudy m_study;
		private Hashtable m_used = new Hashtable();

		public SDBCPLScriptWrapper(string name, SDBStudy study) : base(name)
		{
			m_study = study;
		}

		public Hashtable Used
		{
			get { return m_used; }
		}

		public override CPLExpression GetExternalVariable(string name)
		{
			SDBVariable variable = m_study.GetVariable(name);
			if (variable == null)
			{
				return null;
			}
			if (!m_used.Contains(variable.name))
			{
				m_used.Add(variable.name, variable);
			}
			return SDBStudyVariableWrapper.Wrap(this, variable);
		}
	}
}
