// Stand-in for the Revit API (the host can't be had): Autodesk.Revit.DB.Document, Settings and categories, holding a model in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        internal readonly List<Element> Elements = new();
        internal readonly List<Workset> WorksetList = new();
        internal Transaction OpenTransaction;
        internal readonly List<FailureMessage> PendingFailures = new();
        private long _nextId = 100000;
        private readonly Units _units;

        /// <summary>Stand-in: a new, empty project (or family) document of the given application.</summary>
        public Document(string title = "Project1", bool isFamilyDocument = false, Application application = null, UnitSystem unitSystem = UnitSystem.Metric)
        {
            Title = title;
            Application = application ?? new Application();
            IsFamilyDocument = isFamilyDocument;
            _units = new Units(unitSystem);
            DisplayUnitSystem = unitSystem == UnitSystem.Metric ? DisplayUnit.METRIC : DisplayUnit.IMPERIAL;
            Settings = new Settings(this);
            ParameterBindings = new BindingMap(this);
            if (isFamilyDocument) FamilyManager = new FamilyManager(this);
            else ProjectInformation = Add(new ProjectInfo { Name = "Project Name" }, BuiltInCategory.OST_ProjectInformation);
            Application.DocumentList.Add(this);
        }

        public Application Application { get; }
        public string Title { get; set; }
        public string PathName { get; set; } = string.Empty;
        public bool IsFamilyDocument { get; }
        public bool IsLinked { get; set; }
        public bool IsValidObject { get; private set; } = true;
        public bool IsWorkshared { get; set; }
        public bool IsModified { get; set; }
        public Guid WorksharingCentralGUID { get; set; } = Guid.Empty;
        public DisplayUnit DisplayUnitSystem { get; set; }
        public string CloudModelUrn { get; set; } = string.Empty;
        public Family OwnerFamily { get; set; }
        public FamilyManager FamilyManager { get; }
        public Settings Settings { get; }
        public BindingMap ParameterBindings { get; }
        public ProjectInfo ProjectInformation { get; }
        /// <summary>Stand-in: the warnings GetWarnings returns.</summary>
        public IList<FailureMessage> Warnings { get; } = new List<FailureMessage>();
        /// <summary>Stand-in: the family documents EditFamily opens, by family.</summary>
        public IDictionary<ElementId, Document> FamilyDocuments { get; } = new Dictionary<ElementId, Document>();
        /// <summary>Stand-in: worksets of the document.</summary>
        public IList<Workset> Worksets => WorksetList;

        /// <summary>Stand-in: puts an element into the model and gives it an id and unique id.</summary>
        public T Add<T>(T element, BuiltInCategory category = BuiltInCategory.INVALID) where T : Element
        {
            element.Id = new ElementId(++_nextId);
            element.Document = this;
            element.UniqueId ??= Guid.NewGuid() + "-" + element.Id.Value.ToString("x8");
            if (category != BuiltInCategory.INVALID) element.Category = Settings.Categories.get_Item(category);
            Elements.Add(element);
            return element;
        }

        /// <summary>
        /// This stub removes only the element with this id and needs no open transaction. Revit's
        /// Delete needs a transaction and also deletes the elements that depend on the given one,
        /// returning their ids too.
        /// </summary>
        public ICollection<ElementId> Delete(ElementId elementId)
        {
            var gone = Elements.Where(x => x.Id == elementId).ToList();
            Elements.RemoveAll(x => x.Id == elementId);
            return gone.Select(x => x.Id).ToList();
        }

        public ICollection<ElementId> Delete(ICollection<ElementId> elementIds) => elementIds.SelectMany(Delete).ToList();

        public Element GetElement(ElementId id)
        {
            if (id == null) return null;
            return Elements.FirstOrDefault(x => x.Id == id);
        }

        public Element GetElement(string uniqueId) => Elements.FirstOrDefault(x => x.UniqueId == uniqueId);

        public Units GetUnits() => _units;
        public string GetCloudModelUrn() => CloudModelUrn;
        public IList<FailureMessage> GetWarnings() => Warnings.ToList();

        /// <summary>Stand-in: a failure raised by the next commit (the host posts these while regenerating).</summary>
        public void PostFailure(FailureMessage message) => PendingFailures.Add(message);

        /// <summary>Element types of the given categories (all when empty) that no element uses as its type.</summary>
        public ISet<ElementId> GetUnusedElements(ISet<ElementId> categories)
        {
            var used = new HashSet<ElementId>(Elements.Where(x => !(x is ElementType)).Select(x => x.GetTypeId()));
            return new HashSet<ElementId>(Elements.OfType<ElementType>()
                .Where(x => categories == null || categories.Count == 0 || (x.Category != null && categories.Contains(x.Category.Id)))
                .Where(x => !used.Contains(x.Id)).Select(x => x.Id));
        }

        public void EraseSchemaAndAllEntities(Schema schema)
        {
            foreach (var e in Elements) e.Entities.Remove(schema.GUID);
            Schema.Registry.Remove(schema.GUID);
        }

        /// <summary>
        /// This stub ignores IsEditable, IsInPlace and any open transaction. Revit throws for a
        /// family that cannot be edited, or when called while a transaction is open.
        /// </summary>
        public Document EditFamily(Family family)
        {
            if (!FamilyDocuments.TryGetValue(family.Id, out var famDoc))
            {
                famDoc = FamilyDocuments[family.Id] = new Document(family.Name, true, Application);
                famDoc.OwnerFamily = famDoc.Add(new Family { Name = family.Name, FamilyCategoryId = family.FamilyCategoryId });
            }
            if (!famDoc.IsValidObject) { famDoc.IsValidObject = true; Application.DocumentList.Add(famDoc); }
            return famDoc;
        }

        public bool Close() => Close(true);

        /// <summary>
        /// This stub closes any document, whereas Revit throws when asked to close the active
        /// document.
        /// </summary>
        public bool Close(bool saveModified)
        {
            if (saveModified && IsModified && PathName.Length > 0) Save();
            IsValidObject = false;
            Application.DocumentList.Remove(this);
            return true;
        }

        /// <summary>Writes a plain listing of the model (no host file format) to PathName.</summary>
        public void Save()
        {
            if (string.IsNullOrEmpty(PathName)) throw new Exceptions.InvalidOperationException("The document has never been saved.");
            WriteTo(PathName);
        }

        public void SaveAs(string filepath, SaveAsOptions options) => SaveAs(ModelPathUtils.ConvertUserVisiblePathToModelPath(filepath), options);

        public void SaveAs(ModelPath path, SaveAsOptions options)
        {
            var file = path.UserVisiblePath;
            if (File.Exists(file) && options?.OverwriteExistingFile != true)
                throw new Exceptions.InvalidOperationException("The file already exists.");
            WriteTo(file);
            PathName = file;
            Title = Path.GetFileNameWithoutExtension(file);
        }

        private void WriteTo(string file)
        {
            File.WriteAllLines(file, Elements.Select(x => $"{x.Id.Value}\t{x.GetType().Name}\t{x.Name}"));
            IsModified = false;
        }

        public override string ToString() => Title;
    }

    public partial class Settings
    {
        internal Settings(Document document) { Categories = new Categories(document); }
        public Categories Categories { get; }
    }

    /// <summary>The top-level categories of a document; every built-in category is there, with Id equal to its number.</summary>
    public partial class Categories : IEnumerable<Category>
    {
        private readonly Document _document;
        private readonly List<Category> _top = new();

        internal Categories(Document document)
        {
            _document = document;
            // Here every BuiltInCategory member except INVALID becomes a top-level category. A
            // Revit document holds only some of them, and keeps many as subcategories of others.
            foreach (BuiltInCategory bic in Enum.GetValues(typeof(BuiltInCategory)))
            {
                if (bic == BuiltInCategory.INVALID) continue;
                // Names come from the enum member: the first four characters are cut and words are
                // split at underscores and lower-to-upper case changes, so OST_ProjectInformation
                // becomes "Project Information". These names need not match Revit's display names.
                var label = Regex.Replace(bic.ToString().Substring(4).Replace("_", " "), "(?<=[a-z])(?=[A-Z])", " ");
                // Only labels starting with "Import" get the Annotation type and all others get
                // Model, whereas Revit gives tags, dimensions and text the Annotation type.
                var cat = new Category(document, new ElementId(bic), label)
                {
                    CategoryType = label.StartsWith("Import") ? CategoryType.Annotation : CategoryType.Model,
                    AllowsBoundParameters = bic != BuiltInCategory.OST_Lines,
                };
                _top.Add(cat);
            }
        }

        internal IEnumerable<Category> AllCategories() => _top.Concat(_top.SelectMany(x => x.SubCategoryList));

        public Category get_Item(BuiltInCategory category) => _top.FirstOrDefault(x => x.Id.Value == (long)category);
        public Category get_Item(string name) => AllCategories().FirstOrDefault(x => x.Name == name);
        public Category get_Item(ElementId id) => AllCategories().FirstOrDefault(x => x.Id == id);

        [System.Runtime.CompilerServices.IndexerName("Item2")]
        public Category this[BuiltInCategory category] => get_Item(category);
        [System.Runtime.CompilerServices.IndexerName("Item2")]
        public Category this[string name] => get_Item(name);

        public int Size => _top.Count;
        public bool IsEmpty => _top.Count == 0;
        public bool Contains(string name) => get_Item(name) != null;
        public IEnumerator<Category> GetEnumerator() => _top.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class Category
    {
        internal readonly CategoryNameMap SubCategoryList = new();
        internal Category(Document document, ElementId id, string name) { Document = document; Id = id; Name = name; }

        public ElementId Id { get; }
        public string Name { get; set; }
        public Document Document { get; }
        public Category Parent { get; internal set; }
        public CategoryNameMap SubCategories => SubCategoryList;
        public CategoryType CategoryType { get; set; }
        public bool AllowsBoundParameters { get; set; } = true;
        public bool IsVisibleInUI { get; set; } = true;
        public BuiltInCategory BuiltInCategory => Id.Value < 0 ? (BuiltInCategory)Id.Value : BuiltInCategory.INVALID;

        public static Category GetCategory(Document document, BuiltInCategory categoryId) => document.Settings.Categories.get_Item(categoryId);
        public static Category GetCategory(Document document, ElementId categoryId) => document.Settings.Categories.get_Item(categoryId);
        public static bool IsBuiltInCategoryValid(BuiltInCategory builtInCategory) => builtInCategory != BuiltInCategory.INVALID && Enum.IsDefined(typeof(BuiltInCategory), builtInCategory);

        public override string ToString() => Name;
    }

    public partial class CategoryNameMap : IEnumerable<Category>
    {
        private readonly List<Category> _items = new();
        internal void Add(Category category) => _items.Add(category);
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public bool Contains(string name) => _items.Any(x => x.Name == name);
        public Category get_Item(string name) => _items.FirstOrDefault(x => x.Name == name);
        public IEnumerator<Category> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class DocumentSet : IEnumerable<Document>
    {
        private readonly List<Document> _items = new();
        internal void Add(Document document) { if (!_items.Contains(document)) _items.Add(document); }
        internal void Remove(Document document) => _items.Remove(document);
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public IEnumerator<Document> GetEnumerator() => _items.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class ModelPath
    {
        internal ModelPath(string path) { UserVisiblePath = path; }
        internal string UserVisiblePath { get; }
        public bool Empty => string.IsNullOrEmpty(UserVisiblePath);
    }

    public static class ModelPathUtils
    {
        public static ModelPath ConvertUserVisiblePathToModelPath(string strPath) => new ModelPath(strPath);
    }

    public partial class SaveAsOptions
    {
        public bool OverwriteExistingFile { get; set; }
    }

    /// <summary>Reads what the file name tells; the stand-in reads no host file format.</summary>
    public partial class BasicFileInfo
    {
        public static BasicFileInfo Extract(string file)
        {
            if (!File.Exists(file)) throw new Exceptions.FileNotFoundException("The file does not exist: " + file);
            // This stub reports the current version and not workshared for every existing file,
            // whatever the file holds, whereas Revit reads these from the file.
            return new BasicFileInfo { Format = Application.CurrentVersion, IsSavedInCurrentVersion = true };
        }
        public string Format { get; set; }
        public bool IsSavedInCurrentVersion { get; set; }
        public bool IsWorkshared { get; set; }
    }

    public partial class AreaVolumeSettings : Element
    {
        public static AreaVolumeSettings GetAreaVolumeSettings(Document document) =>
            document.Elements.OfType<AreaVolumeSettings>().FirstOrDefault() ?? document.Add(new AreaVolumeSettings());
        public bool ComputeVolumes { get; set; }
    }
}
