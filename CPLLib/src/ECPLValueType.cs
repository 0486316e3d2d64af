/*
 * Lists the five value types, with NONE for a missing or unknown type.
 */
namespace CPLLib {
	public enum ECPLValueType : short { NONE, SIMPLE, QUANTITY, MULTIPLE, TEXT, LOGICAL }
}
