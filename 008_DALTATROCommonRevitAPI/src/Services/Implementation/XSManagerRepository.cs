/*
 * Caches extensible-storage managers per software title and per Revit document. GetXSManager
 * returns a cached manager whose document is still valid and equals the given one; otherwise it
 * builds a new manager and adds it to that title's list. ForceRecreateManager drops the cached
 * manager first, so the same path builds a replacement. Only two titles have a storage definition,
 * and every other title throws when a manager has to be created.
 */
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALTATRO.Common.RevitAPI.Services.Implementation
{
    public class XSManagerRepository : IXSManagerRepository
    {
        /// <inheritdoc />
        public XSManager GetXSManager(Document doc, SoftwareTitles software)
        {
            var manager = FindManager(doc, software);

            if (manager != null)
            {
                return manager;
            }

            manager = CreateManager(doc, software);

            // The title's list is created when its first manager is added.
            if (_managers.TryGetValue(software, out var list))
            {
                list.Add(manager);
            }
            else
            {
                _managers.Add(software, new List<XSManager> { manager });
            }

            return manager;
        }

        public XSManager ForceRecreateManager(Document doc, SoftwareTitles software)
        {
            var manager = FindManager(doc, software);

            if(manager != null)
            {
                // Only the manager found for this document is removed; managers for other
                // documents stay cached.
                _managers[software].Remove(manager);
            }

            return GetXSManager(doc, software);
        }

        private XSManager FindManager(Document doc, SoftwareTitles software)
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            if (!_managers.ContainsKey(software))
            {
                return null;
            }

            // Managers whose document is no longer valid are passed over, but they stay in the
            // list.
            return _managers[software].FirstOrDefault(x => x.RevitDoc.IsValidObject && Equals(x.RevitDoc, doc));
        }

        private XSManager CreateManager(Document doc, SoftwareTitles software)
        {
            var fieldDescriptions = new Dictionary<string, string>();

            string schemaGuid;
            string xsName;
            string xsDescription;

            // Each supported title supplies a fixed schema GUID, one field with its description,
            // and a name and description for the storage.
            switch (software)
            {
                case SoftwareTitles.None:
                    throw new InvalidOperationException("Standardized Data does not use extensible storage");
                case SoftwareTitles.Cobie:
                    throw new InvalidOperationException("COBie needs several xs managers that are initialized individually");
                case SoftwareTitles.ModelChecker:
                    throw new InvalidOperationException("Model Checker uses a different implementation of XS");
                case SoftwareTitles.EquipmentData:
                    fieldDescriptions.Add("ConfigPath", "The path to the configuration file");
                    schemaGuid = "4e62a2dd-e2fb-471c-88a7-5686cf1928e6";
                    xsName = "EquipmentData_XS";
                    xsDescription = "Extensible storage for Equipment Data";
                    break;
                case SoftwareTitles.Spatial:
                    fieldDescriptions.Add("Config", "The configuration data");
                    schemaGuid = "be53d31c-844b-4e1f-b65d-6191fb2a6700";
                    xsName = "SpatialData_XS";
                    xsDescription = "Extensible storage for Spatial Data";
                    break;
                case SoftwareTitles.SharedParameters:
                    throw new InvalidOperationException("Shared Parameters does not use extensible storage");
                default:
                    throw new ArgumentOutOfRangeException(nameof(software), software, null);
            }

            // The transaction name is the localized template filled in with the title.
            return new XSManager(doc, schemaGuid, "JALRANIX", xsName, xsDescription, fieldDescriptions,
                string.Format(CommonResources.TransactionName_AddExtensible, software));
        }

        /// <summary>
        /// Keyed by title. Because a manager is added only when none is found for its document,
        /// each list holds at most one manager per valid document.
        /// </summary>
        private readonly Dictionary<SoftwareTitles, List<XSManager>> _managers = new Dictionary<SoftwareTitles, List<XSManager>>();
    }
}
