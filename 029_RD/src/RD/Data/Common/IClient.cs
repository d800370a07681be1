/*
 * Settings every client exposes: a mutable base URL and a flag for reading responses as strings.
 */
namespace RD.Data.Common;

public interface IClient
{
    string BaseUrl { get; set; }
    bool ReadResponseAsString { get; set; }
}
