/*
 * Reads and writes Revit shared parameter files through the application's single shared-parameter
 * file setting. Both methods save the current file name and point Revit at the target file before
 * doing their work. In a finally block they then restore the saved name and reopen that file, so
 * the setting is back in place before any caught exception is rethrown. Reading turns each group
 * and external definition into data objects. Writing rebuilds the target file from nothing and
 * maps each parameter's unit type to a ForgeTypeId for the configured Revit version.
 */
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Services;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DALTATRO.Common.RevitAPI.Services.Implementation
{
    public class SharedParameterService : ISharedParameterService
    {
        /// <param name="app">The Revit application</param>
        /// <param name="revitVersion">The revit version corresponding to the revit build</param>
        public SharedParameterService(Application app, IRevitParameterTypeService revitParameterTypeService, int revitVersion)
        {
            _revitApp = app ?? throw new ArgumentNullException(nameof(app));
            _revitParameterTypeService = revitParameterTypeService ?? throw new ArgumentNullException(nameof(revitParameterTypeService));
            _revitVersion = revitVersion;
        }

        /// <inheritdoc cref="ISharedParameterService.GetSharedParameterData"/>
        public SharedParameterFileData GetSharedParameterData(string filePath)
        {
            var data = new SharedParameterFileData(filePath);

            // Saved before the switch so the finally block can put it back.
            var sharedParameterFile = _revitApp.SharedParametersFilename;

            Exception thrownException = null;

            try
            {
                _revitApp.SharedParametersFilename = data.FilePath;

                // A null result means Revit could not open or read the file; the exception thrown
                // for it is caught below and rethrown after the restore.
                var file = _revitApp.OpenSharedParameterFile();

                if (file == null)
                {
                    throw new InvalidDataException("Shared parameters file was not found or could not be read.");
                }

                foreach (DefinitionGroup group in file.Groups)
                {
                    var groupData = new SharedParameterGroupData(group.Name);

                    foreach (var parameter in group.Definitions.Cast<ExternalDefinition>())
                    {
                        // Both the spec's raw TypeId string and its display label are kept on the
                        // parameter data.
                        var dataTypeId = parameter.GetDataType().TypeId;
                        var unitType = LabelUtils.GetLabelForSpec(parameter.GetDataType());
                        var paramData = new SharedParameterData(parameter.GUID,parameter.Name, groupData, ParameterUtilities.GetParameterType(parameter), dataTypeId)
                        {
                            Description = parameter.Description,
                            UnitTypeDisplayName = unitType,
                            UserModifiable = parameter.UserModifiable,
                            HideWhenNoValue = parameter.HideWhenNoValue
                        };
                        groupData.Parameters.Add(paramData);
                    }

                    data.Groups.Add(groupData);
                }
            }
            catch (Exception e)
            {
                thrownException = e;
            }
            finally
            {
                _revitApp.SharedParametersFilename = sharedParameterFile;
                _revitApp.OpenSharedParameterFile();
            }

            if (thrownException != null) throw thrownException;

            return data;
        }

        /// <inheritdoc cref="ISharedParameterService.WriteSharedParameterFile"/>
        public void WriteSharedParameterFile(string filePath, IEnumerable<SharedParameterData> parameters)
        {
            var sharedParameterFile = _revitApp.SharedParametersFilename;

            Exception thrownException = null;

            try
            {
                // Any existing file is replaced: it is deleted and an empty file is written so
                // OpenSharedParameterFile has a file to open, and its previous contents are lost.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                File.WriteAllText(filePath, string.Empty);
                _revitApp.SharedParametersFilename = filePath;

                var file = _revitApp.OpenSharedParameterFile();

                if (file == null)
                {
                    throw new InvalidDataException("Shared parameters file was not properly created.");
                }

                var paramList = parameters.ToList();

                // Each distinct group name is created once, before any definition, so the First
                // lookup below finds a group for every parameter.
                foreach (var group in paramList.Select(x => x.SharedParameterGroupName).Distinct().Select(x => new SharedParameterGroupData(x)))
                {
                    file.Groups.Create(group.Name);
                }

                foreach (var parameter in paramList)
                {
                    var group = file.Groups.First(x => x.Name == parameter.SharedParameterGroupName);

                    var forgeUnitType = _revitParameterTypeService.GetRevitValue(parameter.UnitTypeEnumValue, _revitVersion);
                    // A blank mapped value gives an empty ForgeTypeId.
                    var forgeTypeId = string.IsNullOrWhiteSpace(forgeUnitType) ? new ForgeTypeId() : new ForgeTypeId(forgeUnitType);

                    // The definition keeps the parameter's own GUID rather than getting a new one.
                    var def = new ExternalDefinitionCreationOptions(parameter.Name, forgeTypeId)
                    {
                        Description = parameter.Description,
                        GUID = parameter.Id,
                        UserModifiable = parameter.UserModifiable,
                        HideWhenNoValue = parameter.HideWhenNoValue
                    };

                    group.Definitions.Create(def);
                }
            }
            catch (Exception e)
            {
                thrownException = e;
            }
            finally
            {
                _revitApp.SharedParametersFilename = sharedParameterFile;
                _revitApp.OpenSharedParameterFile();
            }

            if (thrownException != null) throw thrownException;
        }

        public bool DoesDataTypeAllowGroupVariation(string dataType)
        {
            // Returns false for the six spec types listed (angle, integer, length, number, slope,
            // yes/no) and true for any other string, including unknown ones.
            return SpecTypeId.Angle.TypeId != dataType &&
                   SpecTypeId.Int.Integer.TypeId != dataType &&
                   SpecTypeId.Length.TypeId != dataType &&
                   SpecTypeId.Number.TypeId != dataType &&
                   SpecTypeId.Slope.TypeId != dataType &&
                   SpecTypeId.Boolean.YesNo.TypeId != dataType;
        }
        private readonly Application _revitApp;
        private readonly int _revitVersion;
        private readonly IRevitParameterTypeService _revitParameterTypeService;
    }
}
