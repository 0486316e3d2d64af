/*
 * Lists the token kinds a script is split into, including brackets and constants.
 */
namespace CPLLib {
	public enum ECPLTokenType : short { LBLOCK, RBLOCK, INLINECOMMENT, COMMENT, LPAREN, RPAREN,
		LSB, RSB, SEMI, COMMA, STRINGCONSTANT, SIMPLECONSTANT, QUANTITYCONSTANT,
		OPERATOR, KEYWORD }
}
