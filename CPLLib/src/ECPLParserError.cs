/*
 * Lists the error kinds the script parser can report.
 */
namespace CPLLib
{
	public enum ECPLParserError : short { UNEXPECTED, DUPLICATEID, INVALIDOPERAND,
		OPERANDCANNOTBEREAD, INVALIDOPERANDSNUMBER, INVALIDPARAMETERS }
}
