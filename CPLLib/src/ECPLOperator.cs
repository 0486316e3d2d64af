/*
 * Lists plain assignment and the compound arithmetic assignment operators.
 */
namespace CPLLib {
	public enum ECPLOperator : short { ASSIGN, ADDANDASSING, SUBSTRACTANDASSIGN, MULTIPLYANDASSIGN, DIVIDEANDASSIGN }
}
