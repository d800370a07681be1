/*
 * Persists one configuration path in a Revit document by reading and writing the "ConfigPath"
 * field of the manager that IXSManagerRepository returns for the document and software title. Both
 * methods fetch that manager again on every call and pass it transaction names, so nothing is kept
 * between calls besides the constructor arguments.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using DALTATRO.Common.RevitAPI.Services;

namespace JALRANIX.DALTATRO.EquipmentData.Revit.API.Services.Implementation
{
    public class DBPathRepositoryExtensible : IGenericValueRepository
    {
        #region Fields

        private readonly Document _doc;
        private readonly SoftwareTitles _software;
        private readonly IXSManagerRepository _xsManagerRepository;

        #endregion

        public DBPathRepositoryExtensible(Document doc,  SoftwareTitles software, IXSManagerRepository xsManagerRepository)
        {
            _doc = doc ?? throw new ArgumentNullException(nameof(doc));
            _xsManagerRepository = xsManagerRepository ?? throw new ArgumentNullException(nameof(xsManagerRepository));
            _software = software;
        }

        #region Implementation of IGenericValueRepository

        /// <inheritdoc /> 
        public string GetStoredValue()
        {
            string path = _xsManagerRepository.GetXSManager(_doc, _software).GetFieldData("ConfigPath", true, CommonResources.TransactionName_SetExtensible);

            // migrate
            if (!string.IsNullOrEmpty(path) && path.Contains("|"))
            {
                // A stored value may hold several parts separated by '|'; only the text before the
                // first '|' is returned, e.g. "a|b|c" gives "a", while a null or empty value is
                // returned unchanged.
                path = path.Split('|')[0];
            }

            return path;
        }

        /// <inheritdoc />
        public void StoreValue(string path)
        {
            _xsManagerRepository.GetXSManager(_doc, _software).SetFieldData("ConfigPath", path, CommonResources.TransactionName_SetConfigPath, CommonResources.TransactionName_SetExtensible);
        }

        #endregion
    }
}
