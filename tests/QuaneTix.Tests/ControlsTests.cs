/*
 * Hosts QuaneTix's custom controls on a real, shown form and drives them as a user would, raising
 * protected mouse and click handlers by reflection. The tests then check rows, selections, raised
 * events, dialog results and drawn pixels. xUnit makes a new instance per test, so each test gets
 * its own temporary directory and host form, and both are removed in Dispose. ListView builds a
 * three-row list, and the list tests' mouse coordinates depend on its row positions. The message
 * box tests drive the modal dialog from a timer, because ShowDialog blocks the test thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CCWin.SkinControl;
using ElveRen.FileSystemControls;
using LayeredSkin.DirectUI;
using QuaneTix.Custom;
using QuaneTix.FileSystemControls;
using Xunit;

namespace QuaneTix.Tests
{
    /// <summary>QuaneTix's controls on a shown window (run under Xvfb).</summary>
    public class ControlsTests : IDisposable
    {
        /// <summary>
        /// A Guid makes the directory unique per test instance. It is created only when ListView
        /// runs, so Dispose checks that it exists first.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "quanetix-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// A fixed position and size keep the layout, and so the clicked coordinates, the same on
        /// every run.
        /// </summary>
        private readonly Form host = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), Size = new Size(330, 560) };

        public void Dispose()
        {
            // The form is disposed before the directory is deleted recursively with everything
            // created under it.
            host.Dispose();
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        /// <summary>
        /// DoEvents lets handle creation and layout finish before the test reads or clicks the
        /// control.
        /// </summary>
        private void Show(Control c)
        {
            host.Controls.Add(c);
            host.Show();
            Application.DoEvents();
        }

        /// <summary>Raises a mouse event on the list as the pointer would, at p in list coordinates.</summary>
        private static void Mouse(Control list, string ev, MouseButtons button, int x, int y)
        {
            // This looks up Control's protected On-method by name and picks the MouseEventArgs
            // overload. Invoking it runs the control's own override and raises its events, as real
            // input would.
            MethodInfo m = typeof(Control).GetMethod("On" + ev, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(MouseEventArgs) }, null);
            // A double-click gets a click count of 2, and every other event gets 1.
            m.Invoke(list, new object[] { new MouseEventArgs(button, ev == "MouseDoubleClick" ? 2 : 1, x, y, 0) });
        }

        /// <summary>A shown list view with one folder and two files (rows at y 0, 55, 110).</summary>
        private FileSystemFileListView ListView(out DirectoryInfo folder, out FileInfo doc, out FileInfo note)
        {
            // Only the folder is created on disk. The two files are never written, so their rows
            // rest on names alone.
            folder = Directory.CreateDirectory(Path.Combine(dir, "Reports"));
            doc = new FileInfo(Path.Combine(dir, "plan.docx"));
            // This extension has no icon, which exercises the fallback image.
            note = new FileInfo(Path.Combine(dir, "memo.unknownext"));
            var view = new FileSystemFileListView();
            view.tFolders.Add(new FileSystemFileListView.FileSystemListViewItem<DirectoryInfo> { Object = folder, CustomString1 = "2 files" });
            view.tFiles.Add(new FileSystemFileListView.FileSystemListViewItem<FileInfo> { Object = doc, CustomString1 = "1 KB" });
            view.tFiles.Add(new FileSystemFileListView.FileSystemListViewItem<FileInfo> { Object = note, CustomString1 = "2 KB" });
            Show(view);
            // Rows are built from tFolders then tFiles, so the folder comes first at y 0, then the
            // two files at 55 and 110.
            view.ReFleshUI();
            return view;
        }

        [Fact]
        public void ListView_ShowsRowsWithIcons_AndCheckBoxesFillTheSelection()
        {
            DirectoryInfo folder; FileInfo doc, note;
            FileSystemFileListView view = ListView(out folder, out doc, out note);
            List<DuiBaseControl> rows = view.ListBox.Items.ToList();

            // In each row, Controls[0] is the name label, Controls[1] the size text and
            // Controls[2] the icon. The list's empty-state background stays cleared while rows
            // exist.
            Assert.Equal(new[] { "Reports", "plan.docx", "memo.unknownext" }, rows.Select(r => ((DuiLabel)r.Controls[0]).Text));
            Assert.Equal("1 KB", ((DuiLabel)rows[1].Controls[1]).Text);
            Assert.All(rows, r => Assert.NotNull(r.Controls[2].BackgroundImage));
            Assert.Null(view.BackgroundImage);

            // A point 6 pixels in and 25 down from a row's top lands on its check box. The third
            // row starts at 110, so the second click's y is 135.
            Mouse(view.ListBox, "MouseClick", MouseButtons.Left, 6, 25);        // folder's check box
            Mouse(view.ListBox, "MouseClick", MouseButtons.Left, 6, 110 + 25);  // second file's check box
            Assert.Equal(folder.FullName, view.SelectedFolders.Single().FullName);
            Assert.Equal(note.FullName, view.SelectedFiles.Single().FullName);

            // Clicking the same check box again clears the file from the selection.
            Mouse(view.ListBox, "MouseClick", MouseButtons.Left, 6, 110 + 25);
            Assert.Empty(view.SelectedFiles);
            ((DuiCheckBox)rows[1].Controls[5]).Checked = true;                    // select-all sets Checked in code
            Assert.Equal(doc.FullName, view.SelectedFiles.Single().FullName);

            // Emptying both lists and rebuilding leaves no rows and no selection, and brings the
            // empty-state background back.
            view.tFiles.Clear();
            view.tFolders.Clear();
            view.ReFleshUI();
            Assert.Equal(0, view.ListBox.Items.Count);
            Assert.Empty(view.SelectedFolders);
            Assert.Empty(view.SelectedFiles);
            Assert.NotNull(view.BackgroundImage);
        }

        [Fact]
        public void ListView_RaisesRowEvents()
        {
            DirectoryInfo folder; FileInfo doc, note;
            FileSystemFileListView view = ListView(out folder, out doc, out note);
            var seen = new List<string>();
            FileSystemFileListView.Item_MouseClickEventArgs click = null;
            object clicked = null, version = null, open = null;
            // Double-clicks and blank clicks are logged into seen in order. The other handlers
            // capture their sender or args for the asserts.
            view.FolderObj_MouseDoubleClick += (d, e) => seen.Add("folder " + d.Name);
            view.FileObj_MouseDoubleClick += (f, e) => seen.Add("file " + f.Name);
            view.Obj_Mouse_Click += (s, e) => { clicked = s; click = e; };
            view.BlankArea_MouseClick += (s, e) => seen.Add("blank");
            view.Obj_BtnVersion_Click += (s, e) => version = s;
            view.Obj_BtnPath_Click += (s, e) => open = s;
            LayeredSkin.Controls.LayeredListBox list = view.ListBox;

            // x 120 falls on the row body, away from the check box. A y of 15 hits the folder row,
            // and 70 hits plan.docx.
            Mouse(list, "MouseDoubleClick", MouseButtons.Left, 120, 15);
            Mouse(list, "MouseDoubleClick", MouseButtons.Left, 120, 55 + 15);
            Assert.Equal(new[] { "folder Reports", "file plan.docx" }, seen);

            // y 95 lies inside the second row. The right click also selects plan.docx and reports
            // that row's top-left at (0, 55) in screen coordinates.
            Mouse(list, "MouseClick", MouseButtons.Right, 120, 55 + 40);
            Assert.Equal(doc.FullName, ((FileInfo)clicked).FullName);
            Assert.True(click.IsRightMouseButton);
            Assert.Equal("plan.docx", click.ObjectName);
            Assert.Equal(list.PointToScreen(new Point(0, 55)), click.ObjectLocationToScreen);
            Assert.Equal(doc.FullName, view.SelectedFiles.Single().FullName);

            DuiBaseControl row = list.Items.ElementAt(1);
            Mouse(list, "MouseMove", MouseButtons.None, 120, 55 + 20);           // hover shows the version button
            // Both clicks are measured from the list's right edge. The first must hit the row's
            // Controls[3], and the second a control whose parent is the row.
            Mouse(list, "MouseClick", MouseButtons.Left, list.Width - 30, 55 + 15);
            Mouse(list, "MouseClick", MouseButtons.Left, list.Width - 21, 55 + 36);
            Assert.Same(row.Controls[3], version);
            Assert.Same(row, ((DuiBaseControl)open).Parent);

            // y 300 is below the last row, which ends near 165, so the click lands on blank space.
            // A count of 3 shows the earlier single clicks logged nothing.
            Mouse(list, "MouseMove", MouseButtons.None, 120, 300);
            Mouse(list, "MouseClick", MouseButtons.Left, 120, 300);
            Assert.Equal("blank", seen.Last());
            Assert.Equal(3, seen.Count);
        }

        [Fact]
        public void Navigation_ReLoadsItems_AndRaisesItemAndHomeClicks()
        {
            var nav = new FileSystemFileNavigation();
            Show(nav);
            var items = new List<ToolStripMenuItem> { new ToolStripMenuItem("Reports"), new ToolStripMenuItem("2019") };
            nav.ReLoad(items);
            // A second ReLoad must replace the first load, not append to it: the strip ends up
            // holding exactly these two items.
            nav.ReLoad(items.Take(2).ToList());
            Assert.Equal(items, nav.FileSystemNavigationListStrip.Items.Cast<ToolStripItem>());
            Assert.All(items, i => Assert.NotNull(i.Image));
            nav.InnerText = "Reports/2019";
            Assert.Equal("Reports/2019", nav.btnText.Text);

            object chosen = null;
            bool home = false;
            nav.FileSystemNavigation_Item_Click += (s, e) => chosen = s;
            nav.FileSystemNavigation_Home_Click += (s, e) => home = true;
            // Clicking a strip item raises the item event with that item as sender.
            items[1].PerformClick();
            ((Button)nav.Controls.Find("btn_Home", true).Single()).PerformClick();
            Assert.Same(items[1], chosen);
            Assert.True(home);
        }

        [Theory]
        [InlineData(MessageBoxButtons.YesNo, "否(&N)", DialogResult.No)]
        [InlineData(MessageBoxButtons.OKCancel, "确定(&O)", DialogResult.OK)]
        [InlineData(MessageBoxButtons.AbortRetryIgnore, "重试(&R)", DialogResult.Retry)]
        public void MessageBox_ShowsContent_AndThePressedButtonIsItsResult(MessageBoxButtons buttons, string press, DialogResult expected)
        {
            // The bitmap serves only for identity: the visible picture box must hold this same
            // object.
            var image = new Bitmap(8, 8);
            var box = new CustomMessageBox { Title = "Delete", Message = "Delete 2 files?", Image = image, Buttons = buttons };
            string shown = null;
            int ticks = 0;
            // ShowDialog blocks, so a timer on the dialog's message loop reads the box and presses
            // a button. Tick 1 does the work and ticks 2 to 50 return early. Tick 51, about 5
            // seconds in, closes the box so a failed press cannot hang the test.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                if (++ticks > 50) { box.Close(); return; }
                if (ticks > 1) return;
                Control panel = box.Controls[0];
                var visible = panel.Controls.OfType<CustomButton>().Where(b => b.Visible).ToList();
                // This joins the title, the message, whether the image matches and the visible
                // button count. AbortRetryIgnore shows three buttons and the others show two.
                shown = box.Text + "|" + panel.Controls.OfType<SkinLabel>().Single().Text + "|" + (panel.Controls.OfType<PictureBox>().Single(p => p.Visible).Image == image)
                    + "|" + visible.Count;
                ((Button)visible.Single(b => b.ButtonText == press).Controls[0]).PerformClick();
            };
            timer.Start();
            box.ShowDialog();
            timer.Dispose();
            Assert.Equal("Delete|Delete 2 files?|True|" + (buttons == MessageBoxButtons.AbortRetryIgnore ? 3 : 2), shown);
            // The pressed button's result becomes the box's DialogResult, such as No for the YesNo
            // case.
            Assert.Equal(expected, box.DialogResult);
            box.Dispose();
        }

        [Fact]
        public void MessageBox_AutoCloseCountsDownInTheTitleAndCloses()
        {
            // With a 2-second timeout, the title is prefixed by the seconds left and the box
            // closes itself.
            var box = new CustomMessageBox { Title = "Saved", Message = "Done", AutoCloseTimeout = 2, AutoCloseBox = true };
            var watch = System.Diagnostics.Stopwatch.StartNew();
            box.ShowDialog();
            // The lower bound of 1.5 seconds allows for timer jitter. The upper bound of 10 only
            // catches a box that never closed.
            Assert.InRange(watch.Elapsed.TotalSeconds, 1.5, 10);
            // The last title before closing still shows the 1-second count.
            Assert.Equal("(1s)Saved", box.Text);
            Assert.False(box.Visible);
            box.Dispose();
        }

        [Fact]
        public void CustomButtonLabelAndControlBox_Work()
        {
            var button = new CustomButton { ButtonText = "上传" };
            var label = new CustomLabel { InnerText = "V 2.1" };
            var controlBox = new CustomControlBox { ControlBoxType = CustomControlBox.ControlBoxTypes.MiniBox };
            Show(button);
            host.Controls.Add(label);
            host.Controls.Add(controlBox);
            object sender = null;
            bool boxClicked = false;
            button.BtnClick += (s, e) => sender = s;
            controlBox.ControlBoxClickEvent += (s, e) => boxClicked = true;

            // CustomButton wraps a Button as Controls[0], and BtnClick passes that inner Button as
            // the sender.
            var inner = (Button)button.Controls[0];
            inner.PerformClick();
            Assert.Same(inner, sender);
            Assert.Equal("上传", inner.Text);
            // The label's text sits two control levels below the CustomLabel.
            Assert.Equal("V 2.1", label.Controls[0].Controls[0].Text);
            var picture = (PictureBox)controlBox.Controls.Find("ControlBoxImage", true).Single();
            Assert.NotNull(picture.Image);
            // The click is raised on the picture box, not on the control box, so the control box
            // must pass the image's click on to ControlBoxClickEvent.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(picture, new object[] { EventArgs.Empty });  // the image is clicked
            Assert.True(boxClicked);

            // a message box's 60×23 button shows its text, a mnemonic's "&" not
            button.Size = new Size(60, 23);
            Application.DoEvents();
            // This counts the columns from x 10 to 49 that hold a dark pixel (R+G+B under 200) in
            // rows 6 to 16, which measures how wide the drawn text is.
            Func<string, int> inkColumns = text =>
            {
                button.ButtonText = text;
                using (Bitmap face = new Bitmap(60, 23))
                {
                    inner.DrawToBitmap(face, new Rectangle(0, 0, 60, 23));
                    return Enumerable.Range(10, 40).Count(x => Enumerable.Range(6, 11).Select(y => face.GetPixel(x, y)).Any(c => c.R + c.G + c.B < 200));
                }
            };
            Assert.NotEqual(0, inkColumns("上传"));
            // "(&O)" should draw like "(O)" plus at most an underline, so its width may exceed
            // that of "(O)" by 2 columns. A literal ampersand would add more.
            Assert.InRange(inkColumns("(&O)"), 1, inkColumns("(O)") + 2);
        }

        [Fact]
        public void FileIcons_KnownExtensionGivesItsIcon_UnknownGivesUnknow()
        {
            // Icons are indexed by extension without the dot. GetImageByFileName uses the last
            // extension, so "report.final.pdf" gives the pdf icon. An unknown extension, no
            // extension or a null key gives the "unknow" image.
            var icons = new IxrarixResourses.FileIcons();
            Assert.NotNull(icons["pdf"]);
            Assert.NotSame(icons["pdf"], icons["unknow"]);
            Assert.Same(icons["pdf"], icons.GetImageByFileName("report.final.pdf"));
            Assert.Same(icons["docx"], icons.GetImageByFileName(new FileInfo("plan.docx")));
            Assert.Same(icons["unknow"], icons.GetImageByFileName("data.xyz"));
            Assert.Same(icons["unknow"], icons.GetImageByFileName("README"));
            Assert.Same(icons["unknow"], icons[null]);
        }
    }
}
