using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TechGenieSetup.UserControls.PCOptimizerPro;
using selriTec.TechGenie.Retail.MelneVo.Setup.Bll;
using selriTec.TechGenie.Retail.Setup.Utility;

namespace selriTec.TechGenie.Retail.MelneVo.Setup.UserControls
{
    /// <summary>
    /// terms and condition usercontrol 
    /// </summary>
    public partial class TermsAndCondition : UserControl
    {
        /// <summary>
        /// Loads the licence text in the background.
        /// </summary>
        public TermsAndCondition()
        {
            this.InitializeComponent();

            BackgroundWorker bgReadLicence = new BackgroundWorker();
            bgReadLicence.DoWork += new DoWorkEventHandler(bgReadLicence_DoWork);
            bgReadLicence.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgReadLicence_RunWorkerCompleted);
            // The constructor returns before the licence text appears, so the box starts empty.
            bgReadLicence.RunWorkerAsync();
        }

        /// <summary>
        /// Called when the licence text has been read.
        /// </summary>
        /// <param name="sender">sender object reference</param>
        /// <param name="e">RunWorkerCompletedEventArgs object as e</param>
        private void bgReadLicence_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }
        /// <summary>
        /// Reads the licence text.
        /// </summary>
        /// <param name="sender">agurguemnet sender</param>
        /// <param name="e">argument e</param>
        private void bgReadLicence_DoWork(object sender, DoWorkEventArgs e)
        {
            ReadContent();

        }
        public void ReadContent()
        {
            // The path is built from the current working directory, not the executable's folder,
            // with one subfolder per culture.
            string fileName = Environment.CurrentDirectory + "\\" + GlobalVariables.CurrentCulture + "\\EULA.txt";
            // If the file is missing, the box stays empty and nothing is reported.
            if (File.Exists(fileName))
            {
                // RTB belongs to the UI thread, so the load is sent to the Dispatcher. Only the
                // existence check runs on the worker thread.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    TextRange range = new TextRange(RTB.Document.ContentStart, RTB.Document.ContentEnd);
                    // The file is opened and read on the UI thread, inside the dispatched action.
                    FileStream fStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                    range.Load(fStream, DataFormats.Text);
                    fStream.Close();

                }));
            }
        }
    }

}
