/*
 * Declares internal enums and attribute classes that only carry metadata. Each attribute either
 * stores its constructor argument in a read-only property or has no members, and none contains
 * logic. The flags enums combine bit values with bitwise OR.
 */
using System;

namespace JetBrains.Annotations;

enum AssertionConditionType
{
    IS_TRUE = 0,
    IS_FALSE = 1,
    IS_NULL = 2,
    IS_NOT_NULL = 3
}

[Flags]
enum CollectionAccessType
{
    None = 0,
    Read = 1,
    ModifyExistingContent = 2,
    /// <summary>
    /// Value 6 is ModifyExistingContent (2) plus bit 4, which no other member names, so
    /// UpdatedContent.HasFlag(ModifyExistingContent) is true.
    /// </summary>
    UpdatedContent = 6
}

[AttributeUsage(AttributeTargets.Property)]
sealed class AspTypePropertyAttribute : Attribute
{
    public AspTypePropertyAttribute(bool createConstructorReferences)
    {
        CreateConstructorReferences = createConstructorReferences;
    }

    public bool CreateConstructorReferences { get; }
}

[Flags]
enum ImplicitUseKindFlags
{
    /// <summary>
    /// Default is 7, which is Access (1) | Assign (2) | InstantiatedWithFixedConstructorSignature
    /// (4); it leaves out bit 8.
    /// </summary>
    Default = 7,
    Access = 1,
    Assign = 2,
    InstantiatedWithFixedConstructorSignature = 4,
    InstantiatedNoFixedConstructorSignature = 8
}

[Flags]
enum ImplicitUseTargetFlags
{
    /// <summary>
    /// Default and Itself share value 1, and WithMembers (3) is Itself | Members, so these names
    /// are aliases for the same bits.
    /// </summary>
    Default = 1,
    Itself = 1,
    Members = 2,
    WithMembers = 3
}

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
sealed class RazorImportNamespaceAttribute : Attribute
{
    public RazorImportNamespaceAttribute(string name)
    {
        Name = name;
    }

    public string Name { get; }
}

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
sealed class RazorDirectiveAttribute : Attribute
{
    public RazorDirectiveAttribute(string directive)
    {
        Directive = directive;
    }

    public string Directive { get; }
}

[AttributeUsage(AttributeTargets.Method)]
sealed class RazorHelperCommonAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Property)]
sealed class RazorLayoutAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Method)]
sealed class RazorWriteLiteralMethodAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Method)]
sealed class RazorWriteMethodAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Parameter)]
sealed class RazorWriteMethodParameterAttribute : Attribute
{
}
