// Stand-in for the Revit API (the host can't be had): Autodesk.Revit.DB.ExtensibleStorage, with a process-wide schema registry and entities kept on elements.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public enum AccessLevel { Public = 1, Vendor = 2 }

    public partial class Schema
    {
        internal static readonly Dictionary<Guid, Schema> Registry = new();
        private readonly List<Field> _fields;

        internal Schema(SchemaBuilder builder)
        {
            GUID = builder.Guid;
            SchemaName = builder.Name;
            Documentation = builder.Doc;
            _fields = builder.Fields.Select(x => new Field(this, x.Name, x.ValueType, x.Doc)).ToList();
        }

        public Guid GUID { get; }
        public string SchemaName { get; }
        public string Documentation { get; }
        public bool IsValidObject => Registry.ContainsKey(GUID);

        public static Schema Lookup(Guid guid) => Registry.TryGetValue(guid, out var s) ? s : null;
        public Field GetField(string fieldName) => _fields.FirstOrDefault(x => x.FieldName == fieldName);
        public override string ToString() => SchemaName;
    }

    public partial class SchemaBuilder
    {
        internal readonly List<FieldBuilder> Fields = new();
        internal Guid Guid { get; }
        internal string Name { get; private set; }
        internal string Doc { get; private set; }

        public SchemaBuilder(Guid guid) { Guid = guid; }

        public SchemaBuilder SetSchemaName(string name) { Name = name; return this; }
        /// <summary>
        /// The vendor id is dropped here, while the Revit API stores it on the schema and needs it
        /// when either access level is Vendor.
        /// </summary>
        public SchemaBuilder SetVendorId(string vendorId) => this;
        public SchemaBuilder SetDocumentation(string documentation) { Doc = documentation; return this; }
        /// <summary>
        /// Both access levels are ignored in this stub, so every caller can read and write every
        /// entity, while the Revit API limits Vendor access to add-ins of the schema's vendor.
        /// </summary>
        public SchemaBuilder SetReadAccessLevel(AccessLevel readAccessLevel) => this;
        public SchemaBuilder SetWriteAccessLevel(AccessLevel writeAccessLevel) => this;

        public FieldBuilder AddSimpleField(string fieldName, Type fieldType)
        {
            if (Fields.Any(x => x.Name == fieldName)) throw new Exceptions.ArgumentException("A field with this name already exists.");
            var f = new FieldBuilder(fieldName, fieldType);
            Fields.Add(f);
            return f;
        }

        public Schema Finish()
        {
            if (string.IsNullOrEmpty(Name)) throw new Exceptions.InvalidOperationException("The schema needs a name.");
            if (Schema.Registry.ContainsKey(Guid)) throw new Exceptions.InvalidOperationException("A schema with this GUID already exists.");
            return Schema.Registry[Guid] = new Schema(this);
        }
    }

    public partial class FieldBuilder
    {
        internal FieldBuilder(string name, Type valueType) { Name = name; ValueType = valueType; }
        internal string Name { get; }
        internal Type ValueType { get; }
        internal string Doc { get; private set; }
        public FieldBuilder SetDocumentation(string documentation) { Doc = documentation; return this; }
    }

    public partial class Field
    {
        internal Field(Schema schema, string name, Type valueType, string documentation) { Schema = schema; FieldName = name; ValueType = valueType; Documentation = documentation; }
        public Schema Schema { get; }
        public string FieldName { get; }
        public Type ValueType { get; }
        public string Documentation { get; }
        public Guid SchemaGUID => Schema.GUID;
    }

    /// <summary>Values of one schema's fields; elements hand out and keep copies, as the host does.</summary>
    public partial class Entity
    {
        private readonly Dictionary<string, object> _values = new();

        public Entity() { }
        public Entity(Schema schema) { Schema = schema ?? throw new Exceptions.ArgumentNullException(nameof(schema)); }
        public Entity(Guid guid) : this(Schema.Lookup(guid)) { }

        public Schema Schema { get; }
        public Guid SchemaGUID => Schema?.GUID ?? Guid.Empty;
        public bool IsValid() => Schema != null;
        public bool IsValidObject => true;

        public FieldType Get<FieldType>(Field field) => Get<FieldType>(CheckField(field).FieldName);
        public FieldType Get<FieldType>(string fieldName)
        {
            CheckField(Schema?.GetField(fieldName));
            return _values.TryGetValue(fieldName, out var v) ? (FieldType)v : default;
        }

        public void Set<FieldType>(Field field, FieldType value) => Set(CheckField(field).FieldName, value);
        public void Set<FieldType>(string fieldName, FieldType value)
        {
            var field = CheckField(Schema?.GetField(fieldName));
            if (!field.ValueType.IsAssignableFrom(typeof(FieldType))) throw new Exceptions.ArgumentException("The value type does not match the field.");
            _values[fieldName] = value;
        }

        public void Clear(Field field) => _values.Remove(field.FieldName);

        private Field CheckField(Field field)
        {
            if (!IsValid()) throw new Exceptions.InvalidOperationException("The entity is not valid.");
            if (field == null || field.Schema.GUID != Schema.GUID) throw new Exceptions.ArgumentException("The field does not belong to the entity's schema.");
            return field;
        }

        internal Entity Copy()
        {
            var copy = new Entity(Schema);
            foreach (var kv in _values) copy._values[kv.Key] = kv.Value;
            return copy;
        }
    }

    public partial class DataStorage : Element
    {
        public static DataStorage Create(Document document) => document.Add(new DataStorage());
    }
}
