/*
 * Lists the keywords of the script language, ending with UNKNOWN.
 */
namespace CPLLib
{
	public enum ECPLKeyword : short { BEGIN, END, NA, TRUE, FALSE, FSETWRITER, WRITE,
		IND, PROCNAME, DEBUG, VAR, MFUNCTION, IF, ELSE, FOR, BREAK, CONTINUE, EXIT,
		STOP, RESET, FWRITE, SFUNCTION, UNKNOWN }
}
