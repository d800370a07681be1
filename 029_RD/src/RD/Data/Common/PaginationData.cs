namespace RD.Data.Common;

/// <summary>
/// Position in a paged listing; the token asks the service for the next page.
/// </summary>
public class PaginationData
{
    public string PaginationToken { get; set; }
}
