/*
 * Compares Revit materials by the numeric value of their element ids, so materials with the same
 * id count as equal.
 */
using DALTATRO.Common.RevitAPI;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.API
{
	/// <summary>
	/// 材料比较器
	/// </summary>
	class MatCompare : System.Collections.Generic.IEqualityComparer<Autodesk.Revit.DB.Material>
	{
		public bool Equals(Autodesk.Revit.DB.Material x, Autodesk.Revit.DB.Material y)
		{
			// Two nulls compare equal, while a null against a non-null material does not.
			if (x?.Id.GetIdNumericValue() == y?.Id.GetIdNumericValue()) return true;
			else return false;
		}
		public int GetHashCode(Autodesk.Revit.DB.Material obj)
		{
			// A null material hashes to 0, which matches Equals treating two nulls as equal.
			return obj?.Id.GetIdNumericValue().GetHashCode() ?? 0;
		}
	}
}
