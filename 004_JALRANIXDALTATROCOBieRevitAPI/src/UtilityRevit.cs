/*
 * Static helpers for a COBie export from Revit. They build a settings service over the document,
 * decide whether an element is exported from its flag parameters, and turn parameter values into
 * strings with unit conversion. ShouldElementExport recurses into the members of MEP systems, and
 * GetParamValue passes area, volume, length and currency values to GetConvertedUnit, which rounds
 * to four decimals. The class keeps no state, so each method works only on its arguments.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using static JALRANIX.DALTATRO.COBie.API.Enums;
using JALRANIX.DALTATRO.COBie.API.Localization;
using JALRANIX.DALTATRO.COBie.API.Services;
using JALRANIX.DALTATRO.COBie.API.Services.Implementation;
using JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation;
using DALTATRO.Common.RevitAPI;

namespace JALRANIX.DALTATRO.COBie.Revit.API;

public static class UtilityRevit
{
	/// <summary>
	/// Builds a new service graph on every call, throwing on a null document. One
	/// BuiltInCategoryService and one CategoryDataService instance are shared by the serializer,
	/// the parameter service and the default settings.
	/// </summary>
	public static ISettingsService GetDocumentRepository(Document doc)
	{
		if (doc is null) { throw new ArgumentNullException(nameof(doc)); }

		DataRepositoryExtensibleStorage dataRepository = new (doc);
		BuiltInCategoryService builtInCategoryService = new ();
		CategoryDataService categoryDataService = new (doc);
		XmlSerializer xmlSerializer = new (builtInCategoryService, categoryDataService);
		CategoryParameterDataService categoryParameterDataService = new (doc, builtInCategoryService);
		DefaultSettingsService defaultSettingsService = new (doc, categoryDataService);

		return new SettingsService(dataRepository, xmlSerializer, defaultSettingsService, categoryParameterDataService);
	}

public static bool ShouldElementExport(Element e, SettingManager settings, ParameterMap docParameterMap, bool ignoreSystemComponentState = false)
	{
		// Project information is exported unconditionally, before any flag lookup.
		if (e is ProjectInfo) { return true; }
		Parameter param = e.LookupParameter(docParameterMap.GetSingleParamName("COBie"));

		// When the element lacks the mapped "COBie" parameter, only the "COBie.Type" flag decides,
		// and the MEP system member check below is skipped.
		if (param is null)
		{
			param = e.LookupParameter(docParameterMap.GetSingleParamName("COBie.Type"));
			return param is not null && param.AsInteger() == 1;
		}

		// Non-system elements, or any element when the caller asks to ignore system state, export
		// exactly when the flag equals 1.
		if (e is not MEPSystem || ignoreSystemComponentState) { return param.AsInteger() == 1; }

		// Mechanical systems are judged by their duct network and piping systems by their piping
		// network; other MEP systems use their Elements set.
		IEnumerable<Element> elements =  e switch
		{
			MechanicalSystem mechanicalsystem => mechanicalsystem.DuctNetwork.Cast<Element>(),
			PipingSystem pipingsystem => pipingsystem.PipingNetwork.Cast<Element>(),
			_ => ((MEPSystem)e).Elements.Cast<Element>() ,
		};

		// A flagged system exports only if at least one member has a category whose name does not
		// contain the placeholder label (case-insensitive) and either ComponentsInSystems is on or
		// that member passes this check itself. An empty network therefore yields false.
		return param.AsInteger() == 1 &&
			   elements.FirstOrDefault(x => x.Category is not null
											&& !x.Category.Name.ToLower().Contains(CobieResources.Label_Placeholder.ToLower()) 
											&& (settings.ComponentsInSystems || ShouldElementExport(x, settings, docParameterMap, false))) is not null;
	}


	/// <summary>
	/// Picks a conversion by storage type. errorParams gathers the names of parameters with an
	/// unhandled storage type, each name added once.
	/// </summary>
	public static string GetParamValue(SettingManager settings, Parameter p, bool overrideZero, bool overrideNegative, string overrideValue, ref List<string> errorParams)
	{
		switch (p.StorageType)
		{
			case StorageType.String:
				return p.AsString();

			case StorageType.Double:
				double val;
				ForgeTypeId dataType = p.Definition.GetDataType();
				// These four specs honour the unit chosen in settings; any other spec is converted
				// to the document's display unit for that spec.
				if (dataType.TypeId == SpecTypeId.Area.TypeId)
				{
					val = GetConvertedUnit(UnitTypes.Area, p.AsDouble(), p.Element.Document, settings);
				}
				else if (dataType.TypeId == SpecTypeId.Volume.TypeId)
				{
					val = GetConvertedUnit(UnitTypes.Volume, p.AsDouble(), p.Element.Document, settings);
				}
				else if (dataType.TypeId == SpecTypeId.Length.TypeId)
				{
					val = GetConvertedUnit(UnitTypes.Linear, p.AsDouble(), p.Element.Document, settings);
				}
				else if (dataType.TypeId == SpecTypeId.Currency.TypeId)
				{
					val = GetConvertedUnit(UnitTypes.Currency, p.AsDouble(), p.Element.Document, settings);
				}
				else
				{
					try
					{
						val = UnitUtils.ConvertFromInternalUnits(p.AsDouble(), p.Element.Document.GetUnits().GetFormatOptions(dataType).GetUnitTypeId());
					}
					catch
					{
						// If the display-unit conversion throws, the raw internal value is
						// returned, and the zero and negative overrides are not applied.
						return p.AsDouble().ToString(CultureInfo.InvariantCulture);
					}
				}

				// Doubles count as zero within 0.0001, so a converted 0.00005 returns
				// overrideValue.
				if ((overrideNegative && val < 0) || (overrideZero && Math.Abs(val) < 0.0001))
				{
					return overrideValue;
				}

				return val.ToString(CultureInfo.InvariantCulture);

			case StorageType.ElementId:
				// A resolvable id yields the element's name; otherwise the id may still denote a
				// built-in category.
				Element e = p.Element.Document.GetElement(p.AsElementId());

				if (e is not null)
				{
					return e.Name;
				}
				else
				{
					ElementId idVal = p.AsElementId();
					// Returns empty for the invalid id or any number that is not a defined
					// built-in category.
					if (!ElementIdExtensions.IsBuiltInCategoryDefined(ElementIdExtensions.GetIdNumericValue(idVal))
						|| ElementIdExtensions.GetIdNumericValue(idVal) == ElementIdExtensions.GetIdNumericValue(ElementId.InvalidElementId))
					{
						return string.Empty;
					}
					return p.Element.Document.Settings.Categories[ElementIdExtensions.GetBuiltInCategoryObject(ElementIdExtensions.GetIdNumericValue(idVal))]?.Name ?? string.Empty;
				}

			case StorageType.Integer:
				int result = p.AsInteger();

				// Integers use exact comparison for the zero override.
				if ((overrideNegative && result < 0) || (overrideZero && result == 0)) { return overrideValue; }

				return result.ToString();

			default:
				if (!errorParams.Contains(p.Definition.Name)) { errorParams.Add(p.Definition.Name); }
				return string.Empty;
		}
	}

	/// <summary>
	/// An enum value not listed in an inner switch leaves the internal value unconverted, though it
	/// is still rounded.
	/// </summary>
	public static double GetConvertedUnit(UnitTypes uType, double val, Document revDoc, SettingManager settings)
	{
		double rtn = val;

		switch (uType)
		{
			case UnitTypes.Area:
				switch (settings.Area)
				{
					case AreaUnit.Default:
						rtn = UnitUtils.ConvertFromInternalUnits(val, revDoc.GetUnits().GetFormatOptions(SpecTypeId.Area).GetUnitTypeId());
						break;
					case AreaUnit.SqFt:
						rtn = UnitUtils.ConvertFromInternalUnits(val, UnitTypeId.SquareFeet);
						break;
					case AreaUnit.SqKm:
						// Square metres divided by 1,000,000 give square kilometres, e.g.
						// 2,500,000 becomes 2.5.
						rtn = (UnitUtils.ConvertFromInternalUnits(val, UnitTypeId.SquareMeters) / 1000000);
						break;
					case AreaUnit.SqMeter:
						rtn = UnitUtils.ConvertFromInternalUnits(val, UnitTypeId.SquareMeters);
						break;
					case AreaUnit.SqMi:
						// 27,878,400 is 5280 squared, the square feet in one square mile.
						rtn = (UnitUtils.ConvertFromInternalUnits(val, UnitTypeId.SquareFeet) / 27878400);
						break;
				}
				break;
			case UnitTypes.Currency:
				// Currency is not converted.
				rtn = val;
				break;
			case UnitTypes.Linear:
				switch (settings.Linear)
				{
					case LinearUnit.Default:
						rtn = UnitUtils.ConvertFromInternalUnits(val, revDoc.GetUnits().GetFormatOptions(SpecTypeId.Length).GetUnitTypeId());
						break;
					case LinearUnit.Foot:
						rtn = UnitUtils.ConvertFromInternalUnits(val, UnitTypeId.Feet);
						break;
					case LinearUnit.Inch:
						rtn = UnitUtils.ConvertFromInternalUnits(val, UnitTypeId.Inches);
						break;
					case LinearUnit.meter:
						rtn = UnitUtils.ConvertFromInternalUnits(val, UnitTypeId.Meters);
						break;
					case LinearUnit.mm:
						rtn = UnitUtils.ConvertFromInternalUnits(val, UnitTypeId.Millimeters);
						break;
				}
				break;
			case UnitTypes.Volume:
				switch (settings.Volume)
				{
					case VolumeUnit.Default:
						rtn = UnitUtils.ConvertFromInternalUnits(val, revDoc.GetUnits().GetFormatOptions(SpecTypeId.Volume).GetUnitTypeId());
						break;
					case VolumeUnit.CubicFeet:
						rtn = UnitUtils.ConvertFromInternalUnits(val, UnitTypeId.CubicFeet);
						break;
					case VolumeUnit.CubicMeter:
						rtn = UnitUtils.ConvertFromInternalUnits(val, UnitTypeId.CubicMeters);
						break;
				}
				break;
		}

		// Math.Round defaults to banker's rounding, so 1.234567 becomes 1.2346.
		return Math.Round(rtn, 4);
	}

}
