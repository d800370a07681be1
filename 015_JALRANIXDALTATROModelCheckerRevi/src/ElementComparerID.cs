#pragma warning disable SA1401

#pragma warning restore SA1516
#pragma warning restore SA1600
#pragma warning restore SA1623

namespace JALRANIX.DALTATRO.ModelChecker.Revit.API
{
    using System.Collections.Generic;

    using Autodesk.Revit.DB;

    using DALTATRO.Common.RevitAPI;

    /// <summary>
    /// Element comparer overriding the default equals behaviour.
    /// </summary>
    internal class ElementComparerID : IEqualityComparer<Element>
    {
        /// <summary>
        ///     Compares two Elements by their element id and
        ///     returns true or false.
        /// </summary>
        /// <param name="x"> The X Element to evaluate. </param>
        /// <param name="y"> The Y Element to evaluate. </param>
        /// <returns>A bool indicating if the two elements are equal or not</returns>
        public bool Equals(Element x, Element y)
        {
            // A null element yields a null id, so two nulls compare equal and a null never equals
            // a non-null element.
            long? id1 = x?.Id.GetIdNumericValue();
            long? id2 = y?.Id.GetIdNumericValue();

            return id1 == id2;
        }

        /// <summary>
        ///     Gets the hash code
        /// </summary>
        /// <param name="obj"> Gets the hashcode</param>
        /// <returns>The hash code for the element</returns>
        public int GetHashCode(Element obj)
        {
            // Throws on a null element; ids beyond the int range are truncated by the cast, which
            // only affects bucket spread, not equality.
            return (int)obj.Id.GetIdNumericValue();
        }
    }
}
