/*
 * Treats elements as equal when their element id numbers match, and hashes each one by that id
 * cast to int.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace DALTATRO.Common.RevitAPI;

public class ElementComparerID : IEqualityComparer<Element>
{
    public bool Equals(Element x, Element y)
    {
        return x?.Id.GetIdNumericValue() == y?.Id.GetIdNumericValue();
    }

    public int GetHashCode(Element obj)
    {
        return (int)obj.Id.GetIdNumericValue();
    }
}
