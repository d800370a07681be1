/*
 * Extends the webhook record with hub, project and region, and derives the base record's urn and
 * self path from the id, system and event, where the event becomes a dotted lowercase string built
 * from its category and member name.
 */
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace Autodesk.BIT.Common.DataModel.V1.Model;

public class Webhook : WebhookData
{
    /// <summary>
    /// The base arguments, including EnumToString, are evaluated first, so an event without a
    /// category or an invalid base field throws before hubId, projectId and region are checked.
    /// </summary>
    public Webhook(string id, string tenant, string callbackUrl, string createdBy, WebhookEvent @event, DateTime createdDate, string creatorType, string status, string folder, string filter, bool autoReactivateHook, Dictionary<string, WebhookAttribute> attributes, string hubId, string projectId, string region, string system)
        : base(id, tenant, callbackUrl, createdBy, @event, createdDate, creatorType, status, $"urn:jalranix.webhooks:events.hook:{id}", folder, filter, autoReactivateHook, attributes, $"/systems/{system}/events/{EnumToString(@event)}/hooks/{id}", system)
    {
        if (string.IsNullOrEmpty(hubId))
            throw new ArgumentException($"'{nameof(hubId)}' cannot be null or empty.", nameof(hubId));
        if (string.IsNullOrEmpty(projectId))
            throw new ArgumentException($"'{nameof(projectId)}' cannot be null or empty.", nameof(projectId));
        if (string.IsNullOrWhiteSpace(region))
            throw new ArgumentException($"'{nameof(region)}' cannot be null or whitespace.", nameof(region));

        HubId = hubId;
        ProjectId = projectId;
        Region = region;
    }

    public string Region { get; }
    public string HubId { get; }
    public string ProjectId { get; }

    public static string EnumToString(WebhookEvent eventType)
    {
        CategoryAttribute categoryAttribute = eventType.GetAttributeOfType<CategoryAttribute>() ?? throw new ArgumentException("WebhookEvent enums must have category defined");
        // The pattern splits before every uppercase letter except the first, e.g. a member
        // FolderCreated in category abc gives abc.folder.created; the category itself is not
        // lowercased.
        string[] eventTypeStringParts = Regex.Split(Enum.GetName(typeof(WebhookEvent), eventType) ?? string.Empty, "(?<!^)(?=[A-Z])");
        string eventTypeString = $"{categoryAttribute.Category}.{string.Join(".", eventTypeStringParts).ToLower()}";
        return eventTypeString;
    }
}
