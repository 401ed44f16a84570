/*
 * Downloads one file over HTTP into a folder and reports progress through a static event.
 * DownloadFromWeb appends the file name to the base URL and reads the response into memory in
 * 1024-byte chunks. It raises BytesDownloaded once at the start, after every chunk and once at the
 * end. It then writes the bytes to a file of the same name in the target folder. Any exception
 * makes it return false. DownloadFromWebAsync runs the same synchronous download on a task-pool
 * thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Cache;
using System.Threading.Tasks;

namespace M4G.Shared
{
    public delegate void WebDataLoaderEventHandler(WebDataLoaderArgs e);

    public class WebDataLoader
    {
        /// <summary>
        /// Static, so subscribers receive progress from every download, including concurrent ones
        /// started through the async wrapper; one args object is reused for all raises of a
        /// download.
        /// </summary>
        public static event WebDataLoaderEventHandler BytesDownloaded;

        public static bool DownloadFromWeb(string url, string file, string targetFolder)
        {
            try
            {
                byte[] byteArray = new byte[0];
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url + file);
                request.Timeout = 10000;

                HttpRequestCachePolicy cache = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);
                request.CachePolicy = cache;

                using HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                using Stream dataFromServer = response.GetResponseStream();

                byte[] buffer = new byte[1024];
                // ContentLength is -1 when the server sends no length, so Total can be -1 and
                // handlers must allow for it.
                int total = (int)response.ContentLength;

                WebDataLoaderArgs e = new WebDataLoaderArgs();
                e.Downloaded = 0;
                e.Total = total;
                BytesDownloaded?.Invoke(e);

                MemoryStream bigStream = new MemoryStream();

                while (true)
                {
                    int read = dataFromServer.Read(buffer, 0, buffer.Length);
                    if (read == 0)
                    {
                        // With a known length the final event reports Downloaded equal to Total,
                        // e.g. 5000 of 5000; with -1 it keeps the count of bytes actually read.
                        if (total >= 0)
                        {
                            e.Downloaded = total;
                        }
                        e.Total = total;
                        BytesDownloaded?.Invoke(e);
                        break;
                    }

                    bigStream.Write(buffer, 0, read);
                    e.Downloaded += read;
                    e.Total = total;
                    BytesDownloaded?.Invoke(e);
                }

                byteArray = bigStream.ToArray();
                dataFromServer.Close();
                bigStream.Close();

                String path = System.IO.Path.Combine(targetFolder, file);

                // Runs before the file is created so the current user can write into the target
                // folder.
                Util.AddWriteRightsToCurrentUser(targetFolder);

                using FileStream fileStream = new FileStream(path, FileMode.Create);
                fileStream.Write(byteArray, 0, byteArray.Length);
                fileStream.Close();

                return true;
            }
            catch (Exception)
            { }
            return false;
        }

        public static async Task<bool> DownloadFromWebAsync(string url, string file, string targetFolder)
        {
            return await Task<bool>.Factory.StartNew(
                () =>
                {
                    return DownloadFromWeb(url, file, targetFolder);
                });
        }
    }
}
