/*
 * Asynchronously downloads the file at a URL to a target path.
 */
using System;
using System.Threading.Tasks;

namespace JALRANIX.DALTATRO.Common.API.Services
{
	public interface IFileDownloader
	{
		Task DownloadFile(String url, String targetPath);
	}
}
