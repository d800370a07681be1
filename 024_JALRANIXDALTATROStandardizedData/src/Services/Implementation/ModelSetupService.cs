using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Enums;
using JALRANIX.DALTATRO.StandardizedData.API.Exceptions;
using JALRANIX.DALTATRO.StandardizedData.API.Localization;
using JALRANIX.DALTATRO.StandardizedData.API.Services;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JALRANIX.DALTATRO.StandardizedData.Revit.API.Services.Implementation
{
    /// <summary>
    /// This service deals with the required model setup.
    /// </summary>
    public class ModelSetupService : IModelSetupService
    {
        #region Private fields
        private readonly IParameterDataProvider _parameterProvider;
        private readonly ISharedParameterServiceSDTR _sharedParameterService;
        private readonly INotifyService _notifyService;
        #endregion

        #region Constructor
        public ModelSetupService(IParameterDataProvider parameterDataProvider, ISharedParameterServiceSDTR sharedParameterService, INotifyService notifyService)
        {
            _parameterProvider = parameterDataProvider ?? throw new ArgumentNullException(nameof(parameterDataProvider));
            _sharedParameterService = sharedParameterService ?? throw new ArgumentNullException(nameof(sharedParameterService));
            _notifyService = notifyService ?? throw new ArgumentNullException(nameof(notifyService));
        }
        #endregion

        #region Methods

        /// <summary>
        /// Binds project parameters with definitions from an Excel file.
        /// </summary>
        /// <param name="doc">Document.</param>
        /// <param name="file">Excel file.</param>
        public void BindParametersFromDb(Document doc, IExcelFile file)
        {
            // Get data.
            var parameterGroups = _parameterProvider.GetParameters(file)?.ToList();
            // A null result from the provider ends the call before the application's shared
            // parameter file is touched, so nothing needs restoring.
            if (parameterGroups == null)
                return;

            var paramSets = _parameterProvider.GetParametersRequiredBySystems(file);

            // Create temp shared parameter file.
            var originalPath = doc.Application.SharedParametersFilename;
            // This call switches the application's shared parameter file to a new temp file, which
            // is why the original path is captured on the line before.
            var df = _sharedParameterService.CreateTempSharedParametersFile(parameterGroups, doc.Application);

            // Bind.
            TryBindParameters(doc, df, parameterGroups.SelectMany(x => x.Parameters), paramSets);

            // Reset to original.
            TrySetSharedParameterFile(doc.Application, originalPath);

            // Dispose temp file.
            try
            {
                // The temp file is deleted only after the original path is restored, so the
                // application never points at a missing file; a failed delete leaves the file
                // behind without stopping the call.
                if (File.Exists(df.Filename))
                    File.Delete(df.Filename);
            }
            catch
            {
                // Ignore.
            }
        }

        /// <summary>
        /// Binds project parameters with definitions file (.txt).
        /// </summary>
        /// <param name="doc">Document.</param>
        /// <param name="sharedParametersPath">Shared parameters file.</param>
        /// <param name="file">Excel file.</param>
        public void BindParametersFromFile(Document doc, string sharedParametersPath, IExcelFile file)
        {
            // Get data.
            var originalPath = doc.Application.SharedParametersFilename;
            // Stays null if opening fails, and a null file also means the path could not be read
            // as a definitions file.
            var definitionFile = default(DefinitionFile);

            // Open shared parameters file.
            try
            {
                // Setting the path changes an application-wide setting; it is restored at the end,
                // but an exception thrown below skips that restore.
                doc.Application.SharedParametersFilename = sharedParametersPath;
                definitionFile = doc.Application.OpenSharedParameterFile();
            }
            catch (Exception ex)
            {
                throw new CMExtendedException(CMResources.Warning_SharedParameterFailedMainText, string.Format(CMResources.Warning_SharedParameterFailed, ex));
            }

            if (definitionFile == null)
            {
                // OpenSharedParameterFile can return null without throwing, for example for a
                // missing or empty path, so both outcomes lead to the same warning.
                throw new CMExtendedException(CMResources.Warning_SharedParameterFailedMainText, CMResources.Warning_SharedParameterFailed);
            }

            // Get parameters required per system.
            var parametersRequiredBySystems = _parameterProvider.GetParametersRequiredBySystems(file);

            // Bind.
            TryBindParameters(doc, definitionFile, new List<SharedParameterDataTextFile>(), parametersRequiredBySystems);

            // Reset to original.
            TrySetSharedParameterFile(doc.Application, originalPath);
        }

        /// <summary>
        /// Tries to bind parameters.
        /// </summary>
        /// <param name="doc">Document.</param>
        /// <param name="df">Definition file.</param>
        /// <param name="parameters">Parameters.</param>
        /// <param name="paramSets">Parameters per system.</param>
        private void TryBindParameters(Document doc, DefinitionFile df, IEnumerable<SharedParameterDataTextFile> parameters, Dictionary<SystemFunctions, List<string>> paramSets)
        {
            // Gather parameters that are not present in the document yet.
            var parametersRequiredToAdd = _sharedParameterService.GetParametersRequiredToAdd(doc, df, paramSets);

            // Nothing is missing from the document, so no transaction is opened and the user gets
            // no messages.
            if (!parametersRequiredToAdd.Any())
                return;

            // Add parameters to document.
            _sharedParameterService.BindSharedParameters(doc, parametersRequiredToAdd, parameters, out var bindFailures, out var unsupportedTypes);

            // Inform user about unsupported types.
            if (unsupportedTypes.Any())
            {
                // Unsupported types are shown first and separately, even when every other
                // parameter bound; each entry has the form "Name (type id)".
                var unsupportedInfo = string.Format(CMResources.Warning_UnsupportedParameterTypes, string.Join(Environment.NewLine, unsupportedTypes));
                _notifyService.ShowMessageWithDescription(Common.API.Localization.CommonResources.Application_Title_StD_Short, CMResources.Warning_UnsupportedParameters_MainText, unsupportedInfo);
            }

            // Report if any parameters could not be bound.
            if (!bindFailures.Any())
                return;

            // Only definitions that threw while being added are listed here; skipped unsupported
            // types are not counted as failures.
            var failedString = string.Format(CMResources.Warning_BindFailed, string.Join(Environment.NewLine, bindFailures));
            _notifyService.ShowMessageWithDescription(Common.API.Localization.CommonResources.Application_Title_StD_Short, CMResources.Warning_BindFailedMainText, failedString);
        }

        /// <summary>
        /// Safely sets shared parameter file back to its original value.
        /// </summary>
        /// <param name="app">App.</param>
        /// <param name="filePath">File path.</param>
        private void TrySetSharedParameterFile(Autodesk.Revit.ApplicationServices.Application app, string filePath)
        {
            // Failures are swallowed, so the caller never learns that the application may still
            // point at the temp or supplied file.
            try
            {
                app.SharedParametersFilename = filePath;
                app.OpenSharedParameterFile();
            }
            catch
            {
                // This is not critical.
            }
        }

        #endregion
    }
}
