/*
 * Fetches the resource at a URL and writes it to a local path by handing both values to a
 * short-lived WebClient.
 */
using System.Net;
using System.Threading.Tasks;
using JALRANIX.DALTATRO.Common.API.Services;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services.Implementation
{
    /// <summary>
    /// Used to download files from the internet
    /// </summary>
    public class FileDownloader : IFileDownloader
    {
        public async Task DownloadFile(string url, string targetPath)
        {

            // The using block disposes the client whether the download finishes or throws.
            using (var client = new WebClient())
            {
                client.DownloadFile(url, targetPath);
            }

        }
    }
}
