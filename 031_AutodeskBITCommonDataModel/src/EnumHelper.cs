/*
 * Finds the first attribute of type T placed on the enum member that a value names, and returns
 * null if that member has none.
 */
using System;
using System.Reflection;

namespace Autodesk.BIT.Common.DataModel
{
    public static class EnumHelper
    {
        public static T GetAttributeOfType<T>(this Enum enumVal) where T : Attribute
        {
            var type = enumVal.GetType();
            var memInfo = type.GetMember(enumVal.ToString());
            // The member is looked up by the value's name, so the value must name a single
            // declared member; inherited attributes are not searched.
            var attributes = memInfo[0].GetCustomAttributes(typeof(T), false);
            return (attributes.Length == 0 ? null : (T) attributes[0]);
        }
    }
}
