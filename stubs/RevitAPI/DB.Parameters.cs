// Stand-in for the Revit API (the host can't be had): parameters, definitions, bindings and the family manager of Autodesk.Revit.DB.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Parameter
    {
        private object _value;

        /// <summary>Stand-in: a parameter of the definition's storage type, optionally with a value.</summary>
        public Parameter(Definition definition, object value = null)
        {
            Definition = definition;
            StorageType = SpecTypeId.StorageOf(definition.GetDataType());
            if (value != null) _value = Normalize(value);
        }

        public Definition Definition { get; }
        public Element Element { get; internal set; }
        public StorageType StorageType { get; }
        public bool HasValue => _value != null;
        /// <summary>
        /// IsReadOnly and UserModifiable have setters here so callers can mark a parameter, while
        /// in the Revit API both can only be read.
        /// </summary>
        public bool IsReadOnly { get; set; }
        public bool UserModifiable { get; set; } = true;
        public ElementId Id => Definition is InternalDefinition d && d.BuiltInParameter != BuiltInParameter.INVALID ? new ElementId((long)d.BuiltInParameter) : Definition.Id;
        internal Guid? SharedGuid => Definition is ExternalDefinition e ? e.GUID : (Definition as InternalDefinition)?.SharedGuid;
        public bool IsShared => SharedGuid.HasValue;
        public Guid GUID => SharedGuid ?? throw new Exceptions.InvalidOperationException("The parameter is not a shared parameter.");
        /// <summary>Stand-in: the text AsValueString gives when the host would format it in its own way.</summary>
        public string ValueString { get; set; }

        public string AsString() => StorageType == StorageType.String ? (string)_value : null;
        public int AsInteger() => StorageType == StorageType.Integer && _value != null ? (int)_value : 0;
        public double AsDouble() => StorageType == StorageType.Double && _value != null ? (double)_value : 0.0;
        public ElementId AsElementId() => StorageType == StorageType.ElementId && _value != null ? (ElementId)_value : ElementId.InvalidElementId;

        public string AsValueString()
        {
            if (ValueString != null) return ValueString;
            switch (StorageType)
            {
                case StorageType.String: return (string)_value;
                case StorageType.Integer:
                    if (_value == null) return null;
                    return Definition.GetDataType() == SpecTypeId.Boolean.YesNo ? ((int)_value != 0 ? "Yes" : "No") : ((int)_value).ToString(CultureInfo.CurrentCulture);
                case StorageType.Double:
                    if (_value == null) return null;
                    var spec = Definition.GetDataType();
                    if (!UnitUtils.IsMeasurableSpec(spec) || Element?.Document == null) return ((double)_value).ToString("0.##", CultureInfo.CurrentCulture);
                    var unit = Element.Document.GetUnits().GetFormatOptions(spec).GetUnitTypeId();
                    // The number is always shown with at most two decimals, and only the unit is
                    // taken from the document's format options, while the Revit API also applies
                    // that format's rounding and symbol settings.
                    var text = UnitUtils.ConvertFromInternalUnits((double)_value, unit).ToString("0.##", CultureInfo.CurrentCulture);
                    var symbol = UnitTypeId.All.First(x => x.Unit == unit).Symbol;
                    return symbol.Length == 0 ? text : text + " " + symbol;
                case StorageType.ElementId:
                    var id = AsElementId();
                    return id == ElementId.InvalidElementId ? null : Element?.Document?.GetElement(id)?.Name;
                default: return null;
            }
        }

        public bool Set(string value) => SetValue(StorageType.String, value);
        public bool Set(int value) => SetValue(StorageType.Integer, value);
        public bool Set(double value) => SetValue(StorageType.Double, value);
        public bool Set(ElementId value) => SetValue(StorageType.ElementId, value);

        private bool SetValue(StorageType type, object value)
        {
            if (IsReadOnly) throw new Exceptions.InvalidOperationException("The parameter is read-only.");
            if (type != StorageType) return false;
            _value = value;
            ValueString = null;
            return true;
        }

        internal Parameter Clone() => new Parameter(Definition, _value) { IsReadOnly = IsReadOnly, ValueString = ValueString };

        internal static object Normalize(object value) => value switch
        {
            bool b => b ? 1 : 0,
            long l => (int)l,
            float f => (double)f,
            _ => value,
        };

        internal static ForgeTypeId SpecOf(object value) => value switch
        {
            null or string => SpecTypeId.String.Text,
            bool => SpecTypeId.Boolean.YesNo,
            int or long => SpecTypeId.Int.Integer,
            ElementId => SpecTypeId.Reference.Material,
            _ => SpecTypeId.Number,
        };

        public override string ToString() => $"{Definition.Name} = {AsValueString()}";
    }

    public partial class ParameterSet : IEnumerable<Parameter>
    {
        private readonly List<Parameter> _items;
        public ParameterSet() { _items = new List<Parameter>(); }
        internal ParameterSet(IEnumerable<Parameter> items) { _items = items.ToList(); }
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public bool Insert(Parameter item) { if (_items.Contains(item)) return false; _items.Add(item); return true; }
        public bool Contains(Parameter item) => _items.Contains(item);
        public IEnumerator<Parameter> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract partial class Definition
    {
        private static long _nextId = 500000;
        protected Definition(string name, ForgeTypeId dataType)
        {
            Name = name;
            DataType = dataType ?? new ForgeTypeId();
            Id = new ElementId(++_nextId);
        }
        public string Name { get; internal set; }
        internal ForgeTypeId DataType { get; }
        internal ElementId Id { get; }
        public ForgeTypeId GetDataType() => DataType;
        internal ForgeTypeId GroupTypeId { get; set; } = new ForgeTypeId();
        public override string ToString() => Name;
    }

    public partial class InternalDefinition : Definition
    {
        /// <summary>Stand-in: a built-in (or project) parameter definition.</summary>
        public InternalDefinition(string name, ForgeTypeId dataType, BuiltInParameter builtInParameter = BuiltInParameter.INVALID) : base(name, dataType)
        {
            BuiltInParameter = builtInParameter;
        }
        public BuiltInParameter BuiltInParameter { get; }
        public new ElementId Id => BuiltInParameter != BuiltInParameter.INVALID ? new ElementId((long)BuiltInParameter) : base.Id;
        public bool VariesAcrossGroups { get; private set; }
        public bool Visible { get; set; } = true;
        internal Guid? SharedGuid { get; set; }
        public ICollection<ElementId> SetAllowVaryBetweenGroups(Document document, bool allowVaryBetweenGroups)
        {
            VariesAcrossGroups = allowVaryBetweenGroups;
            return new List<ElementId>();
        }
    }

    public partial class ExternalDefinition : Definition
    {
        internal ExternalDefinition(ExternalDefinitionCreationOptions options, DefinitionGroup group) : base(options.Name, options.Type)
        {
            GUID = options.GUID == Guid.Empty ? Guid.NewGuid() : options.GUID;
            Description = options.Description ?? string.Empty;
            UserModifiable = options.UserModifiable;
            Visible = options.Visible;
            HideWhenNoValue = options.HideWhenNoValue;
            OwnerGroup = group;
        }
        public Guid GUID { get; }
        public string Description { get; }
        public bool UserModifiable { get; }
        public bool Visible { get; }
        public bool HideWhenNoValue { get; }
        public DefinitionGroup OwnerGroup { get; }
    }

    public partial class ExternalDefinitionCreationOptions
    {
        public ExternalDefinitionCreationOptions(string name, ForgeTypeId dataType) { Name = name; Type = dataType; }
        public string Name { get; set; }
        public ForgeTypeId Type { get; set; }
        public Guid GUID { get; set; } = Guid.Empty;
        public string Description { get; set; } = string.Empty;
        public bool UserModifiable { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool HideWhenNoValue { get; set; }
    }

    public abstract partial class Binding { }

    public abstract partial class ElementBinding : Binding
    {
        protected ElementBinding(CategorySet categories) { Categories = categories ?? new CategorySet(); }
        public CategorySet Categories { get; set; }
    }

    public partial class InstanceBinding : ElementBinding
    {
        public InstanceBinding() : base(null) { }
        public InstanceBinding(CategorySet categories) : base(categories) { }
    }

    public partial class TypeBinding : ElementBinding
    {
        public TypeBinding() : base(null) { }
        public TypeBinding(CategorySet categories) : base(categories) { }
    }

    /// <summary>Bindings of the document; elements of bound categories get the parameter when it is first asked for.</summary>
    public partial class BindingMap : IEnumerable<Binding>
    {
        private readonly Document _document;
        private readonly List<(InternalDefinition Definition, ElementBinding Binding)> _items = new();

        internal BindingMap(Document document) { _document = document; }

        internal static bool SameDefinition(Definition a, Definition b)
        {
            if (a == null || b == null) return false;
            if (ReferenceEquals(a, b)) return true;
            var ga = a is ExternalDefinition ea ? ea.GUID : (a as InternalDefinition)?.SharedGuid;
            var gb = b is ExternalDefinition eb ? eb.GUID : (b as InternalDefinition)?.SharedGuid;
            if (ga.HasValue || gb.HasValue) return ga == gb;
            return a.Name == b.Name && (a as InternalDefinition)?.BuiltInParameter == (b as InternalDefinition)?.BuiltInParameter;
        }

        private int IndexOf(Definition definition) => _items.FindIndex(x => SameDefinition(x.Definition, definition));

        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public bool Contains(Definition key) => IndexOf(key) >= 0;

        public Binding get_Item(Definition key) { var i = IndexOf(key); return i < 0 ? null : _items[i].Binding; }
        [System.Runtime.CompilerServices.IndexerName("Item2")]
        public Binding this[Definition key] => get_Item(key);

        public bool Insert(Definition key, Binding item) => Insert(key, item, DB.GroupTypeId.Data);

        public bool Insert(Definition key, Binding item, ForgeTypeId groupTypeId)
        {
            if (key == null || item is not ElementBinding binding) throw new Exceptions.ArgumentNullException(key == null ? "key" : "item");
            if (IndexOf(key) >= 0) return false;
            InternalDefinition definition;
            if (key is ExternalDefinition external)
            {
                var spe = SharedParameterElement.Lookup(_document, external.GUID);
                if (spe == null)
                {
                    spe = _document.Add(new SharedParameterElement { Name = external.Name });
                    spe.Definition = new InternalDefinition(external.Name, external.GetDataType()) { SharedGuid = external.GUID, Visible = external.Visible };
                }
                definition = spe.Definition;
            }
            else definition = (InternalDefinition)key;
            definition.GroupTypeId = groupTypeId;
            _items.Add((definition, binding));
            return true;
        }

        public bool ReInsert(Definition key, Binding item) => ReInsert(key, item, null);

        public bool ReInsert(Definition key, Binding item, ForgeTypeId groupTypeId)
        {
            var i = IndexOf(key);
            if (i < 0) return Insert(key, item, groupTypeId ?? DB.GroupTypeId.Data);
            if (item is not ElementBinding binding) return false;
            _items[i] = (_items[i].Definition, binding);
            if (groupTypeId != null) _items[i].Definition.GroupTypeId = groupTypeId;
            return true;
        }

        public bool Remove(Definition key)
        {
            var i = IndexOf(key);
            if (i < 0) return false;
            var definition = _items[i].Definition;
            _items.RemoveAt(i);
            foreach (var e in _document.Elements) e.ParameterList.RemoveAll(x => x.Definition == definition);
            return true;
        }

        public void Clear() { foreach (var x in _items.ToList()) Remove(x.Definition); }

        /// <summary>The definitions bound, in order (the host walks them with an iterator).</summary>
        public IEnumerable<Definition> Definitions => _items.Select(x => (Definition)x.Definition).ToList();

        internal void AddBoundParameters(Element element)
        {
            if (element.Category == null) return;
            foreach (var (definition, binding) in _items)
            {
                if (!binding.Categories.Any(c => c.Id == element.Category.Id)) continue;
                if ((binding is TypeBinding) != (element is ElementType)) continue;
                if (element.ParameterList.Any(x => x.Definition == definition)) continue;
                element.AddParameter(new Parameter(definition));
            }
        }

        public IEnumerator<Binding> GetEnumerator() => _items.Select(x => (Binding)x.Binding).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class CategorySet : IEnumerable<Category>
    {
        private readonly List<Category> _items = new();
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public bool Insert(Category item) { if (item == null) throw new Exceptions.ArgumentNullException("item"); if (Contains(item)) return false; _items.Add(item); return true; }
        public bool Contains(Category item) => item != null && _items.Any(x => x.Id == item.Id);
        public void Clear() => _items.Clear();
        public IEnumerator<Category> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class ElementSet : IEnumerable<Element>
    {
        private readonly List<Element> _items;
        public ElementSet() { _items = new List<Element>(); }
        internal ElementSet(IEnumerable<Element> items) { _items = items.ToList(); }
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public bool Insert(Element item) { if (_items.Contains(item)) return false; _items.Add(item); return true; }
        public bool Contains(Element item) => _items.Contains(item);
        public void Clear() => _items.Clear();
        public IEnumerator<Element> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class FamilyParameter
    {
        internal FamilyParameter(Definition definition, bool isInstance, Guid? guid)
        {
            Definition = definition;
            IsInstance = isInstance;
            SharedGuid = guid;
            StorageType = SpecTypeId.StorageOf(definition.GetDataType());
        }
        public Definition Definition { get; }
        public ElementId Id => Definition.Id;
        public StorageType StorageType { get; }
        public bool IsInstance { get; internal set; }
        /// <summary>
        /// Settable here, while in the Revit API a family parameter's IsReadOnly and UserModifiable
        /// can only be read.
        /// </summary>
        public bool IsReadOnly { get; set; }
        public bool UserModifiable { get; set; } = true;
        internal Guid? SharedGuid { get; }
        public bool IsShared => SharedGuid.HasValue;
        public Guid GUID => SharedGuid ?? throw new Exceptions.InvalidOperationException("The parameter is not a shared parameter.");
        /// <summary>
        /// Always an empty id in this stub, while the Revit API gives the unit in which a
        /// measurable family parameter's values are shown.
        /// </summary>
        public ForgeTypeId GetUnitTypeId() => new ForgeTypeId();
        public override string ToString() => Definition.Name;
    }

    public partial class FamilyParameterSet : IEnumerable<FamilyParameter>
    {
        private readonly List<FamilyParameter> _items;
        internal FamilyParameterSet(IEnumerable<FamilyParameter> items) { _items = items.ToList(); }
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public bool Contains(FamilyParameter item) => _items.Contains(item);
        public IEnumerator<FamilyParameter> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class FamilyType
    {
        internal readonly Dictionary<FamilyParameter, object> Values = new();
        internal FamilyType(string name) { Name = name; }
        public string Name { get; internal set; }
        public bool HasValue(FamilyParameter familyParameter) => Values.ContainsKey(familyParameter);
        public string AsString(FamilyParameter familyParameter) =>
            familyParameter.StorageType == StorageType.String && Values.TryGetValue(familyParameter, out var v) ? (string)v : null;
        public double? AsDouble(FamilyParameter familyParameter) =>
            familyParameter.StorageType == StorageType.Double && Values.TryGetValue(familyParameter, out var v) ? (double)v : null;
        public int? AsInteger(FamilyParameter familyParameter) =>
            familyParameter.StorageType == StorageType.Integer && Values.TryGetValue(familyParameter, out var v) ? (int)v : null;
        public ElementId AsElementId(FamilyParameter familyParameter) =>
            familyParameter.StorageType == StorageType.ElementId && Values.TryGetValue(familyParameter, out var v) ? (ElementId)v : null;
        /// <summary>
        /// The stored value becomes text through the current culture only, with no units or unit
        /// symbols, unlike the Revit API, which formats it by the document's units.
        /// </summary>
        public string AsValueString(FamilyParameter familyParameter) => Values.TryGetValue(familyParameter, out var v) ? Convert.ToString(v, CultureInfo.CurrentCulture) : null;
        public override string ToString() => Name;
    }

    public partial class FamilyTypeSet : IEnumerable<FamilyType>
    {
        private readonly List<FamilyType> _items;
        internal FamilyTypeSet(IEnumerable<FamilyType> items) { _items = items.ToList(); }
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public IEnumerator<FamilyType> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Parameters and types of a family document; values are kept per type and set on the current type.</summary>
    public partial class FamilyManager
    {
        private readonly Document _document;
        private readonly List<FamilyParameter> _parameters = new();
        private readonly List<FamilyType> _types = new();

        internal FamilyManager(Document document) { _document = document; }

        public FamilyTypeSet Types => new FamilyTypeSet(_types);
        public FamilyParameterSet Parameters => new FamilyParameterSet(_parameters);
        public IList<FamilyParameter> GetParameters() => _parameters.ToList();

        private FamilyType _current;
        public FamilyType CurrentType
        {
            get => _current;
            set
            {
                if (value == null || !_types.Contains(value)) throw new Exceptions.ArgumentException("The type does not belong to this family.");
                _current = value;
            }
        }

        public FamilyType NewType(string typeName)
        {
            if (_types.Any(x => x.Name == typeName)) throw new Exceptions.ArgumentException("The type name is already in use.");
            var type = new FamilyType(typeName);
            if (_current != null) foreach (var kv in _current.Values) type.Values[kv.Key] = kv.Value;
            _types.Add(type);
            return _current = type;
        }

        public void RenameCurrentType(string typeName)
        {
            if (_current == null) throw new Exceptions.InvalidOperationException("There is no current type.");
            if (_types.Any(x => x != _current && x.Name == typeName)) throw new Exceptions.ArgumentException("The type name is already in use.");
            _current.Name = typeName;
        }

        public FamilyParameter get_Parameter(string name) => _parameters.FirstOrDefault(x => x.Definition.Name == name);
        public FamilyParameter get_Parameter(Guid guid) => _parameters.FirstOrDefault(x => x.SharedGuid == guid);
        public FamilyParameter get_Parameter(BuiltInParameter parameterId) =>
            _parameters.FirstOrDefault(x => parameterId != BuiltInParameter.INVALID && (x.Definition as InternalDefinition)?.BuiltInParameter == parameterId);
        public FamilyParameter get_Parameter(Definition definition) =>
            _parameters.FirstOrDefault(x => BindingMap.SameDefinition(x.Definition, definition) || (definition is ExternalDefinition e && x.SharedGuid == e.GUID));

        public FamilyParameter AddParameter(ExternalDefinition familyDefinition, ForgeTypeId groupTypeId, bool isInstance)
        {
            if (get_Parameter(familyDefinition.GUID) != null || get_Parameter(familyDefinition.Name) != null)
                throw new Exceptions.InvalidOperationException("A parameter with this name or GUID already exists in the family.");
            var definition = new InternalDefinition(familyDefinition.Name, familyDefinition.GetDataType()) { SharedGuid = familyDefinition.GUID, GroupTypeId = groupTypeId };
            return Add(new FamilyParameter(definition, isInstance, familyDefinition.GUID));
        }

        public FamilyParameter AddParameter(string parameterName, ForgeTypeId groupTypeId, ForgeTypeId specTypeId, bool isInstance)
        {
            if (get_Parameter(parameterName) != null) throw new Exceptions.InvalidOperationException("A parameter with this name already exists in the family.");
            return Add(new FamilyParameter(new InternalDefinition(parameterName, specTypeId) { GroupTypeId = groupTypeId }, isInstance, null));
        }

        /// <summary>Stand-in: a built-in family parameter (e.g. a type's OmniClass number).</summary>
        public FamilyParameter AddBuiltInParameter(BuiltInParameter parameterId, string name, ForgeTypeId specTypeId, bool isInstance) =>
            Add(new FamilyParameter(new InternalDefinition(name, specTypeId, parameterId), isInstance, null));

        private FamilyParameter Add(FamilyParameter parameter) { _parameters.Add(parameter); return parameter; }

        /// <summary>
        /// Any parameter is removed here, built-in ones included, while the Revit API refuses to
        /// remove built-in family parameters and throws.
        /// </summary>
        public void RemoveParameter(FamilyParameter familyParameter)
        {
            _parameters.Remove(familyParameter);
            foreach (var t in _types) t.Values.Remove(familyParameter);
        }

        public void Set(FamilyParameter familyParameter, string value) => SetValue(familyParameter, StorageType.String, value);
        public void Set(FamilyParameter familyParameter, int value) => SetValue(familyParameter, StorageType.Integer, value);
        public void Set(FamilyParameter familyParameter, double value) => SetValue(familyParameter, StorageType.Double, value);
        public void Set(FamilyParameter familyParameter, ElementId value) => SetValue(familyParameter, StorageType.ElementId, value);

        private void SetValue(FamilyParameter parameter, StorageType type, object value)
        {
            if (_current == null) throw new Exceptions.InvalidOperationException("There is no current type.");
            if (!_parameters.Contains(parameter)) throw new Exceptions.ArgumentException("The parameter does not belong to this family.");
            if (parameter.StorageType != type) throw new Exceptions.ArgumentException("The value does not match the parameter's storage type.");
            if (parameter.IsReadOnly) throw new Exceptions.InvalidOperationException("The parameter is read-only.");
            _current.Values[parameter] = value;
        }
    }
}
