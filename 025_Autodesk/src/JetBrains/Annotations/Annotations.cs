/*
 * Internal enums in the JetBrains.Annotations namespace; in the [Flags] enums, composite members
 * are bitwise ORs of the single-bit ones.
 */
using System;

namespace JetBrains.Annotations
{
    internal enum AssertionConditionType
    {
        IS_TRUE = 0,
        IS_FALSE = 1,
        IS_NULL = 2,
        IS_NOT_NULL = 3,
    }

    [Flags]
    internal enum CollectionAccessType
    {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        /// <summary>
        /// 6 sets the ModifyExistingContent bit (2) plus bit 4.
        /// </summary>
        UpdatedContent = 6,
    }

    [Flags]
    internal enum ImplicitUseKindFlags
    {
        /// <summary>
        /// 7 equals Access | Assign | InstantiatedWithFixedConstructorSignature (1|2|4).
        /// </summary>
        Default = 7,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8,
    }

    [Flags]
    internal enum ImplicitUseTargetFlags
    {
        Default = 1,
        Itself = 1,
        Members = 2,
        WithMembers = 3,
    }
}
