/*
 * Implements the built-in string functions strpos, substr and strlen as script expressions. The
 * constructor picks one of three worker methods by key and sets the argument limit. Build builds
 * each argument and wraps it in a converter when its type differs from what the worker expects. It
 * then allocates a result whose dimension is the largest argument dimension. Execute evaluates the
 * arguments per occurrence and hands the values to the worker, which writes into that shared
 * result object, so Build must run before Execute.
 */
using System.Collections;

namespace CPLLib.BuiltInFunctions
{
	public class CPLStringFunction : CPLFunction
	{

		/// <summary>
		/// Workers receive the evaluated argument values in call order and fill returnValue in
		/// place; Execute ignores the value they return.
		/// </summary>
		public delegate
		CPLValue StringFunctionDelegate (ArrayList values, CPLValue returnValue);

		protected string m_key = null;
		protected CPLValue m_returnValue = null;
		protected StringFunctionDelegate m_delegate = null;

		public
		CPLStringFunction (CPLScript script, string key)
			: base (script)
		{
			m_key = key;
			// A key outside the three cases leaves m_delegate null, and InitMaxArgs then leaves
			// m_maxArgs untouched.
			switch (m_key) {
			  case "strpos":
				  m_delegate = new StringFunctionDelegate (PosStr);
				  break;
			  case "substr":
				  m_delegate = new StringFunctionDelegate (SubStr);
				  break;
			  case "strlen":
				  m_delegate = new StringFunctionDelegate (StrLen);
				  break;
			}
			InitMaxArgs();
		}

		public override void
		InitMaxArgs()
		{
			switch (m_key)
			{
				case "strpos":
					m_maxArgs = 2;
					break;
				case "substr":
					m_maxArgs = 3;
					break;
				case "strlen":
					m_maxArgs = 1;
					break;
			}
		}

		public override CPLExpression
		Build ()
		{
			switch (m_key) {
			  case "strpos":
				  return BuildPosStr ();
			  case "substr":
				  return BuildSubStr ();
			  case "strlen":
				  return BuildStrLen ();
			}
			// For an unknown key no result is allocated, so GetDimension reports 1 and
			// GetValueType reports NONE.
			return this;
		}

		CPLExpression
		BuildPosStr ()
		{
			// all variables must be text
			m_dimension = 1;
			for (int a = 0; a < m_args.Count; a++) {
				CPLExpression arg = (CPLExpression)m_args[a];
				arg.Build();
				if (arg.ValueType != ECPLValueType.TEXT) {
					// The converter replaces the argument in m_args, so Execute later evaluates
					// the converted expression; the dimension check below still reads the built
					// original.
					m_args[a] = new CPLConverter (m_script, ECPLValueType.TEXT, arg);
				}
				if (arg.Dimension > m_dimension) {
					m_dimension = arg.Dimension;
				}
			}
			// The position is SIMPLE with one slot per occurrence of the widest argument, e.g.
			// arguments of dimension 1 and 4 give a result of dimension 4.
			m_returnValue = CPLValue.NewValue (m_script, ECPLValueType.SIMPLE);
			m_returnValue.Dimension = m_dimension;
			return this;
		}

		CPLExpression
		BuildSubStr ()
		{
			// first variables must be TEXT second and third must be SIMPLE
			m_dimension = 1;
			for (int a = 0; a < m_args.Count; a++) {
				CPLExpression arg = (CPLExpression)m_args[a];
				arg.Build ();
				if (a == 0 && arg.ValueType != ECPLValueType.TEXT) {
					m_args[a] = new CPLConverter (m_script, ECPLValueType.TEXT, arg);
				}
				// Start and length must be SIMPLE; a missing third argument is handled in SubStr.
				if ((a == 1) || (a == 2)) {
					if (arg.ValueType != ECPLValueType.SIMPLE) {
						m_args[a] = new CPLConverter (m_script, ECPLValueType.SIMPLE, arg);
					}
				}
				if (arg.Dimension > m_dimension) {
					m_dimension = arg.Dimension;
				}
			}
			m_returnValue = CPLValue.NewValue (m_script, ECPLValueType.TEXT);
			m_returnValue.Dimension = m_dimension;
			return this;
		}

