using System;
using M4G.Shared;

namespace WebDataLoaderExample
{
    /// <summary>
    /// Downloads URL + FILE into FOLDER with M4G.Shared's WebDataLoader and prints its progress.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.WriteLine("usage: mono WebDataLoaderExample.exe URL FILE FOLDER");
                return;
            }
            WebDataLoader.BytesDownloaded += e => Console.WriteLine(e.Downloaded + " of " + e.Total);
            Console.WriteLine(WebDataLoader.DownloadFromWeb(args[0], args[1], args[2]) ? "downloaded" : "failed");
        }
    }
}
