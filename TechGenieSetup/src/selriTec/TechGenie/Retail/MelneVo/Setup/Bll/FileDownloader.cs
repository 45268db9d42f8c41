using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;

namespace selriTec.TechGenie.Retail.MelneVo.Setup.Bll
{
    /// <summary>
    /// Downloads files in the background into a local folder, each under its URL's file name.
    /// </summary>
    public class FileDownloader
    {
        #region Nested Types

        /// <summary>
        /// A file to download.
        /// </summary>
        public class FileInfo
        {
            public FileInfo(string url)
            {
                Url = url;
            }

            public string Url { get; private set; }
        }

        #endregion

        #region Declaration

        private readonly List<FileInfo> _files = new List<FileInfo>();

        #endregion

        #region Events

        /// <summary>
        /// Raised after each file is saved.
        /// </summary>
        public event EventHandler FileDownloadSucceeded;

        /// <summary>
        /// Raised for each file that could not be downloaded.
        /// </summary>
        public event EventHandler<Exception> FileDownloadFailed;

        /// <summary>
        /// Raised once, when every file has been tried.
        /// </summary>
        public event EventHandler Completed;

        #endregion

        #region Properties

        public List<FileInfo> Files
        {
            get { return _files; }
        }

        public string LocalDirectory { get; set; }

        #endregion

        /// <summary>
        /// Starts downloading the files in the background.
        /// </summary>
        public void Start()
        {
            BackgroundWorker bgDownload = new BackgroundWorker();
            bgDownload.DoWork += new DoWorkEventHandler(bgDownload_DoWork);
            bgDownload.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgDownload_RunWorkerCompleted);
            bgDownload.RunWorkerAsync();
        }

        private void bgDownload_DoWork(object sender, DoWorkEventArgs e)
        {
            foreach (FileInfo file in _files)
            {
                try
                {
                    string localPath = Path.Combine(LocalDirectory, Path.GetFileName(new Uri(file.Url).LocalPath));
                    using (WebClient webClient = new WebClient())
                    {
                        webClient.DownloadFile(file.Url, localPath);
                    }
                }
                catch (Exception ex)
                {
                    if (FileDownloadFailed != null)
                    {
                        FileDownloadFailed(this, ex);
                    }
                    continue;
                }

                if (FileDownloadSucceeded != null)
                {
                    FileDownloadSucceeded(this, EventArgs.Empty);
                }
            }
        }

        private void bgDownload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Completed != null)
            {
                Completed(this, EventArgs.Empty);
            }
        }
    }
}
