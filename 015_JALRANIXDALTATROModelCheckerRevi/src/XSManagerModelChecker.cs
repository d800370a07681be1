using System;
using System.ComponentModel;
using System.Linq;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using static JALRANIX.DALTATRO.ModelChecker.API.SharedData;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.API
{
    /// <summary>
    ///     Class to Get/Set data to the XS entity of a Revit doc
    /// </summary>
    internal class XSManagerModelChecker
    {
        /// <summary>
        /// All reads and writes go through this one document; storage lookups and transactions are
        /// always made against it.
        /// </summary>
        private readonly Document _revitDoc;
        /// <summary>
        /// Schema identity for the current storage layout. Changing it orphans data already saved
        /// in existing models under this id.
        /// </summary>
        private readonly Guid _currentSchemaGuid = new Guid("74c21ea7-ca15-45ea-a4a4-352d891475fb");
        private bool _startupError;
        private Schema _schema;
        /// <summary>
        /// Cached once found or created so later calls skip the element scan; stays null until the
        /// first get or set.
        /// </summary>
        private DataStorage _storageElement;

        /// <summary>
        ///     Create a new instance of the XS Manager by connecting it to the given revit document
        /// </summary>
        /// <param name="doc"></param>
        public XSManagerModelChecker(Document doc)
        {
            _revitDoc = doc;
            InitializeXs();
        }

        /// <summary>
        ///     Used to determine if the XS was not able to initialize correctly
        /// </summary>
        public bool StartupError => _startupError;

        /// <summary>
        ///     If there was an error in startup this function will not return valid data
        /// </summary>
        /// <returns>string</returns>
        public string GetFieldData([Localizable(false)] string fieldName)
        {
            if (StartupError)
                return string.Empty;

            // Only looks up, never creates, so reading a model that has no entity leaves the file
            // untouched.
            _storageElement = _storageElement ?? GetDataStorage();
            if (_storageElement == null)
                return string.Empty;

            // The schema is looked up or built before this point, so a null schema only occurs
            // when StartupError is set.
            var entity = _storageElement.GetEntity(_schema);
            if (!entity.IsValid())
                return string.Empty;
            // Field names must match those added in InitializeXs: "ConfigPath", "LastReport" or
            // "CheckData".
            var field = _schema.GetField(fieldName);
            return entity.Get<string>(field);
        }

        /// <summary>
        ///     Can set the string data to the XS entity
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        public bool SetFieldData([Localizable(false)] string fieldName, string fieldValue)
        {
            if (StartupError)
                return false;

            try
            {
                // Creates the storage element on first write, so a model gets its entity only when
                // something is saved.
                _storageElement = _storageElement ?? GetDataStorage() ?? CreateDataStorage();
                var entity = _storageElement.GetEntity(_schema);
                if (!entity.IsValid())
                    return false;
                var field = _schema.GetField(fieldName);
                // The write needs an open transaction; if one cannot be started or committed here,
                // the catch turns the failure into false.
                using (var t = new Transaction(_revitDoc, MCResources.TransactionNames_StoreConfigPath))
                {
                    t.Start();
                    entity.Set(field, fieldValue);
                    _storageElement.SetEntity(entity);
                    t.Commit();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        ///     Ensure the XS is available even if this is a new file
        /// </summary>
        private void InitializeXs()
        {
            // A schema already registered for this id, from an earlier load or an earlier
            // instance, is reused as is. The upgrade steps below still run for a model that holds
            // no data in it yet.
            var schema = Schema.Lookup(_currentSchemaGuid);
            if (schema != null)
            {
                _schema = schema;
                if (GetDataStorage() != null)
                    return;
            }

            if (_schema == null)
            using (var t = new Transaction(_revitDoc, string.Format(CommonResources.TransactionName_AddExtensible,
                CommonResources.Application_Title_MC_Short)))
            {
                // If no transaction can start, for example because one is already open, the schema
                // is never built and every get or set then returns empty or false.
                if (t.Start() != TransactionStatus.Started)
                {
                    _startupError = true;
                    return;
                }

                var builder = new SchemaBuilder(_currentSchemaGuid);
                builder.SetReadAccessLevel(AccessLevel.Public);
                builder.SetWriteAccessLevel(AccessLevel.Public);
                // Name and field list are fixed for this schema id; adding or removing a field
                // needs a new id.
                builder.SetSchemaName("ModelChecker_XS_V7_2");
                builder.SetDocumentation("The extensible storage data related to the Revit Model Checker starting at version 7.2.");
                builder.AddSimpleField("ConfigPath", typeof(string))
                    .SetDocumentation("The current path to the configuration file.");
                builder.AddSimpleField("LastReport", typeof(string))
                    .SetDocumentation("The xml string giving data from the last report in this file");
                builder.AddSimpleField("CheckData", typeof(string))
                    .SetDocumentation("The xml string that stored check states and ids for this model");
                _schema = builder.Finish();
                t.Commit();
            }

            //Upgrade any old XS entities as needed
            try
            {
                CheckPreviousVersionUpgrade();
                // Runs after the older upgrade, so values from this source overwrite any
                // ConfigPath and LastReport copied in the step before.
                CheckV7PrivateUpgrade();
            }
            catch (Exception e)
            {
                Log.AddLine($"Error upgrading old schema data: {e}");
            }
        }

        /// <summary>
        ///     This will check if the project has data in the previous schema and if so move it to the new schema and location
        /// </summary>
        private void CheckPreviousVersionUpgrade()
        {
            var sOld = Schema.Lookup(new Guid("57b85df3-1346-4183-8d82-c0dc6d29f443"));
            if (sOld == null)
                return;
            // This older layout kept its data on the project information element rather than on a
            // DataStorage element.
            var entity = _revitDoc.ProjectInformation?.GetEntity(sOld);
            if (entity == null)
                return;
            if (!entity.IsValid())
                return;
            var configPath = entity.Get<string>(sOld.GetField("ConfigPath"));
            var reportXml = entity.Get<string>(sOld.GetField("LastReport"));
            // The older layout has no CheckData field, so CheckData keeps the empty value it was
            // given when the storage was created.
            SetFieldData("ConfigPath", configPath);
            SetFieldData("LastReport", reportXml);
        }

        /// <summary>
        ///     This will check if the project fromm the v7 internal preview has the old data and if so upgrade to the new schema
        ///     and location
        /// </summary>
        private void CheckV7PrivateUpgrade()
        {
            var sOld = Schema.Lookup(new Guid("db15bdfa-23ba-4e05-bcf6-4637dcd1c74a"));
            if (sOld == null)
                return;
            // Takes the first DataStorage that carries an entity of the old schema; any others are
            // ignored.
            var entity = new FilteredElementCollector(_revitDoc)
                .OfClass(typeof(DataStorage)).Cast<DataStorage>()
                .FirstOrDefault(x => x.GetEntity(sOld).IsValid())?.GetEntity(sOld);
            if (entity == null)
                return;
            if (!entity.IsValid())
                return;
            var configPath = entity.Get<string>(sOld.GetField("ConfigPath"));
            var reportXml = entity.Get<string>(sOld.GetField("LastReport"));
            var checkData = entity.Get<string>(sOld.GetField("CheckData"));
            SetFieldData("ConfigPath", configPath);
            SetFieldData("LastReport", reportXml);
            SetFieldData("CheckData", checkData);
        }

        /// <summary>
        ///     Get the current storage element with only one.  Returns null if there is not entity data for this schema.
        /// </summary>
        /// <returns>DataStorage</returns>
        private DataStorage GetDataStorage()
        {
            var storages = new FilteredElementCollector(_revitDoc)
                .OfClass(typeof(DataStorage)).Cast<DataStorage>();

            // If several storage elements carry this schema, only the first one the collector
            // returns is used.
            return storages.FirstOrDefault(x => x.GetEntity(_schema).IsValid());
        }

        /// <summary>
        ///     create the XS storage element, this should only happen if there is none already.
        /// </summary>
        /// <returns>DataStorage</returns>
        private DataStorage CreateDataStorage()
        {
            using (var t = new Transaction(_revitDoc, MCResources.TransactionName_CreateDataStorage))
            {
                t.Start();

                // Every field is set to empty so later reads get an empty string rather than an
                // unset value.
                var store = DataStorage.Create(_revitDoc);
                var entity = new Entity(_schema);
                var fConfigPath = _schema.GetField("ConfigPath");
                var fReportData = _schema.GetField("LastReport");
                var fCheckData = _schema.GetField("CheckData");
                //Initialize
                entity.Set(fConfigPath, string.Empty);
                entity.Set(fReportData, string.Empty);
                entity.Set(fCheckData, string.Empty);
                store.SetEntity(entity);
                t.Commit();
                return store;
            }
        }
    }
}
