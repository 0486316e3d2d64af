/*
 * Defines the storage behind a script value: type, NA flag, value list, dimension and
 * per-occurrence children.
 */
using System.Collections;

namespace CPLLib
{
	public interface ICPLValue
	{
		ECPLValueType ValueType { get; }

		bool NA { get; set; }

		ArrayList CurrentValue { get; }

		uint Dimension { get; set; }

		ICPLValue GetOccurence (int index);

		bool IsReadOnly { get; }

		string ValueAsString { get; }

		void Init ();
	}
}
