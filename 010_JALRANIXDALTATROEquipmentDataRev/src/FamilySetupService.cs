/*
 * Configures a batch of Revit family files: each is reused if already open or opened, gets the
 * subcategory parameter and any requested extra shared parameters bound, has their values written
 * into every family type, records the configuration file path and is saved. ProcessFamilies drives
 * the batch, temporarily pointing the application at the configuration's shared parameter file,
 * reporting progress through ProgressChanged and collecting per-family failures and warnings
 * instead of stopping. ProcessFamily does the work for one family inside a single transaction,
 * then closes or only saves the document depending on whether it opened it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.EquipmentData.API.DataModel;
using JALRANIX.DALTATRO.EquipmentData.API.Localization;
using JALRANIX.DALTATRO.EquipmentData.API.Services;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Services;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using DALTATRO.Common.RevitAPI;
using DALTATRO.Common.RevitAPI.Services;
using DALTATRO.Common.RevitAPI.Services.Implementation;

namespace JALRANIX.DALTATRO.EquipmentData.Revit.API.Services.Implementation
{
    public class FamilySetupService : IFamilySetupService
    {
        #region Fields

        private readonly Application _revitApp;
        private readonly ISharedParameterBindingService _sharedParameterBindingService;

        #endregion
        
        public FamilySetupService(Application revitApp, ISharedParameterBindingService sharedParameterBindingService)
        {
            _revitApp = revitApp ?? throw new ArgumentNullException(nameof(revitApp));
            _sharedParameterBindingService = sharedParameterBindingService ?? throw new ArgumentNullException(nameof(sharedParameterBindingService));
        }

        #region Implementation of IFamilySetupService

        public event ProgressChangedDelegate ProgressChanged;

        public void ProcessFamilies(IEnumerable<FamilyData> families, 
                                    EquipmentDataConfig config, 
                                    ValueEntry subcategoryValue, 
                                    IEnumerable<FamilyParameterSetting> otherParameters, 
                                    out Dictionary<FamilyData, Exception> errors)
        {
            // Checked before any state is touched, so a missing file leaves the application
            // settings and errors untouched.
            if (config.SharedParameterFile == null)
            {
                throw new InvalidOperationException(CommonResources.Error_NoSharedParametersFile);
            }

            // Keyed by the FamilyData instance; Add throws if the same instance occurs twice in
            // the input and both occurrences produce an entry.
            errors = new Dictionary<FamilyData, Exception>();

            List<FamilyData> familiesToProcess = families.ToList();

            // Each family advances progress by an equal share, e.g. 4 families give 25 per step;
            // progress is reported before a family is processed, so the last report shows 75. With
            // no families the share is infinity but is never added because the loop does not run.
            double progressOffset = 100d / familiesToProcess.Count();
            double currentProgress = 0.0;

            ProgressChanged?.Invoke(currentProgress, CommonResources.ProgressSteps_Initializing);

            // The application reads shared parameter definitions from its configured filename, so
            // it is switched to the configuration's file before opening the DefinitionFile that
            // ProcessFamily binds from; the original name is kept to be put back after the loop.
            string originalSharedParameterFile = _revitApp.SharedParametersFilename;
            _revitApp.SharedParametersFilename = config.SharedParameterFile.FilePath;

            DefinitionFile definitionFile = _revitApp.OpenSharedParameterFile();

            List<FamilyParameterSetting> otherParameterList = otherParameters.ToList();

            foreach (FamilyData family in familiesToProcess)
            {
                ProgressChanged?.Invoke(currentProgress, string.Format(EquipmentDataResources.Progress_ProcessingFamily, family.Name));

                try
                {
                    // Only settings whose FamilyName matches this family are passed on; the filter
                    // is lazy and is materialised inside ProcessFamily.
                    ProcessFamily(family, config, subcategoryValue, definitionFile, otherParameterList.Where(x => x.FamilyName == family.Name), out var warnings);

                    // Non-fatal binding problems are folded into one Exception per family, so the
                    // errors dictionary holds both outright failures and warnings.
                    if (warnings.Any())
                    {
                        errors.Add(family, new Exception(string.Format(EquipmentDataResources.Warning_ProcessErrors, string.Join(", ", warnings))));
                    }
                }
                catch (Exception e)
                {
                    errors.Add(family, e);
                }

                currentProgress += progressOffset;
            }

            // restore original shared parameter file
            _revitApp.SharedParametersFilename = originalSharedParameterFile;
            // re-open original shared parameter file also in the revit ui
            _revitApp.OpenSharedParameterFile();
        }

        private void ProcessFamily(FamilyData family, 
                                            EquipmentDataConfig config,
                                            ValueEntry subcategoryValue,
                                            DefinitionFile definitionFile, 
                                            IEnumerable<FamilyParameterSetting> otherParameters, 
                                            out List<string> warnings)
        {
            if(family == null) 
                throw new ArgumentNullException(nameof(family));
            if(config == null) 
                throw new ArgumentNullException(nameof(config));
            if(subcategoryValue == null) 
                throw new ArgumentNullException(nameof(subcategoryValue));
            if(definitionFile == null) 
                throw new ArgumentNullException(nameof(definitionFile));
            if(otherParameters == null) 
                throw new ArgumentNullException(nameof(otherParameters));

            if (config.SubcategoryParameter == null)
            {
                throw new InvalidOperationException(EquipmentDataResources.Error_SubcategoryParameterNull);
            }

            // A document already open at the same path is reused; toClose remembers that this
            // method opened it, which later decides between closing and merely saving.
            Document doc = _revitApp.Documents.Cast<Document>()
                                              .FirstOrDefault(x => x.PathName == family.FilePath);

            bool toClose = doc == null;
            doc ??= _revitApp.OpenDocumentFile(family.FilePath);

            try
            {

            // This check sits inside the try so that a non-family document opened here is closed
            // without saving before the exception propagates.
            if (!doc.IsFamilyDocument)
            {
                throw new InvalidOperationException(EquipmentDataResources.Error_DocumentNotFamily);
            }

            List<ParameterSetting> binds = new List<ParameterSetting>();
            warnings = new List<string>();

            using (Transaction trans = new Transaction(doc, EquipmentDataResources.TransactionName_ConfigureParameters))
            {
                trans.Start();

                // The subcategory parameter is bound only when the family lacks it, with instance
                // or type binding and group taken from the configuration.
                if (!_sharedParameterBindingService.FamilyHasBoundParameter(doc, config.SubcategoryParameter))
                {
                    binds.Add(new ParameterSetting(config.SubcategoryParameter)
                    {
                        Instance = config.SubCategoryParameterIsInstance,
                        RevitParameterGroup = config.SubcategoryGroup
                    });
                }

                // we add the subcategory parameter and all other parameters to the family we are working with so that we have added them within one
                // transaction. this ensures that the values of the new binds are really set in the family and not only replicated for the types
                // that are set subsequently
                List<FamilyParameterSetting> otherParameterList = otherParameters.ToList();

                // Settings for the same parameter Id across several types collapse to the first
                // one, and a parameter is skipped when the subcategory bind already has that Id or
                // the family already has it bound, so BindToFamily never receives the same
                // parameter twice.
                foreach (var setting in otherParameterList.GroupBy(x => x.ParameterSetting.Parameter.Id)
                                                                         .Select(x => x.First()) // duplicate handling (could be that more than one family have the parameter!)
                                                                         .Where(x => 
                                                                         { 
                                                                             // when a parameter of the same guid is already assigned (special cases!) we don't to anything 
                                                                             // and use the already assigned parameter with the value we have set previously
                                                                             return binds.All(y => y.Parameter.Id != x.ParameterSetting.Parameter.Id) && !_sharedParameterBindingService.FamilyHasBoundParameter(doc, x.ParameterSetting.Parameter); }))
                {
                    binds.Add(setting.ParameterSetting);
                }

                _sharedParameterBindingService.BindToFamily(doc, definitionFile, binds, out var bindingErrors, out var createdParameters);

                if (bindingErrors.Any() || createdParameters.Any())
                {
                    warnings.AddRange(bindingErrors);
                }

                // Values are written by switching FamilyManager.CurrentType to each type in turn,
                // so the current type is kept here and restored after the loop.
                FamilyType curType = doc.FamilyManager.CurrentType;

                foreach (FamilyType familyType in doc.FamilyManager.Types.Cast<FamilyType>())
                {
                    FamilyParameter p = doc.FamilyManager.get_Parameter(config.SubcategoryParameter.Id);

                    doc.FamilyManager.CurrentType = familyType;

                    // For example, Key "A1", ConcatenationString " - " and Description "Pump" give
                    // "A1 - Pump" under KeyAndDescription; an unknown use type throws, which
                    // leaves the transaction uncommitted and reaches the catch below.
                    string value = config.SubcategoryUseType switch
                    {
                        ClassificationValueUseTypes.OnlyKey => subcategoryValue.Key,
                        ClassificationValueUseTypes.OnlyDescription => subcategoryValue.Description,
                        ClassificationValueUseTypes.KeyAndDescription => subcategoryValue.Key + config.ConcatenationString + subcategoryValue.Description,
                        _ => throw new ArgumentOutOfRangeException()
                    };

                    ParameterUtilities.SetFamilyParameter(doc, p, value);

                    // Per-type values come only from settings whose TypeName equals this type's
                    // name and whose Value is non-empty; a setting dropped as a duplicate bind
                    // above still supplies its value here.
                    foreach (FamilyParameterSetting setting in otherParameterList.Where(x => x.TypeName == familyType.Name && !string.IsNullOrEmpty(x.ParameterSetting.Value)))
                    {
                        p = doc.FamilyManager.get_Parameter(setting.ParameterSetting.Parameter.Id);

                        ParameterUtilities.SetFamilyParameter(doc, p, setting.ParameterSetting.Value!);
                    }
                }

                doc.FamilyManager.CurrentType = curType;

                trans.Commit();
            }

            // The configuration file path is written after the parameter transaction has
            // committed, through the same ConfigPath field that DBPathRepositoryExtensible reads
            // back.
            XSManagerRepository xsManagerRepository = new XSManagerRepository();
            var cfgPathHandler = new DBPathRepositoryExtensible(doc, SoftwareTitles.Revit, xsManagerRepository);
            cfgPathHandler.StoreValue(config.FilePath);
            }
            catch
            {
                // On any failure a document opened here is closed without saving, discarding its
                // changes, and the exception is rethrown for ProcessFamilies to record; a document
                // that was already open stays open.
                if (toClose)
                {
                    doc.Close(false);
                }
                throw;
            }

            // On success a document opened here is saved while closing, whereas one that was
            // already open is saved and left open.
            if (toClose)
            {
                doc.Close(true);
            }
            else
            {
                doc.Save();
            }
        }

        #endregion
    }
}
