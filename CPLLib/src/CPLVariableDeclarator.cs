/*
 * Parses a declaration made of one value type followed by a comma-separated list of names. Each
 * name may have an optional [size] and an optional = initializer. Each variable is added to the
 * script as soon as its name is read. Initializers become assignment expressions stored in
 * m_expressions, which Execute runs in declaration order before returning null.
 */
using System;
using System.Collections;

namespace CPLLib
{
	/// <summary>
	/// Declarator de variabiele
	/// </summary>
	public class CPLVariableDeclarator:CPLExpression
	{
		ArrayList m_expressions = new ArrayList();
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="script"></param>
		public CPLVariableDeclarator(CPLScript script):base(script, ECPLExpressionType.NONE)
		{
		}
		/// <summary>
		/// Parsarea declararii unei variable
		/// </summary>
		/// <param name="tokenizer"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		private bool ParseVariableDeclaration(CPLTokenizer tokenizer, ECPLValueType type)
		{
			//variable name
			CPLToken token = tokenizer.Next();
			// The name must be a KEYWORD token that is not a reserved keyword, and must not
			// already be defined in the local scope.
			if(!(token.type == ECPLTokenType.KEYWORD) | CPLKeywords.IsKeyword(token.value))
			{
				m_script.LogError(ECPLParserError.UNEXPECTED);
				tokenizer.PushBack(token);
				return false;
			}
			if(m_script.IsVariableLocallyDefined(token.value))
			{
				m_script.LogError(ECPLParserError.DUPLICATEID);
				tokenizer.PushBack(token);
				return false;
			}
			CPLVariable variable = new CPLVariable(m_script, token.value, type);
			// The variable is registered before its size and initializer are parsed, so it stays
			// registered even when a later step fails.
			m_script.AddVariable(variable);
			token = tokenizer.Next();
			//dimension
			if(token != null && token.type == ECPLTokenType.LSB)
			{
				token = tokenizer.Next();
				if(token == null || token.type != ECPLTokenType.SIMPLECONSTANT)
				{
					m_script.LogError(ECPLParserError.UNEXPECTED);
					return false;
				}
				// A size such as x[3] sets Dimension to 3; only a SIMPLECONSTANT is accepted as
				// size.
				variable.Dimension = Convert.ToUInt32(token.value);
				token = tokenizer.Next();
				if(token == null || token.type != ECPLTokenType.RSB)
				{
					m_script.LogError(ECPLParserError.UNEXPECTED);
					return false;
				}
				token = tokenizer.Next();
			}

			// Without '=', the token read is pushed back and no assignment is stored for this
			// variable.
			if(token!= null && token.type == ECPLTokenType.OPERATOR && token.value.Equals("="))
			{
				CPLValueExpression initializer = new CPLValueExpression(m_script);
				//value
				initializer = (CPLValueExpression)initializer.Parse(tokenizer);
				if(initializer != null)
				{
					CPLAssignOperator assignOp = new CPLAssignOperator(
						m_script, "=", variable.Value, initializer);
					if(assignOp.Build() != null)
						m_expressions.Add(assignOp);
					else
						return false;
				}
				else
				{
					m_script.LogError(ECPLParserError.UNEXPECTED);
					return false;
				}
			}
			else
				tokenizer.PushBack(token);
			return true;
		}
		/// <summary>
		/// Parsarea
		/// </summary>
		/// <param name="tokenizer"></param>
		/// <returns></returns>
		public override CPLExpression Parse(CPLTokenizer tokenizer)
		{
			//parse type
			ECPLValueType type = CPLValue.GetCPLType(tokenizer.Next().value);
			// The type comes from the first token. A word that is not a value type gives null, and
			// that token stays consumed.
			if(type == ECPLValueType.NONE)
				return null;
			//variables list 
			do
			{
				// The list ends at the first failed declaration or at any token other than a comma
				// (SEMI). Parse returns this in either case.
				if(!ParseVariableDeclaration(tokenizer, type))
					break;
				//test list continuation
				CPLToken token = tokenizer.Next();
				if (token == null || token.type != ECPLTokenType.SEMI)
				{
					tokenizer.PushBack(token);
					break;
				}
			}
			while(true);
			return this;
		}
		/// <summary>
		/// Executa
		/// </summary>
		/// <returns></returns>
		public override CPLValue Execute()
		{
			foreach(Object o in m_expressions)
				((CPLExpression)o).Execute();
			return null;
		}
		/// <summary>
		/// Executa
		/// </summary>
		/// <returns></returns>
		public override CPLValue Execute(int occurence)
		{
			foreach(Object o in m_expressions)
				((CPLExpression)o).Execute(occurence);
			return null;
		}
		/// <summary>
		/// Verifies if the value of this expression can be read
		/// </summary>
		/// <returns></returns>
		protected override bool ReadAllowed()
		{
			return false;
		}
	}
}
