// Stand-in for axel, the outside download accelerator that MainViewModel.DownloadFile runs as
// axel.exe: it saves one URL to one file over a single connection.
using System;
using System.Net;

namespace Axel
{
    /// <summary>
    /// axel [-n count] [-a] -o file url: -n and -a are accepted and ignored.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string url = null;
            string file = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-n")
                {
                    i++;
                }
                else if (args[i] == "-o" && i + 1 < args.Length)
                {
                    file = args[++i];
                }
                else if (args[i] != "-a")
                {
                    url = args[i];
                }
            }

            if (url == null || file == null)
            {
                Console.Error.WriteLine("usage: axel [-n count] [-a] -o file url");
                return 2;
            }

            try
            {
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(url, file);
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
