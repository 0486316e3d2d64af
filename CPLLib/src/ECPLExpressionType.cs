/*
 * Lists the kinds of expression node a parsed script can hold.
 */
namespace CPLLib {
	public enum ECPLExpressionType : short { NONE, BEGIN, END, BLOCK, COMMENT, NUMERICCONSTANT,
		STRINGCONSTANT, OPERATOR, VALUE, CONVERTER }
}
