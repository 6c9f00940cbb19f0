/*
 * Drives the Main and About forms directly, reaching private fields and event handlers by
 * reflection instead of through real input. The Main test follows one session in order: listing
 * the served site, switching to offline mode and refreshing, rejecting and accepting dropped
 * files, opening a Reader, and finally closing Main. After that close, a saved configuration must
 * exist in the workspace root.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Touhou_Doujin_Reader.Controller;
using Touhou_Doujin_Reader.View;
using Xunit;

namespace Touhou_Doujin_Reader.Tests
{
    public class MainFormTests
    {
        private static T Field<T>(object form, string name)
        {
            // GetField returns null for an unknown or renamed field, so a wrong name fails here
            // with a NullReferenceException.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static DragEventArgs Drop(Main main, string handler, string file)
        {
            // Wraps one path as a FileDrop payload. Effect starts at None, so a handler that
            // leaves it unchanged shows up in the returned arguments.
            var e = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
            // Handlers take the (sender, e) pair, and the form itself is passed as sender.
            typeof(Main).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { main, e });
            return e;
        }

        [Fact]
        public void MainListsTheSiteKeepsItOfflineOpensADroppedArchiveAndSavesTheFolderOnClose()
        {
            using (var space = new Workspace())
            {
                var site = space.Folder("site");
                Workspace.MakeArchive(Path.Combine(site, "Night_Parade.zip"), "01.png");
                space.Serve(site);
                var dropped = Workspace.MakeArchive(Path.Combine(space.Folder("elsewhere"), "Red_Mist.zip"), "01.png", "02.png");

                using (var main = new Main())
                {
                    Assert.Equal(new[] { "Night Parade" }, Field<ListBox>(main, "DoujinList").Items.Cast<string>());
                    Assert.Equal("Internet doujins", Field<ComboBox>(main, "InternetLocalChoice").Text);
                    Assert.True(Field<Button>(main, "DownloadButton").Enabled);

                    // Offline mode is set before the refresh, and the test expects the same single
                    // name it got from the site.
                    Field<MainWindowBusiness>(main, "Business").offlineMode = true;
                    typeof(Main).GetMethod("UpdateButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { main, EventArgs.Empty });
                    Assert.Equal(new[] { "Night Parade" }, Field<ListBox>(main, "DoujinList").Items.Cast<string>());

                    // A .txt file is refused with None, while a .zip is accepted with Copy.
                    Assert.Equal(DragDropEffects.None, Drop(main, "Main_DragEnter", Path.Combine(site, "notes.txt")).Effect);
                    Assert.Equal(DragDropEffects.Copy, Drop(main, "Main_DragEnter", dropped).Effect);
                    Drop(main, "Main_DragDrop", dropped);
                    // Dropping the archive opens a Reader titled from the file name with the
                    // underscore turned into a space. Single fails if no Reader, or more than one,
                    // is open.
                    var reader = Application.OpenForms.OfType<Reader>().Single();
                    Assert.Equal("Red Mist", reader.Text);
                    reader.Close();

                    // The form is shown before Close so its closing path runs, and that path is
                    // expected to write conf.xml into the working folder.
                    main.Show();
                    main.Close();
                }

                Assert.True(File.Exists(Path.Combine(space.Root, "conf.xml")));
            }
        }

        [Fact]
        public void AboutShowsTheVersionAndTheSiteLink()
        {
            using (var about = new About())
            {
                // The expected label is "Version " followed by the assembly's informational
                // version attribute.
                var version = typeof(About).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
                Assert.Equal("Version " + version, Field<Label>(about, "VersionLabel").Text);
                Assert.Equal("http://localhost:8001/", Field<LinkLabel>(about, "SiteLink").Text);
            }
        }
    }
}
