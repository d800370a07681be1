using System;
using System.Collections.Generic;
using System.Globalization;
using JALRANIX.DALTATRO.Common.API.Enums;

namespace JALRANIX.DALTATRO.Common.API.DataModel
{
	/// <summary>
	/// A class representing a Built-In-Category, which is the Revit equivalent of a Category (e.g. Walls or Doors).
	/// </summary>
	public class BicData
	{
		/// <summary>
		/// Gets the Id of the Built-In-Category.
		/// </summary>
		public long Id { get; }
		/// <summary>
		/// Gets or sets the chosen Type of Built-In-Category.
		/// </summary>
		public string BicEnumValue { get; set; }
		/// <summary>
		/// Gets or sets the Display name for the Built-In-Category.
		/// </summary>
		public string DisplayName { get; set; }
		/// <summary>
		/// Whether Parameters are capable of binding to an instance of elements on this Category.
		/// </summary>
		public bool InstanceBindCapable { get; set; }
		/// <summary>
		/// Whether Parameters are capable of binding to the type of elements on this Category.
		/// </summary>
		public bool TypeBindCapable { get; set; }
		/// <summary>
		/// Whether the user is allowed to bind existing parameters to this Category - necessary for certain situations where data integrity would suffer from allowing the user to do this.
		/// </summary>
		public bool AllowBoundParameters { get; set; }
		/// <summary>
		/// The list of Revit versions that this Built-In-Category is valid for.
		/// </summary>
		public List<int> SupportedRevitVersions { get; }
		/// <summary>
		/// The list of disciplines that apply to this Built-In-Category (according to the retrieved data).
		/// </summary>
		public List<CategoryDisciplines> Disciplines { get; }
		/// <summary>
		/// The Id of the Built-In-Category designated as parent of this one.
		/// </summary>
		public long Parent { get; set; }
		/// <summary>
		/// Whether this is an Annotation Category.
		/// </summary>
		public bool IsAnnotative { get; set; }
		/// <summary>
		/// Whether this Category solely defined levels/grids on the project (e. g. excluded from COBie).
		/// </summary>
		public bool IsDatum { get; set; }
		/// <summary>
		/// Whether this category describes a (2D) view.
		/// </summary>
		public bool IsView { get; set; }
		/// <summary>
		/// Dictionary containing [language code] + name entries.
		/// </summary>
		public Dictionary<string, string> LanguageReference { get; }
		/// <summary>
		/// Looks up the two-letter UI language in lower case (for example "de"); if no entry
		/// exists, it falls back to DisplayName.
		/// </summary>
		public string LocalizedDisplayName
		{
			get
			{
				// LanguageReference keys must be stored in lower case, or this lookup will not
				// find them.
				if (!LanguageReference.TryGetValue(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower(), out var value))
				{
					return DisplayName;
				}
				return value;
			}
		}
		/// <summary>
		/// Main constructor for the Built-In-Category DataModel.
		/// </summary>
		/// <param name="id">Id of the Built-In-Category.</param>
		/// <param name="displayName">Display name for the Built-In-Category.</param>
		/// <exception cref="ArgumentNullException">
		/// displayName
		/// </exception>
		public BicData(long id, string displayName)
		{
			// Id has no range check; only displayName is required to be non-null.
			Id = id;
			DisplayName = displayName ?? throw new ArgumentNullException(nameof(displayName));
			InstanceBindCapable = true;
			// New categories allow both instance and type binding until a caller restricts them.
			TypeBindCapable = true;
			SupportedRevitVersions = new List<int>();
			Disciplines = new List<CategoryDisciplines>();
			// -1 means no parent category.
			Parent = -1;
			LanguageReference = new Dictionary<string, string>();
		}
	}
}
