/*
 * Lists the six built-in classification databases. Each one points at a workbook in a Resources
 * folder next to this assembly and is tagged with its BuiltInDatabases value. Titles come from
 * localized resources.
 */
using System;
using System.Collections.Generic;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Localization;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services.Implementation
{
    /// <summary>
    /// The built-in databases. Their paths are the bundled workbooks beside this assembly, which
    /// LocalCacheService also falls back to when a download fails.
    /// </summary>
    public class DBRepository : IDbRepository
    {
        public List<ClassificationDatabase> GetBuiltInDatabases()
        {
            // When GetDirectoryName returns null, the folder falls back to the relative path
            // "Resources".
            var folder = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(DBRepository).Assembly.Location) ?? string.Empty, "Resources");
            // Every entry is dated DateTime.Today rather than by its file's write time, unlike
            // GetDb for other databases.
            ClassificationDatabase Db(string title, string file, BuiltInDatabases type) =>
                new ClassificationDatabase(title, string.Empty, DateTime.Today, System.IO.Path.Combine(folder, file), string.Empty) { BuiltInType = type };

            // A new list is built on each call, so callers may change it without affecting later
            // calls.
            return new List<ClassificationDatabase>
            {
                Db(CMResources.BuiltInDbTitle_Uniclass2015, "Uniclass2015.xlsx", BuiltInDatabases.Uniclass2015),
                Db(CMResources.BuiltInDbTitle_OmniClass, "OmniClass.xlsx", BuiltInDatabases.OmniClass),
                Db(CMResources.BuiltInDbTitle_UniFormatMasterFormat, "UniFormat_MasterFormat.xlsx", BuiltInDatabases.UniFormatMasterFormat),
                Db(CMResources.BuiltInDbTitle_IFC, "IFC.xlsx", BuiltInDatabases.IFC),
                Db(CMResources.BuiltInDbTitle_UniformatII, "ASTM_E1557_UniFormat_II.xlsx", BuiltInDatabases.UniformatII),
                Db(CMResources.BuiltInDbTitle_FICM, "FICM.xlsx", BuiltInDatabases.FICM),
            };
        }
    }
}
