// Stand-in for the Revit API (the host can't be had): Autodesk.Revit.ApplicationServices, Creation, Attributes and Exceptions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        internal const string CurrentVersion = "2026";
        internal readonly DocumentSet DocumentList = new();

        public Application() { Create = new Creation.Application(this); }

        public string VersionName { get; set; } = "Autodesk Revit " + CurrentVersion;
        public string VersionNumber { get; set; } = CurrentVersion;
        public string VersionBuild { get; set; } = "26.0.0.0";
        public string SubVersionNumber { get; set; } = CurrentVersion + ".0";
        public string Username { get; set; } = Environment.UserName;
        public string Language => "English_USA";
        public string SharedParametersFilename { get; set; } = string.Empty;
        public DocumentSet Documents => DocumentList;
        public Creation.Application Create { get; }
        /// <summary>Stand-in: the documents OpenDocumentFile opens, by path (the stand-in reads no host files).</summary>
        public IDictionary<string, Document> DocumentFiles { get; } = new Dictionary<string, Document>(StringComparer.OrdinalIgnoreCase);

        public event EventHandler<FailuresProcessingEventArgs> FailuresProcessing;

        internal FailureProcessingResult RaiseFailuresProcessing(FailuresAccessor accessor)
        {
            var args = new FailuresProcessingEventArgs(accessor);
            FailuresProcessing?.Invoke(this, args);
            return args.Result;
        }

        public DefinitionFile OpenSharedParameterFile() => DefinitionFile.Open(SharedParametersFilename);

        public Document OpenDocumentFile(string fileName)
        {
            var open = DocumentList.FirstOrDefault(x => string.Equals(x.PathName, fileName, StringComparison.OrdinalIgnoreCase));
            if (open != null) return open;
            if (!DocumentFiles.TryGetValue(fileName, out var doc))
                throw new Exceptions.FileNotFoundException("The file could not be opened: " + fileName);
            doc.PathName = fileName;
            DocumentList.Add(doc);
            return doc;
        }

        public Document NewProjectDocument(UnitSystem unitSystem) => new Document("Project1", false, this, unitSystem);
        public Document NewFamilyDocument(string templateFileName) => new Document(Path.GetFileNameWithoutExtension(templateFileName), true, this);
    }

    public partial class ControlledApplication
    {
        public ControlledApplication() : this(new Application()) { }
        public ControlledApplication(Application application) { Application = application; }
        internal Application Application { get; }
        public string VersionName => Application.VersionName;
        public string VersionNumber => Application.VersionNumber;
        public string SharedParametersFilename { get => Application.SharedParametersFilename; set => Application.SharedParametersFilename = value; }

        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened;
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed;
        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated;

        /// <summary>Stand-in: what the host does when a document is opened, created or closed.</summary>
        public void RaiseDocumentOpened(Document document) => DocumentOpened?.Invoke(Application, new DocumentOpenedEventArgs(document));
        public void RaiseDocumentCreated(Document document) => DocumentCreated?.Invoke(Application, new DocumentCreatedEventArgs(document));
        public void RaiseDocumentClosed(int documentId) => DocumentClosed?.Invoke(Application, new DocumentClosedEventArgs(documentId));
    }
}

namespace Autodesk.Revit.Creation
{
    public partial class Application
    {
        internal Application(ApplicationServices.Application application) { }
        public InstanceBinding NewInstanceBinding(CategorySet categorySet) => new InstanceBinding(categorySet);
        public InstanceBinding NewInstanceBinding() => new InstanceBinding();
        public TypeBinding NewTypeBinding(CategorySet categorySet) => new TypeBinding(categorySet);
        public TypeBinding NewTypeBinding() => new TypeBinding();
        public CategorySet NewCategorySet() => new CategorySet();
        public XYZ NewXYZ(double x, double y, double z) => new XYZ(x, y, z);
    }
}

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual = 1, ReadOnly = 2 }
    public enum JournalingMode { UsingCommandData = 0, NoCommandData = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class JournalingAttribute : Attribute
    {
        public JournalingAttribute(JournalingMode mode) { Mode = mode; }
        public JournalingMode Mode { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegenerationAttribute : Attribute { }
}

namespace Autodesk.Revit.Exceptions
{
    public class ApplicationException : Exception
    {
        public ApplicationException() { }
        public ApplicationException(string message) : base(message) { }
        public ApplicationException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class InvalidOperationException : ApplicationException
    {
        public InvalidOperationException() { }
        public InvalidOperationException(string message) : base(message) { }
        public InvalidOperationException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class ArgumentException : ApplicationException
    {
        public ArgumentException() { }
        public ArgumentException(string message) : base(message) { }
    }

    public class ArgumentNullException : ArgumentException
    {
        public ArgumentNullException(string paramName) : base("The input argument \"" + paramName + "\" of function is null.") { }
    }

    public class ArgumentOutOfRangeException : ArgumentException
    {
        public ArgumentOutOfRangeException(string paramName) : base("The input argument \"" + paramName + "\" is out of range.") { }
    }

    public class FileNotFoundException : ApplicationException
    {
        public FileNotFoundException(string message) : base(message) { }
    }
}
