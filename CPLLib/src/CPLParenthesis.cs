namespace CPLLib
{
	/// <summary>
	/// Zbor parantezati
	/// </summary>
	public class CPLParenthesis : CPLExpression
	{
		/// <summary>
		/// Root of the enclosed expression; null until Parse succeeds, and the value, type and
		/// dimension members all delegate to it.
		/// </summary>
		CPLExpression m_root;
		/// <summary>
		/// Initializeaza un nou zbor
		/// </summary>
		/// <param name="script">scriptul proprietar</param>
		public CPLParenthesis(CPLScript script):base(script)
		{
		}
		/// <summary>
		/// Executa
		/// </summary>
		/// <returns></returns>
		public override CPLValue Execute()
		{
			return m_root.Execute();
		}
		/// <summary>
		/// Executa
		/// </summary>
		/// <returns></returns>
		public override CPLValue Execute(int occurence)
		{
			return m_root.Execute(occurence);
		}
		/// <summary>
		/// Parseaza un sir de tokenuri si creeaza un zbor
		/// </summary>
		/// <param name="tokenizer">tokenul</param>
		/// <returns>noul zbor</returns>
		public override CPLExpression Parse(CPLTokenizer tokenizer)
		{
			// The opening parenthesis has already been consumed by the caller, so parsing starts
			// at the inner expression.
			m_root = new CPLValueExpression(m_script);
			m_root = m_root.Parse(tokenizer);
			if(m_root == null)
				return null;
			// The inner expression must be followed directly by a closing parenthesis; anything
			// else is logged as unexpected and the whole group fails.
			CPLToken token = tokenizer.Next();
			if(token == null || token.type != ECPLTokenType.RPAREN)
			{
				m_script.LogError(ECPLParserError.UNEXPECTED);
				return null;
			}
			return this;
		}
		/// <summary>
		/// Construieste
		/// </summary>
		/// <returns></returns>
		public override CPLExpression Build()
		{
			// Nothing to build here because the inner CPLValueExpression.Parse has already called
			// Build on itself.
			return this;
		}
		/// <summary>
		/// Determina tipul valorii grupului
		/// </summary>
		/// <returns></returns>
		public override ECPLValueType GetValueType()
		{
			return m_root.GetValueType();
		}
		/// <summary>
		/// Dimensiunea grupului
		/// </summary>
		/// <returns></returns>
		public override uint GetDimension()
		{
			if(m_root == null)
				return 1;
			else
				return m_root.Dimension;
		}
		/// <summary>
		/// Verifies if the value of this expression can be read
		/// </summary>
		/// <returns></returns>
		protected override bool ReadAllowed()
		{
			if(m_root == null)
				return false;
			return m_root.IsReadAllowed;
		}
	}
}
