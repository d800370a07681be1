/*
 * Keeps the RoomAndAreaSyncConfig in the Revit document's extensible storage instead of a file.
 * Saving turns the config into a string through the translator and writes it to the "Config"
 * field. Loading reads that field back and parses it. Both paths get the storage manager from the
 * injected repository under the InformationalModelLinkingSuite title, and neither uses its
 * filePath argument.
 */
using System;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Services;
using DALTATRO.Common.RevitAPI.Services;
using Autodesk.Revit.DB;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.Revit.API.Services.Implementation
{
  /// <summary>
  /// Configuration data access repository.
  /// </summary>
  public class ConfigDataRepositoryExtensible : IConfigurationRepository<RoomAndAreaSyncConfig>
  {
    private readonly Document _doc;
    private readonly IXSManagerRepository _xsManagerRepository;
    /// <summary>
    /// Converts between the config object and the string kept in storage, in both directions.
    /// </summary>
    private readonly IConfigurationTranslator _translator;

    /// <summary>
    /// Configuration data repository constructor.
    /// </summary>
    /// <param name="doc">The Revit document.</param>
    /// <param name="xsManagerRepository">The extensible storage manager repository.</param>
    /// <param name="translator">The configuration translator.</param>
    /// <exception cref="ArgumentNullException">The xsManagerRepository cannot be null.</exception>
    public ConfigDataRepositoryExtensible(
      Document doc,
      IXSManagerRepository xsManagerRepository,
      IConfigurationTranslator translator)
    {
      _doc = doc ?? throw new ArgumentNullException(nameof(doc));
      _xsManagerRepository = xsManagerRepository ?? throw new ArgumentNullException(nameof(xsManagerRepository));
      _translator = translator ?? throw new ArgumentNullException(nameof(translator));
    }

    /// <inheritdoc/>
    public RoomAndAreaSyncConfig GetConfig(string filePath)
    {
      // get configuration from extensible storage
      string configurationValue = GetStoredValue();
      // parse the stored configuration
      if (!string.IsNullOrEmpty(configurationValue))
      {
        // A null or empty stored value never reaches the translator, and GetConfig returns null,
        // so callers must cope with a document that has no saved config.
        return _translator.ParseConfiguration(configurationValue, null);
      }

      // return no configuration
      return null;
    }

    /// <inheritdoc/>
    public void SaveConfig(RoomAndAreaSyncConfig config, string filePath)
    {
      string value = _translator.TranslateConfiguration(config, null);
      StoreValue(value);
    }

    /// <summary>
    /// Returns the raw "Config" field text, trimmed at the first '|' when one is present.
    /// </summary>
    private string GetStoredValue()
    {
      string value = _xsManagerRepository.GetXSManager(_doc, SoftwareTitles.InformationalModelLinkingSuite).GetFieldData("Config", true, CommonResources.TransactionName_SetExtensible);
      if (string.IsNullOrEmpty(value) || !value.Contains("|"))
      {
        return value;
      }

      // Only the text before the first '|' is kept: "A|B|C" gives "A", and a value that starts
      // with '|' gives an empty string, which GetConfig then treats as no config.
      return value.Split(new[] { '|' })[0];
    }

    private void StoreValue(string value)
    {
      // Overwrites the same "Config" field that GetStoredValue reads, handing the manager two
      // transaction names for the write.
      _xsManagerRepository.GetXSManager(_doc, SoftwareTitles.InformationalModelLinkingSuite).SetFieldData("Config", value, CommonResources.TransactionName_SetConfigPath, CommonResources.TransactionName_SetExtensible);
    }
  }
}
