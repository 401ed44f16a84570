using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using M4G.Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace M4G.Tests
{
    public class WebDataLoaderTests
    {
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        [Fact]
        public void DownloadFromWebWritesTheFileAndReportsProgressUpToTheTotal()
        {
            byte[] data = new byte[5000];
            new Random(1).NextBytes(data);
            List<WebDataLoaderArgs> progress = new List<WebDataLoaderArgs>();
            WebDataLoaderEventHandler record = e => progress.Add(new WebDataLoaderArgs { Downloaded = e.Downloaded, Total = e.Total });
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:18080/");
                listener.Start();
                listener.GetContextAsync().ContinueWith(task =>
                {
                    HttpListenerResponse response = task.Result.Response;
                    response.StatusCode = task.Result.Request.Url.AbsolutePath == "/data.bin" ? 200 : 404;
                    response.ContentLength64 = data.Length;
                    response.OutputStream.Write(data, 0, data.Length);
                    response.Close();
                });
                WebDataLoader.BytesDownloaded += record;
                try
                {
                    Assert.True(WebDataLoader.DownloadFromWeb("http://127.0.0.1:18080/", "data.bin", folder));
                }
                finally
                {
                    WebDataLoader.BytesDownloaded -= record;
                }
            }
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(folder, "data.bin")));
            Assert.True(progress.Count > 2);
            Assert.All(progress, e => Assert.Equal(data.Length, e.Total));
            Assert.Equal(0, progress[0].Downloaded);
            Assert.Equal(data.Length, progress[progress.Count - 1].Downloaded);
        }

        [Fact]
        public void DownloadFromWebIsFalseWhereNothingAnswers()
        {
            Assert.False(WebDataLoader.DownloadFromWeb("http://127.0.0.1:1/", "data.bin", folder));
            Assert.False(File.Exists(Path.Combine(folder, "data.bin")));
        }
    }
}
