/*
 * Treats categories as equal when their element id numbers match, and hashes each one by that id
 * cast to int.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace DALTATRO.Common.RevitAPI;

public class CategoryComparerId : IEqualityComparer<Category>
{
    public bool Equals(Category x, Category y)
    {
        return x?.Id.GetIdNumericValue() == y?.Id.GetIdNumericValue();
    }

    public int GetHashCode(Category obj)
    {
        return (int)obj.Id.GetIdNumericValue();
    }
}
