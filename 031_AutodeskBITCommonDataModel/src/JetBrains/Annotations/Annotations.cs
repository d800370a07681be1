/*
 * Declares internal marker attributes and flag enums in the JetBrains.Annotations namespace. Tools
 * can read them from compiled code, but nothing here acts on them. Most of the attributes have no
 * members, so placing one is the whole signal. A few store their constructor arguments in get-only
 * properties, with no checks. Each class is sealed and excluded from code coverage, and being
 * internal, none is visible outside this assembly. The nullable context lets string? and Type?
 * parameters accept null, and warning 1591 for missing XML docs is switched off across all of
 * them.
 */
#nullable enable
namespace JetBrains.Annotations {

#pragma warning disable 1591

    //Use this annotation for methods that terminate program executing (e.g. Environment.Exit method)
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Method)]
    [System.Obsolete("Use [ContractAnnotation('=> halt')] instead")]
    internal sealed class TerminatesProgramAttribute : System.Attribute {}

    /// <summary>
    /// Can be placed on methods only; it carries no data.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Method)]
    internal sealed class LinqTunnelAttribute : System.Attribute {}

    /// <summary>
    /// Can be placed on parameters only; it carries no data.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Parameter)]
    internal sealed class NoEnumerationAttribute : System.Attribute {}

    // Indicates that parameter is regular expression pattern
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Parameter)]
    internal sealed class RegexPatternAttribute : System.Attribute {}

    /// <summary>
    /// The four allowed targets are AttributeTargets flags OR-ed together, so one attribute covers
    /// classes, structs, enums and interfaces.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Struct |
                           System.AttributeTargets.Enum | System.AttributeTargets.Interface)]
    internal sealed class NoReorderAttribute : System.Attribute {}

    //XAML attributes

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Class)]
    internal sealed class XamlItemsControlAttribute : System.Attribute {}

    /// <summary>
    /// Property-level marker with no stored value, unlike the class-level XAML marker above it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Property)]
    internal sealed class XamlItemBindingOfItemsControlAttribute : System.Attribute {}

    /// <summary>
    /// AllowMultiple = true lets one class carry several of these, each recording its own tag name
    /// and control type pair.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class AspChildControlTypeAttribute : System.Attribute
    {
      /// <summary>
      /// Both arguments may be null under the nullable context and are stored exactly as passed.
      /// </summary>
      public AspChildControlTypeAttribute(string? tagName, System.Type? controlType)
      {
        TagName = tagName;
        ControlType = controlType;
      }

      public string? TagName { get; }
      public System.Type? ControlType { get; }
    }

    /// <summary>
    /// This and the next attribute have identical targets and no members, so a tool can tell them
    /// apart only by type.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Method | System.AttributeTargets.Property)]
    internal sealed class AspDataFieldAttribute : System.Attribute {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Method | System.AttributeTargets.Property)]
    internal sealed class AspDataFieldsAttribute : System.Attribute {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Property)]
    internal sealed class AspMethodPropertyAttribute : System.Attribute {}

    /// <summary>
    /// Repeatable on a class; each instance records one attribute name.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class AspRequiredAttributeAttribute : System.Attribute
    {
      /// <summary>
      /// Null is accepted and stored unchanged.
      /// </summary>
      public AspRequiredAttributeAttribute(string? attribute) => Attribute = attribute;

      public string? Attribute { get; }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Property)]
    internal sealed class AspTypePropertyAttribute : System.Attribute
    {
      /// <summary>
      /// The bool is fixed at construction and exposed read-only; there is no default, so every use
      /// must supply it.
      /// </summary>
      public AspTypePropertyAttribute(bool createConstructorReferences) => CreateConstructorReferences = createConstructorReferences;

      public bool CreateConstructorReferences { get; }
    }

    // Razor attributes

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal sealed class RazorImportNamespaceAttribute : System.Attribute
    {
      public RazorImportNamespaceAttribute(string name) => Name = name;

      public string Name { get; }
    }

    /// <summary>
    /// Assembly-level and repeatable like the other Razor attributes here; each instance holds one
    /// type string and one field name.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal sealed class RazorInjectionAttribute : System.Attribute
    {
      /// <summary>
      /// Both parameters are non-nullable strings, but the constructor does not check them.
      /// </summary>
      public RazorInjectionAttribute(string type, string fieldName)
      {
        Type = type;
        FieldName = fieldName;
      }

      public string Type { get; }
      public string FieldName { get; }
    }

    /// <summary>
    /// Each instance records one directive string; many may be applied to the same assembly.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal sealed class RazorDirectiveAttribute : System.Attribute
    {
      public RazorDirectiveAttribute(string directive) => Directive = directive;

      public string Directive { get; }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Method)]
    internal sealed class RazorHelperCommonAttribute : System.Attribute {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Property)]
    internal sealed class RazorLayoutAttribute : System.Attribute {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Method)]
    internal sealed class RazorWriteLiteralMethodAttribute : System.Attribute {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Method)]
    internal sealed class RazorWriteMethodAttribute : System.Attribute {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Parameter)]
    internal sealed class RazorWriteMethodParameterAttribute : System.Attribute {}

    // Indicates that the value of the marked element can never be null
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.Method | System.AttributeTargets.Parameter | System.AttributeTargets.Property |
      System.AttributeTargets.Delegate | System.AttributeTargets.Field | System.AttributeTargets.Event | System.AttributeTargets.Class |
      System.AttributeTargets.Interface | System.AttributeTargets.GenericParameter)]
    internal sealed class NotNullAttribute : System.Attribute {}

    // Indicates that the marked symbol is used implicitly (e.g. via reflection or serialization)
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.All)]
    internal sealed class UsedImplicitlyAttribute : System.Attribute
    {
      /// <summary>
      /// The constructor is the only one and requires a flags value, so this attribute cannot be
      /// applied without arguments.
      /// </summary>
      public UsedImplicitlyAttribute(ImplicitUseTargetFlags targetFlags) { TargetFlags = targetFlags; }

      public ImplicitUseTargetFlags TargetFlags { get; }
    }

    // Marks a publicly available API that should not be removed and so is treated as used
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.AttributeUsage(System.AttributeTargets.All, Inherited = false)]
    internal sealed class PublicAPIAttribute : System.Attribute {}

    /// <summary>
    /// Has no [Flags], so its values 0 to 3 are single choices rather than bits to combine.
    /// </summary>
    internal enum AssertionConditionType
    {
      IS_TRUE = 0,
      IS_FALSE = 1,
      IS_NULL = 2,
      IS_NOT_NULL = 3,
    }

    /// <summary>
    /// UpdatedContent is 2 | 4 = 6, so a value set to UpdatedContent also passes a HasFlag check
    /// for ModifyExistingContent.
    /// </summary>
    [System.Flags]
    internal enum CollectionAccessType
    {
      None = 0,
      Read = 1,
      ModifyExistingContent = 2,
      UpdatedContent = ModifyExistingContent | 4,
    }

    /// <summary>
    /// Default is declared before its parts but still resolves to 1 | 2 | 4 = 7;
    /// InstantiatedNoFixedConstructorSignature (8) is not part of it.
    /// </summary>
    [System.Flags]
    internal enum ImplicitUseKindFlags
    {
      Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
      Access = 1,
      Assign = 2,
      InstantiatedWithFixedConstructorSignature = 4,
      InstantiatedNoFixedConstructorSignature = 8,
    }

    /// <summary>
    /// Default equals Itself (1), and WithMembers is 1 | 2 = 3.
    /// </summary>
    [System.Flags]
    internal enum ImplicitUseTargetFlags
    {
      Default = Itself,
      Itself = 1,
      Members = 2,
      WithMembers = Itself | Members,
    }
#pragma warning restore 1591
}
