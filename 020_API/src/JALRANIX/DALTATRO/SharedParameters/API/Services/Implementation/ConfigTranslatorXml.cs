/*
 * Converts a shared parameter configuration to an XML document and back, so both methods must
 * agree on the element and attribute names held in the constants. TranslateConfiguration writes a
 * SharedParametersConfig root carrying the configuration's descriptive attributes, then a
 * Parameters element with one Parameter element per setting, each holding a Categories child that
 * lists its categories. ParseConfiguration reads the same layout back. It rebuilds shared
 * parameter groups, resolves the stored Revit parameter group through the group service and
 * matches categories against the built-in category repository. The group text written by
 * GetStorageValue is the text that GetLatestId must resolve when reading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.SharedParameters.API.DataModel;

namespace JALRANIX.DALTATRO.SharedParameters.API.Services.Implementation;

public class ConfigTranslatorXml : IConfigurationTranslator
{
	/// <summary>
	/// Converts Revit parameter group ids to the stored GroupUnder text and back, and lists the
	/// groups that a parsed id must match.
	/// </summary>
	private readonly IRevitParameterGroupService _revitParameterGroupService;
	/// <summary>
	/// Supplies the known built-in categories that parsed category ids are matched against.
	/// </summary>
	private readonly IBuiltInCategoryRepository _builtCategoryRepository;

	/// <summary>
	/// Element names shared by writer and reader; renaming one makes existing XML unreadable by
	/// this class.
	/// </summary>
	private const string _ndNameParameters = "Parameters";
	private const string _ndNameParameter = "Parameter";
	private const string _ndNameCategory = "Category";
	private const string _ndNameCategories = "Categories";

	/// <summary>
	/// Root attribute names used by the parser; the writer uses the literals "Name" and
	/// "Description" instead, so changing only these constants breaks the round trip.
	/// </summary>
	private const string _atNameTitle = "Name";
	private const string _atNameAuthor = "Author";
	private const string _atNameDescription = "Description";
	private const string _atNameImagePath = "Image";

	/// <summary>
	/// Per-parameter attribute names; attributes read with bool.Parse or Enum.Parse must hold the
	/// ToString text written for them.
	/// </summary>
	private const string _atSpGuid = "GUID";
	private const string _atSpName = "Name";
	private const string _atSpGroup = "Group";
	private const string _atSpType = "Type";
	private const string _atSpUnitType = "UnitType";
	private const string _atSpUnitTypeDisplay = "UnitTypeDisplay";
	private const string _atSpDescription = "Description";
	private const string _atSpInstance = "IsInstance";
	private const string _atSpGroupUnder = "GroupUnder";
	private const string _atSpAlignGroups = "AlignGroupValues";
	private const string _atUserModifiable = "UserModifiable";
	private const string _atHideWhenNoValue = "HideWhenNoValue";

	private const string _atCategoryId = "ID";
	private const string _atCategoryName = "Name";

	/// <summary>
	/// Both services are required, so a null one fails here rather than on the first translate or
	/// parse.
	/// </summary>
	public ConfigTranslatorXml(
		IRevitParameterGroupService revitParameterGroupService,
		IBuiltInCategoryRepository builtCategoryRepository)
	{
		_revitParameterGroupService =
			revitParameterGroupService ?? throw new ArgumentNullException(nameof(revitParameterGroupService));
		_builtCategoryRepository =
			builtCategoryRepository ?? throw new ArgumentNullException(nameof(builtCategoryRepository));
	}

	/// <summary>
	/// Builds the whole document in memory and returns it as indented text; empty collections still
	/// produce an empty Parameters or Categories element.
	/// </summary>
	public string TranslateConfiguration(SharedParameterConfiguration config)
	{
		if (config == null)
		{
			throw new ArgumentNullException(nameof(config));
		}

		var document = new XmlDocument();
		var declaration = document.CreateXmlDeclaration("1.0", "UTF-8", "yes");
		document.AppendChild(declaration);

		//Root element
		XmlNode root = document.CreateElement("SharedParametersConfig");
		var attrVersion = document.CreateAttribute("Version");
		var version = new Version(ThisAssembly.AssemblyFileVersion);
		attrVersion.Value = $"{version.Major}.{version.Minor}";
		if (root.Attributes == null)
		{
			throw new InvalidOperationException("Root element attributes were null");
		}

		root.Attributes.Append(attrVersion);

		var attrTitle = document.CreateAttribute("Name");
		attrTitle.Value = config.Title;
		root.Attributes.Append(attrTitle);

		var attrAuthor = document.CreateAttribute(_atNameAuthor);
		attrAuthor.Value = config.Author;
		root.Attributes.Append(attrAuthor);

		var attrDescription = document.CreateAttribute("Description");
		attrDescription.Value = config.Description;
		root.Attributes.Append(attrDescription);

		var attrImagePath = document.CreateAttribute(_atNameImagePath);
		attrImagePath.Value = config.ImagePath;
		root.Attributes.Append(attrImagePath);

		//Parameter container
		var parameters = document.CreateElement(_ndNameParameters);

		//Parameters
		foreach (var parameterData in config.Parameters)
		{
			var parameter = document.CreateElement(_ndNameParameter);

			// Booleans and the parameter type are written with ToString, giving text such as True
			// or an enum member name, which ParseConfiguration reads back with bool.Parse and
			// Enum.Parse.
			XmlUtility.AddXmlAttribute(parameter, _atSpGuid, parameterData.Parameter.Id.ToString());
			XmlUtility.AddXmlAttribute(parameter, _atSpName, parameterData.Parameter.Name);
			XmlUtility.AddXmlAttribute(parameter, _atSpGroup, parameterData.Parameter.SharedParameterGroupName);
			XmlUtility.AddXmlAttribute(parameter, _atSpType, parameterData.Parameter.ParameterType.ToString());
			XmlUtility.AddXmlAttribute(parameter, _atSpUnitType, parameterData.Parameter.UnitTypeEnumValue);
			XmlUtility.AddXmlAttribute(parameter, _atSpUnitTypeDisplay, parameterData.Parameter.UnitTypeDisplayName);
			XmlUtility.AddXmlAttribute(parameter, _atSpDescription, parameterData.Parameter.Description);
			XmlUtility.AddXmlAttribute(parameter, _atSpInstance, parameterData.Instance.ToString());
			// A null RevitParameterGroup passes a null id to the group service, which decides the
			// stored text; on reading, GetLatestId must map that text to an id present in
			// GetAllGroups or parsing fails.
			XmlUtility.AddXmlAttribute(parameter, _atSpGroupUnder,
				_revitParameterGroupService.GetStorageValue(parameterData.RevitParameterGroup?.Id));
			XmlUtility.AddXmlAttribute(parameter, _atSpAlignGroups, parameterData.AlignGroups.ToString());
			XmlUtility.AddXmlAttribute(parameter, _atUserModifiable, parameterData.Parameter.UserModifiable.ToString());
			XmlUtility.AddXmlAttribute(parameter, _atHideWhenNoValue, parameterData.Parameter.HideWhenNoValue.ToString());

			// Add categories
			var categories = document.CreateElement(_ndNameCategories);
			foreach (var bic in parameterData.Categories)
			{
				var category = document.CreateElement(_ndNameCategory);
				XmlUtility.AddXmlAttribute(category, _atCategoryId, bic.Id.ToString());
				XmlUtility.AddXmlAttribute(category, _atCategoryName, bic.DisplayName);
				categories.AppendChild(category);
			}

			// Categories is the only child appended to a Parameter, which is what lets the parser
			// take it as FirstChild.
			parameter.AppendChild(categories);

			parameters.AppendChild(parameter);
		}

		root.AppendChild(parameters);

		// The root is appended after the declaration, so it becomes the document's last child, the
		// position ParseConfiguration reads it from.
		document.AppendChild(root);

		// Write to string
		var stringWriter = new StringWriter();
		var formatter = new XmlTextWriter(stringWriter);
		formatter.Formatting = Formatting.Indented;
		document.WriteTo(formatter);
		return stringWriter.ToString();
	}

	/// <summary>
	/// Any malformed XML, missing required attribute, unparseable value or unknown Revit group
	/// throws, so no partially filled configuration is ever returned.
	/// </summary>
	public SharedParameterConfiguration ParseConfiguration(string configText)
	{
		// Fetched once per call and searched for each parameter's resolved group id.
		var allGroups = _revitParameterGroupService.GetAllGroups();
		var document = new XmlDocument();
		document.LoadXml(configText);
		var smConfiguration = new SharedParameterConfiguration();

		// Takes the last top-level node as the root, matching the writer's output of a declaration
		// followed by the root element.
		XmlNode configNode = document.LastChild ?? throw new InvalidOperationException("Configuration root node was not found");
		smConfiguration.Title = XmlUtility.GetAttributeValue(configNode, _atNameTitle);
		smConfiguration.Author = XmlUtility.GetAttributeValue(configNode, _atNameAuthor);
		smConfiguration.Description = XmlUtility.GetAttributeValue(configNode, _atNameDescription);
		smConfiguration.ImagePath = XmlUtility.GetAttributeValue(configNode, _atNameImagePath);

		var groups = new List<SharedParameterGroupData>();

		// GetElementsByTagName searches the whole document, so Parameter elements are found at any
		// depth and handled in document order.
		foreach (var eachParameterNode in document.GetElementsByTagName(_ndNameParameter).Cast<XmlNode>())
		{
			var idString = XmlUtility.GetAttributeValue(eachParameterNode, _atSpGuid);
			var parameterName = XmlUtility.GetAttributeValue(eachParameterNode, _atSpName);
			var groupName = XmlUtility.GetAttributeValue(eachParameterNode, _atSpGroup);
			// A missing Type throws before the combined required-attribute check below, and an
			// unknown type name makes Enum.Parse throw.
			var parameterType = (ParameterTypes)Enum.Parse(typeof(ParameterTypes),
				XmlUtility.GetAttributeValue(eachParameterNode, _atSpType) ??
				throw new InvalidOperationException("Parameter type was not set"));
			var unitType = XmlUtility.GetAttributeValue(eachParameterNode, _atSpUnitType);
			var unitTypeName = XmlUtility.GetAttributeValue(eachParameterNode, _atSpUnitTypeDisplay);
			var description = XmlUtility.GetAttributeValue(eachParameterNode, _atSpDescription);
			// When these attributes are absent, the default delegates make UserModifiable true and
			// HideWhenNoValue false.
			var isUserModifiable =
				XmlUtility.GetAttributeValueWithDefault(eachParameterNode, _atUserModifiable, bool.Parse, () => true);
			var hideWhenNoValue =
				XmlUtility.GetAttributeValueWithDefault(eachParameterNode, _atHideWhenNoValue, bool.Parse, () => false);

			if (idString == null || parameterName == null || groupName == null ||
			    unitType == null || description == null)
			{
				throw new InvalidOperationException("One or more required properties was not set");
			}

			// Groups are deduplicated by exact, case-sensitive name within this call: two
			// parameters with Group="Walls" share one SharedParameterGroupData, and both land in
			// its Parameters list.
			var group = groups.FirstOrDefault(x => x.Name == groupName);
			if (group == null)
			{
				group = new SharedParameterGroupData(groupName);
				groups.Add(group);
			}

			// A blank or whitespace-only UnitTypeDisplay falls back to the UnitType text as the
			// display name.
			var parameter = new SharedParameterData(
				Guid.Parse(idString),
				parameterName,
				group,
				parameterType, unitType)
			{
				Description = description,
				UnitTypeDisplayName = string.IsNullOrWhiteSpace(unitTypeName) ? unitType : unitTypeName,
				UserModifiable = isUserModifiable,
				HideWhenNoValue = hideWhenNoValue
			};
			group.Parameters.Add(parameter);

			var instance = bool.Parse(XmlUtility.GetAttributeValue(eachParameterNode, _atSpInstance) ??
			                          throw new InvalidOperationException("Instance was not set"));
			// The stored GroupUnder text goes through GetLatestId before the lookup, and the
			// resulting id must exist in allGroups.
			var revitGroupId = _revitParameterGroupService.GetLatestId(
				XmlUtility.GetAttributeValue(eachParameterNode, _atSpGroupUnder));
			var revitGroup = allGroups.FirstOrDefault(x => x.Id == revitGroupId) ??
			                 throw new InvalidOperationException($"Invalid Revit group id: {revitGroupId}");
			var alignGroups =
				bool.Parse(XmlUtility.GetAttributeValue(eachParameterNode, _atSpAlignGroups) ??
				           throw new InvalidOperationException("Align groups was not set"));

			var smParameter = new ParameterSetting(parameter)
			{
				AlignGroups = alignGroups,
				RevitParameterGroup = revitGroup,
				Instance = instance
			};

			// Treats the first child as the Categories element, reads only its Category children
			// and ignores any other child nodes.
			var categoryContainer = eachParameterNode.FirstChild;

			var allBics = _builtCategoryRepository.GetAllBuiltInCategories();
			foreach (var eachCategoryNode in categoryContainer.ChildNodes.OfType<XmlNode>()
				         .Where(x => x.Name == _ndNameCategory))
			{
				var bicId = XmlUtility.GetAttributeValue(eachCategoryNode, _atCategoryId) ??
				            throw new InvalidOperationException("Category ID was not set");
				// Ids are compared as text with each known category's Id.ToString(). An unknown id
				// still becomes a BicData built from the stored id and Name, so such categories
				// survive a round trip, but a non-numeric id makes long.Parse throw.
				var existingBic = allBics.FirstOrDefault(x => x.Id.ToString() == bicId);
				if (existingBic == null)
				{
					var name = XmlUtility.GetAttributeValue(eachCategoryNode, _atCategoryName);
					smParameter.Categories.Add(new BicData(long.Parse(bicId), name));
				}
				else
				{
					smParameter.Categories.Add(existingBic);
				}
			}

			smConfiguration.Parameters.Add(smParameter);
		}

		return smConfiguration;
	}
}
