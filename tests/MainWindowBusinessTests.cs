/*
 * Exercises MainWindowBusiness inside a Workspace: listing archives served online, reading the
 * saved list offline, filtering names, listing valid archives in the local folder, and changing
 * that folder. Each test builds a new business object after the workspace has set the working
 * directory, and LocalPath is expected to be a "Touhou Doujins" folder under it. The randomness
 * test uses the RandomnessBusiness instance directly and needs no workspace.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Touhou_Doujin_Reader.Controller;
using Xunit;

namespace Touhou_Doujin_Reader.Tests
{
    public class MainWindowBusinessTests
    {
        private static string[] Names(ListBox list)
        {
            return list.Items.Cast<string>().ToArray();
        }

        [Fact]
        public void OnlineListNamesTheServedArchivesAndIsSavedForOfflineUse()
        {
            using (var space = new Workspace())
            {
                var site = space.Folder("site");
                Workspace.MakeArchive(Path.Combine(site, "Night_Parade.zip"), "01.png");
                Workspace.MakeArchive(Path.Combine(site, "Red_Mist.zip"), "01.png");
                space.Serve(site);
                var business = new MainWindowBusiness();
                var online = new ListBox();

                // The online call must run first, because the offline call reads what that call
                // saved, and both lists must match name for name.
                business.RetrieveDoujins(online.Items);
                var offline = new ListBox();
                business.RetrieveDoujinsListOffline(offline);

                Assert.Equal(new[] { "Night Parade", "Red Mist" }, Names(online));
                Assert.Equal(Names(online), Names(offline));
                // LocalPath ends with a directory separator, so callers append file names to it
                // directly, as the other tests do.
                Assert.Equal(Path.Combine(space.Root, "Touhou Doujins") + Path.DirectorySeparatorChar, business.LocalPath);
                Assert.True(Directory.Exists(business.LocalPath));
            }
        }

        [Fact]
        public void WithoutTheSiteTheListFailsAndWithoutASavedListOfflineFailsToo()
        {
            using (new Workspace())
            {
                var business = new MainWindowBusiness();

                // With nothing served, the online request throws a WebException. With no earlier
                // online load, there is no saved list, so the offline read throws a
                // FileNotFoundException.
                Assert.Throws<WebException>(() => business.RetrieveDoujins(new ListBox().Items));
                Assert.Throws<FileNotFoundException>(() => business.RetrieveDoujinsListOffline(new ListBox()));
            }
        }

        [Fact]
        public void FilterKeepsNamesHoldingTheTextWhateverTheCase()
        {
            using (new Workspace())
            {
                var business = new MainWindowBusiness();
                var list = new ListBox();
                list.Items.AddRange(new object[] { "Night Parade", "Red Mist", "Scarlet Red" });

                // A filter of only spaces keeps all three names. " RED " keeps the two names
                // containing "red" in any case, so the surrounding spaces are not matched
                // literally.
                business.FilterList(list.Items, "   ");
                Assert.Equal(3, list.Items.Count);

                business.FilterList(list.Items, " RED ");
                Assert.Equal(new[] { "Red Mist", "Scarlet Red" }, Names(list));
            }
        }

        [Fact]
        public void DownloadedListHoldsOnlyValidDoujinArchives()
        {
            using (var space = new Workspace())
            {
                var business = new MainWindowBusiness();
                var folder = business.LocalPath;
                // Of the five files written here, only Night_Parade.zip is expected in the list.
                // With_Notes.zip, the entryless Empty.zip, the non-zip Broken.zip and the non-zip
                // cover.png are all left out.
                Workspace.MakeArchive(folder + "Night_Parade.zip", "pages/", "pages/01.png", "02.jpg", "readme.txt");
                Workspace.MakeArchive(folder + "With_Notes.zip", "01.png", "notes.txt");
                Workspace.MakeArchive(folder + "Empty.zip");
                File.WriteAllText(folder + "Broken.zip", "not a zip");
                File.WriteAllText(folder + "cover.png", "");
                var list = new ListBox();

                business.RetrieveDoujinsLocally(list.Items);

                Assert.Equal(new[] { "Night Parade" }, Names(list));
            }
        }

        [Fact]
        public void ChangedFolderIsUsedAtOnceAndKeptForTheNextStart()
        {
            using (var space = new Workspace())
            {
                var chosen = space.Folder("chosen");
                Workspace.MakeArchive(Path.Combine(chosen, "Red_Mist.zip"), "01.png");
                var business = new MainWindowBusiness();

                // The new folder takes effect on this instance at once. It is also persisted, as a
                // second new instance reports the same LocalPath with a trailing separator added.
                business.SaveNewPath(chosen);
                var list = new ListBox();
                business.RetrieveDoujinsLocally(list.Items);

                Assert.Equal(chosen + Path.DirectorySeparatorChar, business.LocalPath);
                Assert.Equal(new[] { "Red Mist" }, Names(list));
                Assert.Equal(business.LocalPath, new MainWindowBusiness().LocalPath);
            }
        }

        [Fact]
        public void RandomnessSelectsAnEntryOfTheListAndFailsOnAnEmptyOne()
        {
            var list = new ListBox();
            // An empty list makes the selection throw ArgumentOutOfRangeException rather than
            // leave nothing selected.
            Assert.Throws<ArgumentOutOfRangeException>(() => RandomnessBusiness.GetInstance().SelectRandomDoujin(list));

            list.Items.AddRange(new object[] { "Night Parade", "Red Mist" });
            RandomnessBusiness.GetInstance().SelectRandomDoujin(list);

            // Only membership is checked, because which entry is picked is random.
            Assert.Contains(list.SelectedItem, list.Items.Cast<object>());
        }
    }
}