		CPLExpression
		BuildStrLen ()
		{
			// variable must be TEXT
			m_dimension = 1;
			for (int a = 0; a < m_args.Count; a++) {
				CPLExpression arg = (CPLExpression)m_args[a];
				arg.Build ();
				if ((a == 0) && (arg.ValueType != ECPLValueType.TEXT)) {
					m_args[a] = new CPLConverter (m_script, ECPLValueType.TEXT, arg);
				}
				if (arg.Dimension > m_dimension) {
					m_dimension = arg.Dimension;
				}
			}
			m_returnValue = CPLValue.NewValue (m_script, ECPLValueType.SIMPLE);
			m_returnValue.Dimension = m_dimension;
			return this;
		}

		public override CPLValue
		Execute ()
		{
			// For dim 3, occurrences 0, 1 and 2 each get their own argument evaluation and their
			// own result slot m_returnValue[occ]; allValues is cleared and reused between passes.
			uint dim = Dimension;
			ArrayList allValues = new ArrayList ();
			if (dim > 1) {
				for (int occ = 0; occ < dim; occ++) {
					allValues.Clear ();
					foreach (CPLExpression arg in m_args) {
						allValues.Add (arg.Execute (occ));
					}
					m_delegate (allValues, m_returnValue[occ]);
				}
			} else {
				foreach (CPLExpression arg in m_args) {
					allValues.Add (arg.Execute());
				}
				m_delegate(allValues, m_returnValue);
			}
			return m_returnValue;
		}

		public override CPLValue
		Execute (int occurence)
		{
			ArrayList allValues = new ArrayList ();
			foreach (CPLExpression arg in m_args) {
				allValues.Add (arg.Execute (occurence));
			}
			m_delegate (allValues, m_returnValue[occurence]);
			return m_returnValue[occurence];
		}

		CPLValue
		PosStr (ArrayList values, CPLValue returnValue)
		{
			CPLValue str = values[0] as CPLValue;
			CPLValue sub = values[1] as CPLValue;
			// An NA text or search string yields -1 and a non-NA result, the same as not found.
			if ((str.NA == true) || (sub.NA == true)) {
				returnValue.NA = false;
				returnValue.CurrentValue[0] = -1;
			} else {
				// IndexOf is 0-based and adding 1 makes positions 1-based, e.g. "hello" and "ll"
				// give 2 and then 3, while not found stays -1.
				int pos = (str.CurrentValue[0] as string).IndexOf (sub.CurrentValue[0] as string);
				if (pos >= 0) {
					pos++;
				}
				returnValue.NA = false;
				returnValue.CurrentValue[0] = pos;
			}
			return returnValue;
		}

		CPLValue
		SubStr (ArrayList values, CPLValue returnValue)
		{
			CPLValue str = values[0] as CPLValue;
			CPLValue start = values[1] as CPLValue;
			CPLValue length = (values.Count > 2) ? values[2] as CPLValue : null;

			// Only the text and the start decide NA here; the length's flag is not checked.
			if ((str.NA == true) || (start.NA == true)) {
				returnValue.NA = true;
				returnValue.CurrentValue[0] = "";
			} else {
				string x = str.CurrentValue[0] as string;
				int s = (int)start.CurrentValue[0];
				// Without a length the rest of the text is taken: "hello" with start 2 gives l = 5
				// - 2 + 1 = 4 and Substring(1, 4) = "ello".
				int l = (length == null) ? x.Length - s + 1 : (int)length.CurrentValue[0];
				// Any range outside the text gives "" rather than throwing, e.g. "hello" with
				// start 4 and length 3 ends at 4 + 3 - 1 = 6 > 5.
				string res = ((s >= 1) && (s <= x.Length) && (l >= 0) && ((s + l - 1) <= x.Length))
							   ? x.Substring (s - 1, l)
							   : "";
				returnValue.CurrentValue[0] = res;
				// An empty result, whether from a bad range or a zero length, is marked NA.
				returnValue.NA = string.IsNullOrEmpty(res);
			}
			return returnValue;
		}

		CPLValue
		StrLen (ArrayList values, CPLValue returnValue)
		{
			CPLValue str = values[0] as CPLValue;
			returnValue.NA = false;
			// An NA text counts as length 0, and the result itself is never NA.
			returnValue.CurrentValue[0] = (!str.NA) ? (str.CurrentValue[0] as string).Length : 0;
			return returnValue;
		}

		public override uint
		GetDimension ()
		{
			// Before Build there is no result, so the function reports dimension 1.
			if (m_returnValue == null) {
				return 1;
			} else {
				return m_returnValue.Dimension;
			}
		}

		public override ECPLValueType
		GetValueType ()
		{
			if (m_returnValue == null) {
				return ECPLValueType.NONE;
			} else {
				return m_returnValue.ValueType;
			}
		}
	}
}
