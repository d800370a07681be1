using System;
using System.ComponentModel;

namespace JALRANIX.DALTATRO.Common.API.DataModel
{
    /// <summary>
    /// A class representing a Parameter that is part of a Family Type.
    /// </summary>
    public class FamilyParameterSetting : NotifyBase
    {
        /// <summary>
        /// Both names are required non-null, although TypeName may be empty or whitespace.
        /// </summary>
        public string        FamilyName     { get; }
        public string        TypeName       { get; }
        /// <summary>
        /// If TypeName is blank, the family name is shown instead, so a row always gets a label.
        /// </summary>
        public string        TypeNameDisplay
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(TypeName))
                {
                    return TypeName;
                }

                return FamilyName;
            }
        }
        /// <summary>
        /// The parameter setting this entry wraps; Name, Description and Instance are read through
        /// it.
        /// </summary>
        public ParameterSetting ParameterSetting    { get; }


        #region Delegates
        public string Name => ParameterSetting.Name;
        public string Description => ParameterSetting.Description;
        public bool Instance => ParameterSetting.Instance;
        #endregion

        /// <summary>
        /// A constructor for Family ParameterSettings
        /// </summary>
        /// <param name="familyName">Family Name</param>
        /// <param name="typeName">Type Name</param>
        /// <param name="parameterSetting">Shared Parameter Data.</param>
        /// <exception cref="ArgumentNullException">
        /// familyName
        /// or
        /// typeName
        /// or
        /// parameterSetting
        /// </exception>
        public FamilyParameterSetting(string familyName, string typeName, ParameterSetting parameterSetting)
        {
            FamilyName = familyName ?? throw new ArgumentNullException(nameof(familyName));
            TypeName = typeName ?? throw new ArgumentNullException(nameof(typeName));
            ParameterSetting = parameterSetting ?? throw new ArgumentNullException(nameof(parameterSetting));
        }
        /// <summary>
        /// Takes a shallow copy of the base setting, so changing Value and similar fields on one
        /// family type doesn't change the base. Reference members such as Categories, UnitOptions
        /// and Parameter stay shared.
        /// </summary>
        public static FamilyParameterSetting GetFamilyParameterSetting(string familyName, string typeName, ParameterSetting baseParameterSetting)
        {
            var newParameterSetting = baseParameterSetting.ShallowClone();
            return new FamilyParameterSetting(familyName, typeName, newParameterSetting);
        }
    }
}
