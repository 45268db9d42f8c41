/*
 * Exercises the setup program's helpers against a local loopback HTTP server and the temp folder.
 * It covers a GET call that returns the mapped body, e-mail and activation-form validation, and a
 * downloader that reports each file's success or failure and then completes once. It ends with the
 * writer of the user credential XML. The download test creates its own GUID-named folder before
 * the downloader starts and deletes it after the server is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using selriTec.TechGenie.Retail.MelneVo.Setup.Bll;
using selriTec.TechGenie.Retail.Setup.Utility;
using Xunit;

namespace TechGenieSetup.Tests
{
    /// <summary>
    /// The registration call and e-mail check, the download of the setup files, the user
    /// credential file and the activation form's rule.
    /// </summary>
    public class ServiceTests
    {
        [Fact]
        public void HttpGetReturnsTheServersAnswerOrEmptyWhenTheCallFails()
        {
            const string answer = "<Results><UserID>7</UserID><AccessCode>AC-1</AccessCode><AccID>9</AccID></Results>";
            // Only the registration path is given a body here. The second request uses a path that
            // is not in the map, and the test expects HttpGet to turn that into an empty string.
            using (LoopbackServer server = new LoopbackServer(new Dictionary<string, string> { { "/Registration/RegisterUserForTrial", answer } }))
            {
                Assert.Equal(answer, WebUtil.HttpGet(server.BaseUrl + "Registration/RegisterUserForTrial?iMantraProductID=1&Email=a@b.com"));

                // The callers read an empty answer as a failed call.
                Assert.Equal(string.Empty, WebUtil.HttpGet(server.BaseUrl + "Registration/UpdateUserBasicDetail?UserID=7"));
            }
        }

        [Fact]
        public void EmailAddressNeedsANameAndADomain()
        {
            Assert.True(CommonHelper.IsValidEmailAddress("someone@example.com"));
            // A name with nothing after the @ must be rejected.
            Assert.False(CommonHelper.IsValidEmailAddress("someone@"));
        }

        [Fact]
        public void ActivationNeedsANameAndAValidEmail()
        {
            Assert.True(new ActivationEntity { UserName = "Ana", Email = "ana@example.com" }.IsValid());
            // Each false case drops one requirement, first the user name and then a well-formed
            // e-mail, so IsValid must check both fields.
            Assert.False(new ActivationEntity { Email = "ana@example.com" }.IsValid());
            Assert.False(new ActivationEntity { UserName = "Ana", Email = "ana" }.IsValid());
        }

        [Fact]
        public void FileDownloaderSavesEachFileAndReportsTheMissingOne()
        {
            // A fresh GUID-named folder keeps each run from reading files left behind by an
            // earlier one.
            string localDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(localDirectory);
            Dictionary<string, string> files = new Dictionary<string, string>
            {
                { "/Setup/TechGenieSupport.exe", "support setup" },
                { "/Setup/x64/TechGenie.msi", "container" },
            };
            using (LoopbackServer server = new LoopbackServer(files))
            {
                FileDownloader downloader = new FileDownloader { LocalDirectory = localDirectory };
                // The counters use Interlocked because the events can be raised off the test
                // thread. The done event lets the test block until Completed fires.
                int succeeded = 0, completed = 0;
                List<Exception> failures = new List<Exception>();
                ManualResetEvent done = new ManualResetEvent(false);
                downloader.FileDownloadSucceeded += (sender, e) => Interlocked.Increment(ref succeeded);
                downloader.FileDownloadFailed += (sender, ex) => failures.Add(ex);
                downloader.Completed += (sender, e) => { Interlocked.Increment(ref completed); done.Set(); };
                downloader.Files.Add(new FileDownloader.FileInfo(server.BaseUrl + "Setup/TechGenieSupport.exe"));
                // The missing file sits between the two that exist, so two successes prove that
                // one failure does not stop the later file from downloading.
                downloader.Files.Add(new FileDownloader.FileInfo(server.BaseUrl + "Setup/Missing.exe"));
                downloader.Files.Add(new FileDownloader.FileInfo(server.BaseUrl + "Setup/x64/TechGenie.msi"));

                // Started off the test's synchronization context, as from the program's UI thread.
                Task.Run(() => downloader.Start());

                // The 30-second limit ends the test if Completed is never raised. Completed must
                // fire exactly once even though one file failed.
                Assert.True(done.WaitOne(TimeSpan.FromSeconds(30)));
                Assert.Equal(2, succeeded);
                Assert.Single(failures);
                Assert.Equal(1, completed);
                // Each file is saved under the last segment of its URL, so the x64 subfolder does
                // not appear in the local folder.
                Assert.Equal("support setup", File.ReadAllText(Path.Combine(localDirectory, "TechGenieSupport.exe")));
                Assert.Equal("container", File.ReadAllText(Path.Combine(localDirectory, "TechGenie.msi")));
                Assert.False(File.Exists(Path.Combine(localDirectory, "Missing.exe")));
            }
            Directory.Delete(localDirectory, true);
        }

        [Fact]
        public void UserCredentialFileHoldsEachValue()
        {
            // The method writes to the fixed path exposed by UserCredentialFilePath, so the test
            // reads the file back from there. Each argument must come back in its own element.
            AppInfra.CreateUserCredentialXMLRetail("U-7", "AC-123", "http://localhost:8080/Service/", "true", "Ana");

            XElement credential = XElement.Load(AppInfra.UserCredentialFilePath);
            Assert.Equal("U-7", (string)credential.Element("UserID"));
            Assert.Equal("AC-123", (string)credential.Element("AccessCode"));
            Assert.Equal("http://localhost:8080/Service/", (string)credential.Element("ServiceBaseURL"));
            Assert.Equal("true", (string)credential.Element("IsRetail"));
            Assert.Equal("Ana", (string)credential.Element("UserName"));
        }
    }
}
