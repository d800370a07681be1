/*
 * Serialize builds one document with a declaration and a root, and appends a section only for each
 * non-null input. The three readers work apart from one another, so SettingsService can take
 * whichever sections the stored XML holds and use defaults for the rest. Category ids become names
 * through the built-in category service, and the category data service gives the supported set
 * used for "*". Settings go through reflection over SettingManager's option properties, plus
 * explicit elements for categories, naming and attributes. Booleans are written as "true"/"false"
 * and read by comparing with "true", so any other text reads back as false.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.API.Services.Implementation
{
    /// <summary>
    /// Reads and writes the COBie data XML: &lt;COBieData Version="2.0"&gt; holding
    /// &lt;ContactList&gt;, &lt;COBieSettings&gt; and &lt;ParameterMap&gt;. Each reader finds its node
    /// anywhere in the document and returns null when it is missing. In a mapping's Categories,
    /// "*" stands for every supported component category; a mapping without Field nodes maps to
    /// its root parameter.
    /// </summary>
    public class XmlSerializer
    {
        private readonly IBuiltInCategoryService _builtInCategoryService;
        private readonly ICategoryDataService _categoryDataService;

        public XmlSerializer(IBuiltInCategoryService builtInCategoryService, ICategoryDataService categoryDataService)
        {
            _builtInCategoryService = builtInCategoryService ?? throw new ArgumentNullException(nameof(builtInCategoryService));
            _categoryDataService = categoryDataService ?? throw new ArgumentNullException(nameof(categoryDataService));
        }

        /// <summary>
        /// Sections come in the order contacts, settings, map; an omitted section makes its reader
        /// return null on the next load.
        /// </summary>
        public XmlDocument Serialize(ContactDialogVM contacts, SettingManager settings, ParameterMap map)
        {
            var xd = new XmlDocument();
            xd.AppendChild(xd.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
            var root = xd.CreateElement("COBieData");
            root.SetAttribute("Version", "2.0");
            xd.AppendChild(root);
            if (contacts != null)
                root.AppendChild(SerializeContacts(xd, contacts));
            if (settings != null)
                root.AppendChild(SerializeSettings(xd, settings));
            if (map != null)
                root.AppendChild(SerializeParameterMap(xd, map));
            return xd;
        }

        #region Parameter map
        public ParameterMap? DeSerializeParameterMap(XmlDocument xd)
        {
            // GetElementsByTagName searches all descendants and only the first match is used; an
            // empty list yields null from the indexer, so the pattern fails and null is returned.
            if (xd.GetElementsByTagName("ParameterMap")[0] is not XmlElement el)
                return null;
            // Fetched once per call so "*" can expand to the same supported ids for every mapping.
            var supported = _categoryDataService.GetCategories().Select(x => x.BicId).ToList();
            // GetAttribute gives an empty string for a missing attribute, which ParseEnum turns
            // into the fallback.
            var map = new ParameterMap { System = ParseEnum(el.GetAttribute("System"), ParameterSystems.Extension) };
            foreach (XmlElement m in el.GetElementsByTagName("Mapping"))
            {
                var mapping = new ParameterMapping
                {
                    RootParameterName = m.GetAttribute("Root"),
                    SheetType = ParseEnum(m.GetAttribute("Sheet"), CobieSheets.None),
                    ColumnType = ParseEnum(m.GetAttribute("Column"), ColumnTypes.None),
                    IsInstance = m.GetAttribute("Instance") == "true",
                    SupportsMultipleParameters = m.GetAttribute("Multiple") == "true"
                };
                // For example "* 12345" gives every supported id, then the number 12345 unless it
                // is already present; duplicates are never added, and a name resolving to -1 is
                // skipped.
                foreach (var name in m.GetAttribute("Categories").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (name == "*")
                        mapping.BICategories.AddRange(supported.Except(mapping.BICategories));
                    else if (GetCategoryId(name) is var id && id != -1 && !mapping.BICategories.Contains(id))
                        mapping.BICategories.Add(id);
                }
                // Searches only this mapping's descendants, so Field nodes of other mappings are
                // not mixed in.
                var fields = m.GetElementsByTagName("Field");
                foreach (XmlElement f in fields)
                    mapping.Fields.Add(new ParameterMappingField { Text = f.GetAttribute("Text"), IsPlainText = f.GetAttribute("PlainText") == "true" });
                // The derived field is not plain text, and since fields are always written, the
                // next load reads it back as an explicit Field node.
                if (fields.Count == 0)
                    mapping.Fields.Add(new ParameterMappingField { Text = mapping.RootParameterName });
                map.Mappings.Add(mapping);
            }
            return map;
        }

        private XmlElement SerializeParameterMap(XmlDocument xd, ParameterMap map)
        {
            // Must match the set the reader expands "*" to, or a stored "*" would read back as a
            // different list.
            var supported = _categoryDataService.GetCategories().Select(x => x.BicId).ToList();
            var el = xd.CreateElement("ParameterMap");
            el.SetAttribute("System", map.System.ToString());
            foreach (var mapping in map.Mappings)
            {
                var m = xd.CreateElement("Mapping");
                m.SetAttribute("Root", mapping.RootParameterName);
                m.SetAttribute("Sheet", mapping.SheetType.ToString());
                m.SetAttribute("Column", mapping.ColumnType.ToString());
                m.SetAttribute("Instance", mapping.IsInstance ? "true" : "false");
                m.SetAttribute("Multiple", mapping.SupportsMultipleParameters ? "true" : "false");
                // The Count check matters because All over an empty list is true, which would
                // write "*" for every mapping. Example: supported {A, B} and mapping {A, B, C}
                // gives "* " plus C's name; mapping {A} gives just A's name.
                bool all = supported.Count > 0 && supported.All(mapping.BICategories.Contains);
                var ids = all ? mapping.BICategories.Except(supported) : mapping.BICategories;
                // With "*" and no extras this is "* ", whose trailing space the reader's
                // RemoveEmptyEntries drops.
                m.SetAttribute("Categories", (all ? "* " : string.Empty) + string.Join(" ", ids.Select(GetCategoryName)));
                foreach (var field in mapping.Fields)
                {
                    var f = xd.CreateElement("Field");
                    f.SetAttribute("Text", field.Text);
                    f.SetAttribute("PlainText", field.IsPlainText ? "true" : "false");
                    m.AppendChild(f);
                }
                el.AppendChild(m);
            }
            return el;
        }

        /// <summary>
        /// Categories the host enum does not name are written, and read, as their number.
        /// </summary>
        private long GetCategoryId(string name)
        {
            // Numeric text is parsed with the invariant culture, so "-5" or "123" never reaches
            // the name lookup.
            return long.TryParse(name, NumberStyles.Integer, CultureInfo.InvariantCulture, out var id) ? id : _builtInCategoryService.GetBuiltInCategoryId(name);
        }

        private string GetCategoryName(long id)
        {
            return _builtInCategoryService.GetBuiltInCategoryName(id);
        }
        #endregion

        #region Contacts
        /// <summary>
        /// A Contact whose ID is not a valid GUID keeps the ID the Contact constructor set.
        /// </summary>
        public ContactDialogVM? DeSerializeContacts(XmlDocument xd)
        {
            if (xd.GetElementsByTagName("ContactList")[0] is not XmlElement el)
                return null;
            var vm = new ContactDialogVM();
            foreach (XmlElement c in el.GetElementsByTagName("Contact"))
            {
                var contact = new Contact();
                if (Guid.TryParse(c.GetAttribute("ID"), out var id))
                    contact.ID = id;
                foreach (var field in contact.AllFields)
                    field.Value = c.GetAttribute(field.DataType.ToString());
                vm.Contacts.Add(contact);
            }
            vm.Clean();
            return vm;
        }

        private XmlElement SerializeContacts(XmlDocument xd, ContactDialogVM contacts)
        {
            var el = xd.CreateElement("ContactList");
            foreach (var contact in contacts.Contacts)
            {
                var c = xd.CreateElement("Contact");
                c.SetAttribute("ID", contact.ID.ToString());
                foreach (var field in contact.AllFields)
                    c.SetAttribute(field.DataType.ToString(), field.Value ?? string.Empty);
                el.AppendChild(c);
            }
            return el;
        }
        #endregion

        #region Settings
        /// <summary>
        /// The plain option values: every writable enum, bool or string property of the settings.
        /// </summary>
        private static PropertyInfo[] OptionProperties => typeof(SettingManager).GetProperties()
            .Where(x => x.GetSetMethod() != null && (x.PropertyType.IsEnum || x.PropertyType == typeof(bool) || x.PropertyType == typeof(string))).ToArray();

        /// <summary>
        /// Only these four properties are written as Naming elements, and the reader ignores any
        /// other Property value.
        /// </summary>
        private static readonly string[] _namings = { nameof(SettingManager.NamingSpaces), nameof(SettingManager.NamingType), nameof(SettingManager.NamingComponent), nameof(SettingManager.NamingSystem) };

        public SettingManager? DeSerializeSettings(XmlDocument xd)
        {
            if (xd.GetElementsByTagName("COBieSettings")[0] is not XmlElement el)
                return null;

            var categories = new ObservableCollection<CategoryData>();
            foreach (XmlElement c in el.GetElementsByTagName("Category"))
            {
                // long.Parse throws if Id is missing or not a number, aborting the whole read;
                // each room option falls back to Space.
                var cat = _categoryDataService.GetCategoryDataById(long.Parse(c.GetAttribute("Id"), CultureInfo.InvariantCulture),
                    ParseEnum(c.GetAttribute("Default"), RoomOptionTypes.Space), ParseEnum(c.GetAttribute("AllMep"), RoomOptionTypes.Space), ParseEnum(c.GetAttribute("MepRun"), RoomOptionTypes.Space));
                cat.AsRoom = c.GetAttribute("AsRoom") == "true";
                categories.Add(cat);
            }
            // The options below are set on this instance, so any property whose attribute is
            // absent keeps the value the constructor gave it.
            var settings = new SettingManager(categories);

            // Unlike ParseEnum, Enum.IsDefined with a string accepts only an exact declared name,
            // so numeric text such as "2" leaves the property unchanged.
            foreach (var p in OptionProperties.Where(x => el.HasAttribute(x.Name)))
            {
                string text = el.GetAttribute(p.Name);
                if (p.PropertyType.IsEnum)
                {
                    if (Enum.IsDefined(p.PropertyType, text))
                        p.SetValue(settings, Enum.Parse(p.PropertyType, text));
                }
                else if (p.PropertyType == typeof(bool))
                    p.SetValue(settings, text == "true");
                else
                    p.SetValue(settings, text);
            }

            // The existing NamingConfiguration is changed in place: its fields are cleared and
            // refilled from the element, so stored order is kept.
            foreach (XmlElement n in el.GetElementsByTagName("Naming"))
            {
                var p = typeof(SettingManager).GetProperty(n.GetAttribute("Property"));
                if (p == null || !_namings.Contains(p.Name))
                    continue;
                // The cast assumes each listed property holds a NamingConfiguration, which the
                // _namings check limits to the four names.
                var naming = (NamingConfiguration)p.GetValue(settings);
                naming.UseSeparator = n.GetAttribute("UseSeparator") == "true";
                naming.Separator = n.GetAttribute("Separator");
                naming.Fields.Clear();
                foreach (XmlElement f in n.GetElementsByTagName("Field"))
                    naming.Fields.Add(new NamingFieldData { FieldValue = ParseEnum(f.GetAttribute("Value"), NameFields.NA), FieldText = f.GetAttribute("Text") });
            }

            foreach (XmlElement a in el.GetElementsByTagName("Attribute"))
            {
                var cpd = new CategoryParameterData(long.Parse(a.GetAttribute("Id"), CultureInfo.InvariantCulture), a.GetAttribute("BicName")) { CatName = a.GetAttribute("Name") };
                // A Params element without a valid Type becomes a ParameterTypes.Type list.
                foreach (XmlElement l in a.GetElementsByTagName("Params"))
                {
                    var list = new ParamList(ParseEnum(l.GetAttribute("Type"), ParameterTypes.Type));
                    // Like Id, Bip goes through long.Parse and throws when missing or non-numeric.
                    foreach (XmlElement p in l.GetElementsByTagName("Param"))
                        list.Params.Add(new ParameterData(p.GetAttribute("Name"), p.GetAttribute("Instance") == "true", p.GetAttribute("Spec"), long.Parse(p.GetAttribute("Bip"), CultureInfo.InvariantCulture)) { IsChecked = p.GetAttribute("Checked") == "true" });
                    cpd.ParamLists.Add(list);
                }
                settings.Attributes.Add(cpd);
            }

            settings.Clean();
            return settings;
        }

        /// <summary>
        /// Writes the same four parts the reader expects: option attributes on the element, then
        /// Category, Naming and Attribute children.
        /// </summary>
        private XmlElement SerializeSettings(XmlDocument xd, SettingManager settings)
        {
            var el = xd.CreateElement("COBieSettings");
            foreach (var p in OptionProperties)
            {
                object value = p.GetValue(settings);
                // Examples: true gives "true", an enum gives its name, and a null string gives "",
                // which reads back as "" rather than null.
                el.SetAttribute(p.Name, value is bool b ? (b ? "true" : "false") : value?.ToString() ?? string.Empty);
            }

            foreach (var cat in settings.CategorySettings)
            {
                var c = xd.CreateElement("Category");
                c.SetAttribute("Id", cat.BicId.ToString(CultureInfo.InvariantCulture));
                c.SetAttribute("Default", cat.DefaultOption.ToString());
                c.SetAttribute("AllMep", cat.AllMepOption.ToString());
                c.SetAttribute("MepRun", cat.MepRunOption.ToString());
                c.SetAttribute("AsRoom", cat.AsRoom ? "true" : "false");
                el.AppendChild(c);
            }

            // All four naming configurations are always written, even with no fields, so a reload
            // clears and refills each one.
            foreach (var name in _namings)
            {
                var naming = (NamingConfiguration)typeof(SettingManager).GetProperty(name).GetValue(settings);
                var n = xd.CreateElement("Naming");
                n.SetAttribute("Property", name);
                n.SetAttribute("UseSeparator", naming.UseSeparator ? "true" : "false");
                n.SetAttribute("Separator", naming.Separator ?? string.Empty);
                foreach (var field in naming.Fields)
                {
                    var f = xd.CreateElement("Field");
                    f.SetAttribute("Value", field.FieldValue.ToString());
                    f.SetAttribute("Text", field.FieldText ?? string.Empty);
                    n.AppendChild(f);
                }
                el.AppendChild(n);
            }

            foreach (var cpd in settings.Attributes)
            {
                var a = xd.CreateElement("Attribute");
                a.SetAttribute("Id", cpd.BicId.ToString(CultureInfo.InvariantCulture));
                // BicName is written as is, with no null guard like Name and Spec have.
                a.SetAttribute("BicName", cpd.BicName);
                a.SetAttribute("Name", cpd.CatName ?? string.Empty);
                foreach (var list in cpd.ParamLists)
                {
                    var l = xd.CreateElement("Params");
                    l.SetAttribute("Type", list.ParamType.ToString());
                    foreach (var pd in list.Params)
                    {
                        var p = xd.CreateElement("Param");
                        p.SetAttribute("Name", pd.ParamName);
                        p.SetAttribute("Instance", pd.IsInstance ? "true" : "false");
                        p.SetAttribute("Spec", pd.SpecTypeId ?? string.Empty);
                        p.SetAttribute("Bip", pd.BipId.ToString(CultureInfo.InvariantCulture));
                        p.SetAttribute("Checked", pd.IsChecked ? "true" : "false");
                        l.AppendChild(p);
                    }
                    a.AppendChild(l);
                }
                el.AppendChild(a);
            }
            return el;
        }
        #endregion

        /// <summary>
        /// Enum.TryParse here is case-sensitive and also accepts numbers, so "99" parses; IsDefined
        /// then sends any undeclared value, or empty text, to the fallback.
        /// </summary>
        private static T ParseEnum<T>(string text, T fallback) where T : struct
        {
            return Enum.TryParse(text, out T value) && Enum.IsDefined(typeof(T), value) ? value : fallback;
        }
    }
}
