/*
 * Stores string data in a Revit extensible storage schema identified by a GUID string. The entity
 * sits on the family element in family documents and on Project Information in projects. The
 * constructor finds the schema or creates it, and creating it also attaches an empty entity;
 * GetFieldData and SetFieldData attach one on demand before reading or writing. Each change first
 * tries its own Transaction and, on failure, retries in a SubTransaction, which only works inside
 * a transaction already open on the document. DoesDocumentHaveFieldData reads without using this
 * state and changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Exceptions;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace DALTATRO.Common.RevitAPI
{
    public class XSManager
    {
        private readonly string _myId;
        private readonly string _vendorId;
        private readonly string _schemaName;
        private readonly string _schemaDescription;

        /// <summary>
        /// Maps each field name to its documentation. The keys become the schema's string fields
        /// and are the fields that AttachEntity resets.
        /// </summary>
        private readonly Dictionary<string, string> _fields;
        private readonly Schema _schema;
        /// <summary>
        /// vendorId may be null or empty, which makes the schema public. transactionName is used
        /// only when the schema has to be created.
        /// </summary>
        public XSManager(Document doc, string myGuid, string vendorId, string schName, string schDesc, Dictionary<string, string> fields, string transactionName = "Add Extensible Storage")
        {
            RevitDoc = doc ?? throw new ArgumentNullException(nameof(doc));
            _myId = myGuid ?? throw new ArgumentNullException(nameof(myGuid));
            _vendorId = vendorId;
            _schemaName = schName ?? throw new ArgumentNullException(nameof(schName));
            _schemaDescription = schDesc ?? throw new ArgumentNullException(nameof(schDesc));
            _fields = fields;
            if (transactionName == null)
            {
                throw new ArgumentNullException(nameof(transactionName));
            }

            // new Guid throws FormatException for a malformed id. When Lookup finds the schema
            // already in memory, nothing is created and the fields dictionary is not compared with
            // that schema.
            var schema = Schema.Lookup(new System.Guid(_myId));
            if (schema != null)
            {
                _schema = schema;
                return;
            }

            try
            {
                using var t = new Transaction(RevitDoc, transactionName);
                if (t.Start() != TransactionStatus.Started)
                {
                    throw new TransactionFailureException("Transaction failed to start");
                }

                _schema = CreateSchema();
                t.Commit();
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException invalidOperationException)
            {
                //we eat this exception if the transaction fails to start because we are running in a transaction. Lets use a subtransaction instead and try again
                ServiceContainer.CommonLogger.AddLine(
                    $"First chance InvalidOperation exception trying to create transaction for XS Manager: {invalidOperationException}");
                // Anything thrown inside this catch block, including the rethrow below, skips the
                // sibling catch (Exception) clause. A sub-transaction failure is therefore logged
                // once and then propagates.
                try
                {
                    using var t = new SubTransaction(RevitDoc);
                    if (t.Start() != TransactionStatus.Started)
                    {
                        throw new TransactionFailureException("Transaction failed to start", invalidOperationException);
                    }

                    _schema = CreateSchema();
                    t.Commit();
                }
                catch (Exception ex)
                {
                    ServiceContainer.CommonLogger.AddLine(
                        $"Exception trying to create sub-transaction for XS Manager: {ex}");
                    throw; //rethrow the exception
                }
            }
            catch (Exception ex)
            {
                // Other failures of the first attempt are logged and rethrown without trying a
                // sub-transaction.
                ServiceContainer.CommonLogger.AddLine(
                    $"First chance General exception trying to create transaction for XS Manager: {ex}");
                throw; //rethrow the exception
            }
            

        }

        public Document RevitDoc { get; }
        /// <summary>
        /// Returns the value of the given field
        /// </summary>
        public string GetFieldData(string fieldName, bool attachEntityIfInvalid = true, string transactionName = "Set Extensible Storage")
        {
            // Family documents keep the entity on OwnerFamily and projects on ProjectInformation.
            // Every member makes the same choice, so all of them touch the same element.
            var target = RevitDoc.IsFamilyDocument ? (Element)RevitDoc.OwnerFamily : RevitDoc.ProjectInformation;
            var entity = target.GetEntity(_schema);
            if (!entity.IsValid())
            {
                // Without attaching, a missing entity reads as an empty string and the document is
                // left unchanged.
                if (!attachEntityIfInvalid)
                {
                    return string.Empty;
                }

                try
                {
                    using var t = new Transaction(RevitDoc, transactionName);
                    t.Start();
                    AttachEntity(_schema);
                    t.Commit();
                }
                catch
                {
                    // Any exception from the transaction attempt triggers this retry. A
                    // SubTransaction needs an open transaction, so outside one it throws as well.
                    using var t = new SubTransaction(RevitDoc);
                    t.Start();
                    AttachEntity(_schema);
                    t.Commit();
                }
                // The entity is re-read because the earlier one was invalid. A freshly attached
                // entity holds empty strings, so this first read returns empty.
                entity = target.GetEntity(_schema);
            }

            return entity.Get<string>(_schema.GetField(fieldName));
        }
        /// <summary>
        /// Writes a new value of the given field to the target element
        /// </summary>
        public void SetFieldData(string fieldName, string fieldValue, string transactionName, string setTransactionName = "Set Extensible Storage")
        {
            var target = RevitDoc.IsFamilyDocument ? (Element)RevitDoc.OwnerFamily : RevitDoc.ProjectInformation;
            var entity = target.GetEntity(_schema);
            if (!entity.IsValid())
            {
                try
                {
                    using var t = new Transaction(RevitDoc, setTransactionName);
                    t.Start();
                    AttachEntity(_schema);
                    t.Commit();
                }
                catch
                {
                    using var t = new SubTransaction(RevitDoc);
                    t.Start();
                    AttachEntity(_schema);
                    t.Commit();
                }

                entity = target.GetEntity(_schema);
            }

            var field = _schema.GetField(fieldName);

            try
            {
                using var t = new Transaction(RevitDoc, transactionName);
                t.Start();
                // A null value is stored as an empty string. The entity is a copy, so the change
                // reaches the element only through SetEntity.
                entity.Set(field, fieldValue ?? string.Empty);
                target.SetEntity(entity);
                t.Commit();
            }
            catch
            {
                using var t = new SubTransaction(RevitDoc);
                t.Start();
                entity.Set(field, fieldValue ?? string.Empty);
                target.SetEntity(entity);
                t.Commit();
            }
        }

        /// <summary>
        /// Used to determine if a document holds a non-empty value for the given field without attaching any storage to it.
        /// </summary>
        public static bool DoesDocumentHaveFieldData(Document doc, string schemaId, string fieldName)
        {
            // Nothing is attached here, so this can run without a transaction. It returns false
            // when the schema is not in memory, the entity is missing, or the value is empty.
            var schema = Schema.Lookup(new System.Guid(schemaId));
            if (schema == null)
            {
                return false;
            }
            var target = doc.IsFamilyDocument ? (Element)doc.OwnerFamily : doc.ProjectInformation;
            var entity = target.GetEntity(schema);
            if (!entity.IsValid())
            {
                return false;
            }

            return !string.IsNullOrEmpty(entity.Get<string>(schema.GetField(fieldName)));
        }
        private void AttachEntity(Schema schema)
        {
            if (schema == null)
            {
                throw new ArgumentNullException(nameof(schema));
            }

            // SetEntity modifies the document, so this runs only inside an open transaction or
            // sub-transaction. A new entity replaces any stored one and would wipe its values,
            // which is why callers use this only for a new schema or when no valid entity exists.
            var entity = new Entity(schema);
            // doesn't matter if the entity was created new or was there already, it re-sets it either way
            var fields = _fields.Select(k => schema.GetField(k.Key));
            foreach (var field in fields)
            {
                // Each field gets an explicit empty string, which GetFieldData returns until a
                // value is set.
                entity.Set(field, string.Empty);
            }

            var target = RevitDoc.IsFamilyDocument ? (Element)RevitDoc.OwnerFamily : RevitDoc.ProjectInformation;
            target.SetEntity(entity);
        }
        private Schema CreateSchema()
        {
            //set access level - vendor specific when a vendor id is given, public otherwise
            var schBuilder = new SchemaBuilder(new System.Guid(_myId));
            if (!string.IsNullOrEmpty(_vendorId))
            {
                schBuilder.SetReadAccessLevel(AccessLevel.Vendor);
                schBuilder.SetWriteAccessLevel(AccessLevel.Vendor);
                // Vendor access limits reading and writing to add-ins registered with this vendor
                // id.
                schBuilder.SetVendorId(_vendorId);
            }
            else
            {
                schBuilder.SetReadAccessLevel(AccessLevel.Public);
                schBuilder.SetWriteAccessLevel(AccessLevel.Public);
            }

            schBuilder.SetSchemaName(_schemaName);
            schBuilder.SetDocumentation(_schemaDescription);
            foreach (var field in _fields)
            {
                // Each dictionary key becomes a string field, and its value becomes that field's
                // documentation.
                schBuilder.AddSimpleField(field.Key, typeof(string)).SetDocumentation(field.Value);
            }

            var schema = schBuilder.Finish();

            //Attach entity that holds the field data on project or family level
            AttachEntity(schema);
            return schema;
        }
    }
}
