// Stand-in for the Revit API (the host can't be had): transactions and failure handling of Autodesk.Revit.DB (statuses only; nothing is undone on roll back).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.DB
{
    public partial class Transaction : IDisposable
    {
        private readonly Document _document;
        private TransactionStatus _status = TransactionStatus.Uninitialized;
        private FailureHandlingOptions _options = new();
        private string _name;

        public Transaction(Document document) : this(document, null) { }
        public Transaction(Document document, string name) { _document = document; _name = name; }

        public bool IsValidObject => true;
        public string GetName() => _name;
        public TransactionStatus GetStatus() => _status;
        public bool HasStarted() => _status != TransactionStatus.Uninitialized;
        public bool HasEnded() => _status is TransactionStatus.Committed or TransactionStatus.RolledBack;

        public TransactionStatus Start(string name) { _name = name; return Start(); }

        /// <summary>Like the host, only one transaction can be open in a document; a second Start throws.</summary>
        public TransactionStatus Start()
        {
            if (string.IsNullOrEmpty(_name)) throw new Exceptions.ArgumentException("A transaction needs a name.");
            if (HasStarted()) throw new Exceptions.InvalidOperationException("The transaction has already been started.");
            if (_document.OpenTransaction != null) throw new Exceptions.InvalidOperationException("Starting a new transaction is not permitted. It could be because another transaction already started and has not been completed yet, or the document is in a state in which it cannot start a new transaction.");
            _document.OpenTransaction = this;
            _document.IsModified = true;
            return _status = TransactionStatus.Started;
        }

        /// <summary>Runs the failures posted during the transaction through the preprocessor and the FailuresProcessing event.</summary>
        public TransactionStatus Commit()
        {
            if (_status != TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The transaction has not been started.");
            var result = FailureProcessingResult.Continue;
            if (_document.PendingFailures.Count > 0)
            {
                var accessor = new FailuresAccessor(_document, _name, _options);
                if (_options.Preprocessor != null) result = _options.Preprocessor.PreprocessFailures(accessor);
                if (result == FailureProcessingResult.Continue && accessor.Messages.Count > 0)
                    result = _document.Application.RaiseFailuresProcessing(accessor);
                var rollBack = result == FailureProcessingResult.ProceedWithRollBack
                    || accessor.Messages.Any(x => x.GetSeverity() != FailureSeverity.Warning);
                _document.PendingFailures.Clear();
                if (rollBack) return End(TransactionStatus.RolledBack);
            }
            return End(TransactionStatus.Committed);
        }

        public TransactionStatus RollBack()
        {
            if (_status != TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The transaction has not been started.");
            _document.PendingFailures.Clear();
            return End(TransactionStatus.RolledBack);
        }

        private TransactionStatus End(TransactionStatus status)
        {
            if (_document.OpenTransaction == this) _document.OpenTransaction = null;
            return _status = status;
        }

        public FailureHandlingOptions GetFailureHandlingOptions() => _options;
        public void SetFailureHandlingOptions(FailureHandlingOptions options) => _options = options;

        public void Dispose() { if (_status == TransactionStatus.Started) RollBack(); }
    }

    public partial class SubTransaction : IDisposable
    {
        private readonly Document _document;
        private TransactionStatus _status = TransactionStatus.Uninitialized;
        public SubTransaction(Document document) { _document = document; }
        public TransactionStatus GetStatus() => _status;
        public bool HasStarted() => _status != TransactionStatus.Uninitialized;
        public bool HasEnded() => _status is TransactionStatus.Committed or TransactionStatus.RolledBack;
        public TransactionStatus Start()
        {
            if (_document.OpenTransaction == null) throw new Exceptions.InvalidOperationException("A sub-transaction can only be started inside an open transaction.");
            return _status = TransactionStatus.Started;
        }
        public TransactionStatus Commit() => _status == TransactionStatus.Started ? _status = TransactionStatus.Committed : throw new Exceptions.InvalidOperationException("The sub-transaction has not been started.");
        public TransactionStatus RollBack() => _status == TransactionStatus.Started ? _status = TransactionStatus.RolledBack : throw new Exceptions.InvalidOperationException("The sub-transaction has not been started.");
        public void Dispose() { if (_status == TransactionStatus.Started) RollBack(); }
    }

    public partial class TransactionGroup : IDisposable
    {
        private readonly Document _document;
        private TransactionStatus _status = TransactionStatus.Uninitialized;
        public TransactionGroup(Document document) : this(document, null) { }
        public TransactionGroup(Document document, string name) { _document = document; Name = name; }
        public string Name { get; set; }
        public TransactionStatus GetStatus() => _status;
        public bool HasStarted() => _status != TransactionStatus.Uninitialized;
        public bool HasEnded() => _status is TransactionStatus.Committed or TransactionStatus.RolledBack;
        public TransactionStatus Start()
        {
            if (_document.OpenTransaction != null) throw new Exceptions.InvalidOperationException("A transaction group cannot start inside an open transaction.");
            return _status = TransactionStatus.Started;
        }
        public TransactionStatus Start(string name) { Name = name; return Start(); }
        /// <summary>
        /// Commit and RollBack here only set the status, even on a group that was never started.
        /// Revit throws an InvalidOperationException when the group is not in the Started state.
        /// </summary>
        public TransactionStatus Commit() => _status = TransactionStatus.Committed;
        public TransactionStatus RollBack() => _status = TransactionStatus.RolledBack;
        public void Dispose() { if (_status == TransactionStatus.Started) RollBack(); }
    }

    public partial class FailureHandlingOptions
    {
        internal IFailuresPreprocessor Preprocessor { get; private set; }
        private bool _clearAfterRollback;
        public FailureHandlingOptions SetFailuresPreprocessor(IFailuresPreprocessor preprocessor) { Preprocessor = preprocessor; return this; }
        public FailureHandlingOptions SetClearAfterRollback(bool clearAfterRollback) { _clearAfterRollback = clearAfterRollback; return this; }
        public bool GetClearAfterRollback() => _clearAfterRollback;
    }

    public interface IFailuresPreprocessor
    {
        FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor);
    }

    public partial class FailureDefinitionId
    {
        public FailureDefinitionId(Guid guid) { Guid = guid; }
        public Guid Guid { get; }
    }

    /// <summary>A failure or warning; post it with Document.PostFailure so the next commit processes it.</summary>
    public partial class FailureMessage
    {
        private readonly List<ElementId> _failing = new();
        public FailureMessage(FailureDefinitionId id) { Id = id; }
        /// <summary>Stand-in: a failure with its text and severity.</summary>
        public FailureMessage(string description, FailureSeverity severity = FailureSeverity.Warning, ICollection<ElementId> failingElements = null)
        {
            Id = new FailureDefinitionId(Guid.NewGuid());
            Description = description;
            Severity = severity;
            if (failingElements != null) _failing.AddRange(failingElements);
        }
        public FailureDefinitionId Id { get; }
        internal string Description { get; set; } = string.Empty;
        internal FailureSeverity Severity { get; set; } = FailureSeverity.Warning;
        public string GetDescriptionText() => Description;
        public FailureSeverity GetSeverity() => Severity;
        public ICollection<ElementId> GetFailingElements() => _failing.ToList();
    }

    public partial class FailureMessageAccessor
    {
        internal FailureMessageAccessor(FailureMessage message) { Message = message; }
        internal FailureMessage Message { get; }
        public FailureSeverity GetSeverity() => Message.GetSeverity();
        public string GetDescriptionText() => Message.GetDescriptionText();
        public ICollection<ElementId> GetFailingElementIds() => Message.GetFailingElements();
    }

    public partial class FailuresAccessor
    {
        private readonly Document _document;
        private readonly string _transactionName;
        private FailureHandlingOptions _options;
        internal readonly List<FailureMessageAccessor> Messages;

        internal FailuresAccessor(Document document, string transactionName, FailureHandlingOptions options)
        {
            _document = document;
            _transactionName = transactionName;
            _options = options;
            Messages = document.PendingFailures.Select(x => new FailureMessageAccessor(x)).ToList();
        }

        public string GetTransactionName() => _transactionName;
        public IList<FailureMessageAccessor> GetFailureMessages() => Messages.ToList();
        public IList<FailureMessageAccessor> GetFailureMessages(FailureSeverity severity) => Messages.Where(x => x.GetSeverity() == severity).ToList();
        public FailureSeverity GetSeverity() => Messages.Count == 0 ? FailureSeverity.None : Messages.Max(x => x.GetSeverity());
        public void DeleteWarning(FailureMessageAccessor failure)
        {
            if (failure.GetSeverity() != FailureSeverity.Warning) throw new Exceptions.ArgumentException("Only warnings can be deleted.");
            Messages.Remove(failure);
        }
        /// <summary>
        /// In this stub, resolving a failure only drops the message from the accessor's list, so
        /// the failure runs no resolution and changes no elements. Revit instead applies the
        /// resolution that is currently set for the failure.
        /// </summary>
        public void ResolveFailure(FailureMessageAccessor failure) => Messages.Remove(failure);
        public bool IsElementsDeletionPermitted(IList<ElementId> idsToDelete) => idsToDelete.All(x => _document.GetElement(x) != null);
        public void DeleteElements(IList<ElementId> idsToDelete) { foreach (var id in idsToDelete) _document.Delete(id); }
        public FailureHandlingOptions GetFailureHandlingOptions() => _options;
        public void SetFailureHandlingOptions(FailureHandlingOptions options) => _options = options;
    }

    public partial class CopyPasteOptions
    {
        internal IDuplicateTypeNamesHandler Handler { get; private set; }
        public void SetDuplicateTypeNamesHandler(IDuplicateTypeNamesHandler handler) => Handler = handler;
    }

    public interface IDuplicateTypeNamesHandler
    {
        DuplicateTypeAction OnDuplicateTypeNamesFound(DuplicateTypeNamesHandlerArgs args);
    }

    public partial class DuplicateTypeNamesHandlerArgs
    {
        internal DuplicateTypeNamesHandlerArgs(Document document, IList<ElementId> typeIds) { Document = document; TypeIds = typeIds; }
        public Document Document { get; }
        internal IList<ElementId> TypeIds { get; }
    }

    public static class ElementTransformUtils
    {
        /// <summary>Copies the elements (with their parameters and entities) into the destination document; element types whose
        /// name is already there are mapped to the destination's types when the handler says UseDestinationTypes.</summary>
        public static ICollection<ElementId> CopyElements(Document sourceDocument, ICollection<ElementId> elementsToCopy, Document destinationDocument, Transform transform, CopyPasteOptions options)
        {
            // In this stub the transform argument is never read, so copies keep the source
            // geometry unmoved, whereas Revit applies the transform to the copied elements. The
            // stub also does not require an open transaction in the destination document, which
            // Revit does.
            var elements = elementsToCopy.Select(sourceDocument.GetElement).Where(x => x != null).ToList();
            var duplicates = elements.OfType<ElementType>()
                .Where(t => destinationDocument.Elements.OfType<ElementType>().Any(d => d.GetType() == t.GetType() && d.Name == t.Name)).ToList();
            if (duplicates.Count > 0 && options?.Handler != null &&
                options.Handler.OnDuplicateTypeNamesFound(new DuplicateTypeNamesHandlerArgs(destinationDocument, duplicates.Select(x => x.Id).ToList())) == DuplicateTypeAction.Abort)
                throw new Exceptions.InvalidOperationException("The copy was cancelled.");
            var result = new List<ElementId>();
            foreach (var e in elements)
            {
                var existing = duplicates.Contains(e) ? destinationDocument.Elements.OfType<ElementType>().First(d => d.GetType() == e.GetType() && d.Name == e.Name) : null;
                if (existing != null) { result.Add(existing.Id); continue; }
                var copy = e.CopyInto(destinationDocument);
                result.Add(copy.Id);
            }
            return result;
        }
    }

    public partial class Element
    {
        internal Element CopyInto(Document destination)
        {
            var copy = (Element)MemberwiseClone();
            copy.UniqueId = null;
            copy.ResetCopy();
            if (Category != null) copy.Category = destination.Settings.Categories.get_Item(Category.Id) ?? Category;
            return destination.Add(copy);
        }
    }
}

namespace Autodesk.Revit.DB.Events
{
    public partial class RevitAPIEventArgs : EventArgs { }

    public partial class FailuresProcessingEventArgs : RevitAPIEventArgs
    {
        private readonly FailuresAccessor _accessor;
        internal FailuresProcessingEventArgs(FailuresAccessor accessor) { _accessor = accessor; }
        internal FailureProcessingResult Result { get; private set; } = FailureProcessingResult.Continue;
        public FailuresAccessor GetFailuresAccessor() => _accessor;
        public void SetProcessingResult(FailureProcessingResult result) => Result = result;
    }

    public partial class DocumentOpenedEventArgs : RevitAPIEventArgs { }
    public partial class DocumentCreatedEventArgs : RevitAPIEventArgs { }
    public partial class DocumentClosedEventArgs : RevitAPIEventArgs { }
}
