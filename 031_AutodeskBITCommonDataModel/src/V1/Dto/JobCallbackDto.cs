/*
 * Result of a job: optional id and result text, plus a success flag.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Dto;

public class JobCallbackDto
{
    public string? Id { get; set; }
    public string? Result { get; set; }
    public bool Success { get; set; }
}
