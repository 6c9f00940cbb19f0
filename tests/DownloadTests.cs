/*
 * Checks the download path end to end against a site served by Workspace. Each test puts archives
 * in a served folder, starts a DownloadProgressBusiness on a fresh WebClient, and blocks on that
 * client's completion event through the Download helper. The event's arguments are then checked,
 * and the fetched archive is either opened with ReaderBusiness or compared byte for byte with the
 * served one. The helper subscribes before calling GetDoujin, so a download that completes at once
 * is still caught.
 */
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading;
using Touhou_Doujin_Reader.Controller;
using Touhou_Doujin_Reader.Model.Domain;
using Xunit;

namespace Touhou_Doujin_Reader.Tests
{
    public class DownloadTests
    {
        /// <summary>
        /// Starts the download and waits for its completion event.
        /// </summary>
        private static AsyncCompletedEventArgs Download(WebClient client, DownloadProgressBusiness business)
        {
            AsyncCompletedEventArgs result = null;
            var done = new ManualResetEvent(false);
            // The handler stores the arguments before signalling, so once WaitOne returns true the
            // result is already set.
            client.DownloadFileCompleted += (sender, e) => { result = e; done.Set(); };

            business.GetDoujin();

            // Waits at most 10000 ms, so a download that never completes fails the test here
            // instead of hanging it.
            Assert.True(done.WaitOne(10000));
            return result;
        }

        [Fact]
        public void ReadDownloadsTheArchiveThenUnpacksItAndReopensItUnpacked()
        {
            using (var space = new Workspace())
            {
                var site = space.Folder("site");
                Workspace.MakeArchive(Path.Combine(site, "Night_Parade.zip"), "01.png", "02.png");
                space.Serve(site);
                // The archive is fetched into the folder that MainWindowBusiness reports as
                // LocalPath. The site file name uses an underscore where the title has a space.
                var folder = new MainWindowBusiness().LocalPath;
                var data = new DownloadData("Night Parade", folder + "Night_Parade.zip");
                var client = new WebClient();

                var completed = Download(client, new DownloadProgressBusiness(data, client));

                Assert.Null(completed.Error);
                // UserState is expected to be the very DownloadData instance that was passed in.
                Assert.Same(data, completed.UserState);
                Assert.Equal(2, new ReaderBusiness(data).TotalPages);

                // Deleting the zip after the first open leaves only what was unpacked. The second
                // reader, marked IsExtracted, must still find both pages.
                File.Delete(data.DoujinPath);
                var unpacked = new DownloadData("Night Parade", data.DoujinPath) { IsExtracted = true };
                Assert.Equal(2, new ReaderBusiness(unpacked).TotalPages);
            }
        }

        [Fact]
        public void DownloadToAFolderWritesTheArchiveThere()
        {
            using (var space = new Workspace())
            {
                var site = space.Folder("site");
                var archive = Workspace.MakeArchive(Path.Combine(site, "Red_Mist.zip"), "01.png");
                space.Serve(site);
                var target = space.Folder("target");
                var client = new WebClient();

                // This overload takes a title and a target folder instead of a DownloadData. The
                // expected Red_Mist.zip shows the title's space turned into an underscore.
                var completed = Download(client, new DownloadProgressBusiness("Red Mist", client, target));

                Assert.Null(completed.Error);
                Assert.Equal(File.ReadAllBytes(archive), File.ReadAllBytes(Path.Combine(target, "Red_Mist.zip")));
            }
        }

        [Fact]
        public void ADoujinMissingOnTheSiteEndsInAnError()
        {
            using (var space = new Workspace())
            {
                space.Serve(space.Folder("site"));
                var data = new DownloadData("Gone", Path.Combine(space.Root, "Gone.zip"));
                var client = new WebClient();

                var completed = Download(client, new DownloadProgressBusiness(data, client));

                // The served folder is empty, so the request fails with a WebException, and
                // ReaderBusiness then has no archive it can open.
                Assert.IsType<WebException>(completed.Error);
                Assert.ThrowsAny<System.Exception>(() => new ReaderBusiness(data));
            }
        }
    }
}
