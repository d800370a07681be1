/*
 * Builds a client from a base URL and an HttpClient; the covariant out parameter lets a factory
 * for a derived client stand in for one of its base type.
 */
using System.Net.Http;

namespace RD.Data.Common;

public delegate TClient ClientFactory<out TClient>(string baseUrl, HttpClient httpClient) where TClient : class, IClient;
