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

        /// <summary>
        /// These version values and the user name are fixed defaults that can be assigned here; in
        /// Revit they are read-only and come from the running session.
        /// </summary>
        public string VersionName { get; set; } = "Autodesk Revit " + CurrentVersion;
        public string VersionNumber { get; set; } = CurrentVersion;
        public string VersionBuild { get; set; } = "26.0.0.0";
        public string Username { get; set; } = Environment.UserName;
        /// <summary>
        /// This is a fixed string here; Revit's Application.Language is a LanguageType enum value
        /// for the session's language.
        /// </summary>
        public string Language => "English_USA";
        public string SharedParametersFilename { get; set; } = string.Empty;
        public DocumentSet Documents => DocumentList;
        public Creation.Application Create { get; }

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
            // The stand-in reads no host file format: a document already open is found, else the plain listing Document.Save writes is read back.
            var open = DocumentList.FirstOrDefault(x => string.Equals(x.PathName, fileName, StringComparison.OrdinalIgnoreCase));
            if (open != null) return open;
            if (!File.Exists(fileName)) throw new Exceptions.FileNotFoundException("The file could not be opened: " + fileName);
            var doc = new Document(Path.GetFileNameWithoutExtension(fileName), false, this) { PathName = fileName };
            // Each line is "id<TAB>element class<TAB>name"; the new document already holds its project information.
            foreach (var f in File.ReadLines(fileName).Select(x => x.Split('\t')).Where(x => x.Length == 3 && x[1] != nameof(ProjectInfo)))
                doc.Add((Element)Activator.CreateInstance(typeof(Element).Assembly.GetTypes().First(t => t.Name == f[1] && typeof(Element).IsAssignableFrom(t)))).Name = f[2];
            return doc;
        }

        public Document NewProjectDocument(UnitSystem unitSystem) => new Document("Project1", false, this, unitSystem);
        /// <summary>
        /// Only the template's file name is used, as the document title, and the file is never read
        /// or checked; Revit builds the family from that template.
        /// </summary>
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
    }
}

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual = 1, ReadOnly = 2 }
    public enum JournalingMode { NoCommandData = 1 }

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
}

namespace Autodesk.Revit.Exceptions
{
    public class ApplicationException : Exception
    {
        public ApplicationException(string message) : base(message) { }
    }

    public class InvalidOperationException : ApplicationException
    {
        public InvalidOperationException(string message) : base(message) { }
    }

    public class ArgumentException : ApplicationException
    {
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
