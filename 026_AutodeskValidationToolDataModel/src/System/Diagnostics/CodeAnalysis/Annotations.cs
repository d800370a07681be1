// ReSharper disable all
using System;

namespace System.Diagnostics.CodeAnalysis
{
  /// <summary>
  /// Indicates that a method don't return (it always throws).
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [AttributeUsage(AttributeTargets.Method, Inherited = false)]
  internal sealed class DoesNotReturnAttribute : Attribute
  {
  }
}

namespace JetBrains.Annotations
{
  /// <summary>
  /// Indicates that the marked method builds string by format pattern and (optional) arguments.
  /// Parameter, which contains format string, should be given in constructor. The format string
  /// should be in <see cref="string.Format(IFormatProvider,string,object[])"/>-like form.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor |
    AttributeTargets.Property | AttributeTargets.Delegate)]
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal sealed class StringFormatMethodAttribute : Attribute
  {
    public StringFormatMethodAttribute(string formatParameterName)
    {
      FormatParameterName = formatParameterName;
    }

    public string FormatParameterName { get; private set; }
  }

  /// <summary>
  /// For a parameter that is expected to be one of the limited set of values.
  /// Specify fields of which type should be used as values for this parameter.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = true)]
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal sealed class ValueProviderAttribute : Attribute
  {
    public ValueProviderAttribute(string name)
    {
      Name = name;
    }

    public string Name { get; private set; }
  }

  [AttributeUsage(AttributeTargets.Parameter)]
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal sealed class InvokerParameterNameAttribute : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Method)]
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
  {
    public NotifyPropertyChangedInvocatorAttribute()
    {
    }

    public NotifyPropertyChangedInvocatorAttribute(string parameterName)
    {
      ParameterName = parameterName;
    }

    public string ParameterName { get; private set; }
  }

  /// <summary>
  /// Indicates that marked element should be localized or not.
  /// </summary>
  [AttributeUsage(AttributeTargets.All)]
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal sealed class LocalizationRequiredAttribute : Attribute
  {
    public LocalizationRequiredAttribute() : this(true)
    {
    }

    public LocalizationRequiredAttribute(bool required)
    {
      Required = required;
    }

    public bool Required { get; private set; }
  }

  /// <summary>
  /// Indicates that the value of the marked type (or its derivatives)
  /// cannot be compared using '==' or '!=' operators and <c>Equals()</c>
  /// should be used instead. However, using '==' or '!=' for comparison
  /// with <c>null</c> is always permitted.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface)]
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal sealed class CannotApplyEqualityOperatorAttribute : Attribute
  {
  }

  /// <summary>
  /// Indicates that the marked type could only be a type assignable to a specified class,
  /// or multiple classes.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [BaseTypeRequired(typeof(Attribute))]
  internal sealed class BaseTypeRequiredAttribute : Attribute
  {
    public BaseTypeRequiredAttribute(Type baseType)
    {
      BaseType = baseType;
    }

    public Type BaseType { get; private set; }
  }

  /// <summary>
  /// Indicates that the marked symbol is used implicitly (e.g. via reflection, in external library),
  /// so this symbol will not be marked as unused (as well by other usage inspections).
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [AttributeUsage(AttributeTargets.All)]
  internal sealed class UsedImplicitlyAttribute : Attribute
  {
    public UsedImplicitlyAttribute(ImplicitUseTargetFlags targetFlags)
    {
      TargetFlags = targetFlags;
    }

    public ImplicitUseTargetFlags TargetFlags { get; private set; }
  }

  /// <summary>
  /// Should be used on attributes and causes ReSharper to not mark symbols marked with such attributes
  /// as unused (as well as by other usage inspections).
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [AttributeUsage(AttributeTargets.Class | AttributeTargets.GenericParameter)]
  internal sealed class MeansImplicitUseAttribute : Attribute
  {
    public MeansImplicitUseAttribute(ImplicitUseTargetFlags targetFlags)
    {
      TargetFlags = targetFlags;
    }

    public ImplicitUseTargetFlags TargetFlags { get; private set; }
  }

  /// <summary>
  /// Specify what is considered used implicitly when marked with <see cref="MeansImplicitUseAttribute"/>
  /// or <see cref="UsedImplicitlyAttribute"/>.
  /// </summary>
  [Flags]
  internal enum ImplicitUseTargetFlags
  {
    Default = Itself,
    Itself = 1,
    /// <summary>Members of entity marked with attribute are considered used.</summary>
    Members = 2,
    /// <summary>Entity marked with attribute and all its members considered used.</summary>
    WithMembers = Itself | Members
  }

  /// <summary>
  /// Indicates that the marked symbol is used implicitly (e.g. via reflection, in external library),
  /// so this symbol will not be marked as unused (as well by other usage inspections).
  /// </summary>
  [MeansImplicitUse(ImplicitUseTargetFlags.WithMembers)]
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal sealed class PublicAPIAttribute : Attribute
  {
    public PublicAPIAttribute()
    {
    }

    public PublicAPIAttribute(string comment)
    {
      Comment = comment;
    }

    public string Comment { get; private set; }
  }

  /// <summary>
  /// Indicates that the parameter is an instant handle to use for example in <c>lock</c>
  /// statement.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal sealed class InstantHandleAttribute : Attribute
  {
  }

  /// <summary>
  /// Indicates that a method is pure (no side effects).
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal sealed class PureAttribute : Attribute
  {
  }

  /// <summary>
  /// Indicates that the return value of a method invocation must be used.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal sealed class MustUseReturnValueAttribute : Attribute
  {
    public MustUseReturnValueAttribute()
    {
    }

    public MustUseReturnValueAttribute(string justification)
    {
      Justification = justification;
    }

    public string Justification { get; private set; }
  }

  /// <summary>
  /// Rider-compatible implementation of the source template
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [AttributeUsage(AttributeTargets.Method)]
  internal sealed class SourceTemplateAttribute : Attribute
  {
    public SourceTemplateAttribute()
    {
    }
  }

  /// <summary>
  /// Rider-compatible implementation of the macro attribute
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, AllowMultiple = true)]
  internal sealed class MacroAttribute : Attribute
  {
    public string Expression { get; set; }
    public int Editable { get; set; }
    public string Target { get; set; }
  }

  /// <summary>
  /// Rider-compatible implementation of the AspMvcAreMasterLocationFormat attribute
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
  internal sealed class AspMvcAreaMasterLocationFormatAttribute : Attribute
  {
    public AspMvcAreaMasterLocationFormatAttribute(string format)
    {
      Format = format;
    }
    public string Format { get; }
  }
}
