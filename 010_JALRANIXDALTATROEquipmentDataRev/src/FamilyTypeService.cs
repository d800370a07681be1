/*
 * Fills FamilyData objects with the type names defined in their Revit family files. The
 * single-family overload reuses a document already open at the same path or opens it, reads every
 * FamilyType name, drops blank names when named ones exist and closes, without saving, only a
 * document it opened itself. The batch overload runs it for each family, reporting progress
 * through ProgressChanged and collecting exceptions rather than stopping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.EquipmentData.API.DataModel;
using JALRANIX.DALTATRO.EquipmentData.API.Localization;
using JALRANIX.DALTATRO.EquipmentData.API.Services;
using JALRANIX.DALTATRO.StandardizedData.API.Services;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;

namespace JALRANIX.DALTATRO.EquipmentData.Revit.API.Services.Implementation
{
    public class FamilyTypeService : IFamilyTypesService
    {
        #region Fields

        private readonly Application _revitApp;

        #endregion

        public FamilyTypeService(Application revitApp)
        {
            _revitApp = revitApp ?? throw new ArgumentNullException(nameof(revitApp));
        }

        #region Implementation of IFamilyTypesService

        public event ProgressChangedDelegate ProgressChanged;

        public void PopulateTypes(FamilyData family)
        {
            var doc = _revitApp.Documents.Cast<Document>().FirstOrDefault(x => x.PathName == family.FilePath);
            // tempDoc marks a document opened here, which is closed without saving since reading
            // types changes nothing in it.
            bool tempDoc = doc == null;
            doc ??= _revitApp.OpenDocumentFile(family.FilePath);

            if (!doc.IsFamilyDocument)
            {
                throw new InvalidOperationException(EquipmentDataResources.Error_OnlyFamilyDocuments);
            }

            // Types are read afresh, so calling this again on the same FamilyData replaces them.
            family.Types.Clear();
            foreach (var type in doc.FamilyManager.Types.Cast<FamilyType>())
            {
                family.Types.Add(new TypeData(type.Name));
            }

            // Blank-named types are removed only when at least one named type remains, e.g. names
            // "", "A", " " leave just "A", while a family whose only type name is blank keeps it.
            var emptyTypesNames = family.Types.Where(x => string.IsNullOrWhiteSpace(x.Name)).ToList();
            if (emptyTypesNames.Any() && family.Types.Count > emptyTypesNames.Count)
            {
                emptyTypesNames.ForEach(x => family.Types.Remove(x));
            }

            if (tempDoc)
            {
                doc.Close(false);
            }
        }

        public void PopulateTypes(IEnumerable<FamilyData> families, out List<Exception> errors)
        {
            var fams = families.ToList();
            // Progress is split evenly and reported before each family, e.g. 5 families give steps
            // of 20 with a last report of 80.
            double progressOffset = 100d / fams.Count();
            double currentProgress = 0.0;

            errors = new List<Exception>();

            ProgressChanged?.Invoke(currentProgress, Common.API.Localization.CommonResources.ProgressSteps_Initializing);

            foreach (FamilyData family in fams)
            {
                ProgressChanged?.Invoke(currentProgress, string.Format(EquipmentDataResources.Progress_PopulatingFamily,
                    family.Name));

                try
                {
                    PopulateTypes(family);
                }
                catch (Exception e)
                {
                    // Exceptions are collected in input order but without the family they came
                    // from.
                    errors.Add(e);
                }

                currentProgress += progressOffset;
            }
        }

        #endregion
    }
}
