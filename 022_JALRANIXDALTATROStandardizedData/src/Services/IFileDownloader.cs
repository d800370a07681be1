namespace JALRANIX.DALTATRO.StandardizedData.API.Services
{
    /// <summary>
    /// Used to download files from the internet
    /// </summary>
    public interface IFileDownloader
    {
        /// <summary>
        /// Download a file from the specified URL and save it to the target path
        /// </summary>
        /// <param name="url">The URL where the file is located</param>
        /// <param name="targetPath">The location on disk where the downloaded file should be saved</param>
        void DownloadFile(string url, string targetPath);

    }
}
