using System;
using System.Collections.Generic;

namespace JALRANIX.DALTATRO.Common.API.DataModel
{
    /// <summary>
    /// A class representing a Built-In-Parameter-Group, which is how Revit names collections of like Parameters - some of which are used by Revit itself, and some of which visible to users in Revit's ParameterBinding UI.
    /// </summary>
    public class RevitParameterGroupData
    {
        /// <summary>
        /// Gets the Id for this Group.
        /// </summary>
        public string Id { get; }
        /// <summary>
        /// Gets or sets the Name that users will see in Revit's User Interface.
        /// </summary>
        public string DisplayName { get; set; }
        /// <summary>
        /// Whether this is one of the Groups that the user can use when creating Shared Parameters.
        /// </summary>
        public bool UiVisible { get; }
        /// <summary>
        /// The list of Revit versions that this group is available in.
        /// </summary>
        public List<int> SupportedRevitVersions { get; }
        /// <summary>
        /// The main constructor for the Built-In-Parameter-Group.
        /// </summary>
        /// <param name="id">The Id of the group.</param>
        /// <param name="displayName">The name displayed to the user/in Revit UI.</param>
        /// <param name="uiVisible">Whether the group is visible to users.</param>
        /// <exception cref="ArgumentNullException">
        /// id
        /// or
        /// displayName
        /// </exception>
        public RevitParameterGroupData(string id, string displayName, bool uiVisible)
        {
            // Id and display name are required non-null; the supported-version list starts empty.
            Id = id ?? throw new ArgumentNullException(nameof(id));
            DisplayName = displayName ?? throw new ArgumentNullException(nameof(displayName));
            UiVisible = uiVisible;
            SupportedRevitVersions = new List<int>();
        }

        /// <summary>
        /// A fresh "Other" group is made on each call; its Id is the literal string "null", not a
        /// null reference.
        /// </summary>
        public static RevitParameterGroupData GetOtherGroup()
        {
            return new RevitParameterGroupData("null", "Other", true);
        }
    }
}
