/*
 * Status snapshot of a work item: status, progress text, report URL, stats and id. The DataMember
 * names and EmitDefaultValue flags only matter to DataContract serializers. System.Text.Json
 * ignores them, so ToString writes the PascalCase property names and includes null values.
 */
using System.Text.Json;
using System.Runtime.Serialization;
using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;

namespace Autodesk.BIT.Common.DataModel.V1.Dto;

public class WorkItemStatusDto
{
    [DataMember(Name = "status", EmitDefaultValue = false)]
    public JobRunItemStatusType Status { get; set; }

    [DataMember(Name = "progress", EmitDefaultValue = false)]
    public string? Progress { get; set; }

    [DataMember(Name = "reportUrl", EmitDefaultValue = false)]
    public string? ReportUrl { get; set; }

    [DataMember(Name = "stats", EmitDefaultValue = false)]
    public JobStats? Stats { get; set; }

    [DataMember(Name = "id", EmitDefaultValue = false)]
    public string? Id { get; set; }

    /// <summary>
    /// A nice formatted json string of the object.
    /// </summary>
    public override string ToString() => JsonSerializer.Serialize(this, new JsonSerializerOptions { WriteIndented = true });
}
