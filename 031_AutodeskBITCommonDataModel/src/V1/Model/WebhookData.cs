/*
 * Webhook registration record in which nine identifying strings must be non-empty; status, filter
 * and the reactivation flag can change later, and Uri is rebuilt from system, event and id on each
 * read.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Model;

public class WebhookData
{
    public WebhookData(
        string id,
        string tenant,
        string callbackUrl,
        string createdBy,
        WebhookEvent @event,
        DateTime createdDate,
        string creatorType,
        string status,
        string urn,
        string folder,
        string filter,
        bool autoReactivateHook,
        Dictionary<string, WebhookAttribute> attributes,
        string self,
        string system)
    {
        // The checks run in this order, so the first empty value among id, tenant, callbackUrl,
        // createdBy, creatorType, status, urn, folder and system names the error; filter, self and
        // attributes are not checked and may be null.
        if (string.IsNullOrEmpty(id)) throw new ArgumentException($"'{nameof(id)}' cannot be null or empty.", nameof(id));
        if (string.IsNullOrEmpty(tenant)) throw new ArgumentException($"'{nameof(tenant)}' cannot be null or empty.", nameof(tenant));
        if (string.IsNullOrEmpty(callbackUrl)) throw new ArgumentException($"'{nameof(callbackUrl)}' cannot be null or empty.", nameof(callbackUrl));
        if (string.IsNullOrEmpty(createdBy)) throw new ArgumentException($"'{nameof(createdBy)}' cannot be null or empty.", nameof(createdBy));
        if (string.IsNullOrEmpty(creatorType)) throw new ArgumentException($"'{nameof(creatorType)}' cannot be null or empty.", nameof(creatorType));
        if (string.IsNullOrEmpty(status)) throw new ArgumentException($"'{nameof(status)}' cannot be null or empty.", nameof(status));
        if (string.IsNullOrEmpty(urn)) throw new ArgumentException($"'{nameof(urn)}' cannot be null or empty.", nameof(urn));
        if (string.IsNullOrEmpty(folder)) throw new ArgumentException($"'{nameof(folder)}' cannot be null or empty.", nameof(folder));
        if (string.IsNullOrEmpty(system)) throw new ArgumentException($"'{nameof(system)}' cannot be null or empty.", nameof(system));

        this.Id = id;
        this.Tenant = tenant;
        this.CallbackUrl = callbackUrl;
        this.CreatedBy = createdBy;
        this.Event = @event;
        this.CreatedDate = createdDate;
        this.CreatorType = creatorType;
        this.Status = status;
        this.Urn = urn;
        this.Folder = folder;
        this.System = system;
        this.Filter = filter;
        this.AutoReactivateHook = autoReactivateHook;
        // The attribute dictionary is stored by reference, so changes made through Attributes
        // reach the caller's dictionary, and the reverse.
        this.Attributes = attributes;
        this.Self = self;
    }

    public string Id { get; }
    public string Tenant { get; }
    public string CallbackUrl { get; }
    public string CreatedBy { get; }
    public WebhookEvent Event { get; }
    public DateTime CreatedDate { get; }
    public string CreatorType { get; }
    /// <summary>
    /// Status is one of three members with a setter, alongside Filter and AutoReactivateHook; the
    /// rest are fixed at construction.
    /// </summary>
    public string Status { get; set; }
    public string Urn { get; }
    public string Folder { get; }
    public string System { get; }
    public string Filter { get; set; }
    public bool AutoReactivateHook { get; set; }
    public Dictionary<string, WebhookAttribute> Attributes { get; }
    /// <summary>
    /// Self is stored as passed, while Uri below calls Webhook.EnumToString, so reading Uri throws
    /// ArgumentException when the event lacks a category, even on a record not built through
    /// Webhook.
    /// </summary>
    public string Self { get; }
    /// <summary>
    /// Uses the same category event string as Self, e.g. "dm.version.added" for VersionAdded.
    /// </summary>
    public string Uri => $"https://developer.api.autodesk.com/webhooks/v1/systems/{this.System}/events/{Webhook.EnumToString(this.Event)}/hooks/{this.Id}";
}
