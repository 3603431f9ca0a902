/*
 * Tests Form1 through reflection, since the slots, picture box, dialogs and buttons it checks are
 * private fields. xUnit builds a new instance per test, so each test gets a freshly shown form and
 * its own temp folder, and both are cleaned up in Dispose. A click that opens a modal dialog would
 * block the test, so AnswerDialogs first starts a timer whose ticks run inside the dialog's loop
 * and answer it. The tests cover the start state, choosing a slot, loading one bitmap, filling
 * slots from a folder, and writing the memory file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Two forms built at once break inside Mono's file dialog.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Img_Conv.Tests
{
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// Each of the 32 slots takes 1024 × 512 = 524,288 bytes in the written file, so a full
        /// file is 16,777,216 bytes.
        /// </summary>
        private const int SlotSize = 1024 * 512;
        private readonly Form1 form;
        /// <summary>
        /// Not readonly because AnswerDialogs replaces it for each click.
        /// </summary>
        private Timer timer = new Timer();
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public Form1Tests()
        {
            Directory.CreateDirectory(this.folder);
            this.form = new Form1();
            // Shows the form so its controls exist before the tests click buttons and read the
            // preview.
            this.form.Show();
        }

        public void Dispose()
        {
            this.timer.Dispose();
            this.form.Close();
            Directory.Delete(this.folder, true);
        }

        /// <summary>
        /// GetField returns null for an unknown name, so a renamed field in Form1 fails here with a
        /// NullReferenceException.
        /// </summary>
        private object Field(string name)
        {
            return typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form);
        }

        private Bitmap[] Images
        {
            get
            {
                // Returns the form's own array, not a copy, so writes to it change the form's
                // slots.
                return (Bitmap[])this.Field("images");
            }
        }

        private PictureBox Preview
        {
            get
            {
                return (PictureBox)this.Field("pictureBox1");
            }
        }

        // Answers every dialog the next click opens, inside the dialog's own loop: its OK button
        // when ok is true, else it is closed. Returns the texts of the message boxes it answered.
        private List<string> AnswerDialogs(bool ok)
        {
            List<string> messages = new List<string>();
            // Disposes the old timer so its handler cannot also answer the new click's dialogs.
            this.timer.Dispose();
            this.timer = new Timer();
            this.timer.Interval = 200;
            this.timer.Tick += (sender, e) =>
            {
                // Takes the last visible open form other than the main one, which is the topmost
                // dialog.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(open => open != this.form && open.Visible);
                if (dialog != null)
                {
                    // Only dialog types that have this private field add a text; other dialogs are
                    // answered silently.
                    FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        messages.Add((string)text.GetValue(dialog));
                    }
                    if (ok)
                    {
                        dialog.AcceptButton.PerformClick();
                    }
                    else
                    {
                        dialog.Close();
                    }
                }
            };
            this.timer.Start();
            // The list is still empty here; ticks fill it while the following click runs, and the
            // caller reads it afterwards.
            return messages;
        }

        private string SaveBitmap(string name, int width, int height)
        {
            string path = Path.Combine(this.folder, name);
            // The using block disposes the bitmap so the file is closed before the form opens it.
            using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                bitmap.Save(path, ImageFormat.Bmp);
            }
            return path;
        }

        /// <summary>
        /// The caller owns and disposes the returned bitmap.
        /// </summary>
        private static Bitmap Filled(int width, int height, PixelFormat format, Color color)
        {
            Bitmap bitmap = new Bitmap(width, height, format);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(color);
            }
            return bitmap;
        }

        [Fact]
        public void StartShowsStartPictureIconAndBlackSlotsAndFollowsActivation()
        {
            Assert.Equal(new Size(640, 480), this.Preview.Image.Size);
            Assert.Equal(Color.White.ToArgb(), ((Bitmap)this.Preview.Image).GetPixel(0, 0).ToArgb());
            Assert.NotNull(this.form.Icon);
            Assert.False(((Button)this.Field("fbButton")).Enabled);
            // Thirty-two distinct objects proves no two slots share one Bitmap.
            Assert.Equal(32, this.Images.Distinct().Count());
            Assert.All(this.Images, image => Assert.Equal(Color.Black.ToArgb(), image.GetPixel(639, 479).ToArgb()));

            // OnDeactivate is protected, so reflection calls it to imitate focus loss without
            // another window.
            typeof(Form).GetMethod("OnDeactivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this.form, new object[] { EventArgs.Empty });
            Assert.Equal(SystemColors.GradientInactiveCaption, this.form.BackColor);
            typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this.form, new object[] { EventArgs.Empty });
            Assert.Equal(SystemColors.GradientActiveCaption, this.form.BackColor);
        }

        [Fact]
        public void ChoosingSlotShowsItAndEnablesLoad()
        {
            ((ComboBox)this.Field("imageMenu")).SelectedIndex = 4;

            Assert.True(((Button)this.Field("fbButton")).Enabled);
            Assert.Same(this.Images[4], this.Preview.Image);
        }

        [Fact]
        public void LoadPutsPickedBitmapIntoChosenSlotAndCancelKeepsIt()
        {
            ((ComboBox)this.Field("imageMenu")).SelectedIndex = 2;
            OpenFileDialog dialog = (OpenFileDialog)this.Field("ldSingleImg");
            dialog.FileName = this.SaveBitmap("one.bmp", 3, 2);
            this.AnswerDialogs(true);
            ((Button)this.Field("fbButton")).PerformClick();

            Assert.Equal(new Size(3, 2), this.Images[2].Size);
            Assert.Same(this.Images[2], this.Preview.Image);

            Bitmap loaded = this.Images[2];
            dialog.FileName = this.SaveBitmap("two.bmp", 5, 5);
            // This dialog is closed, not accepted, so the slot and the preview must still hold the
            // very bitmap loaded first.
            this.AnswerDialogs(false);
            ((Button)this.Field("fbButton")).PerformClick();

            Assert.Same(loaded, this.Images[2]);
            Assert.Same(loaded, this.Preview.Image);
        }

        [Fact]
        public void FillLoadsFolderBitmapsInOrderAndShowsErrorForUnreadableOne()
        {
            this.SaveBitmap("a.bmp", 3, 3);
            this.SaveBitmap("b.bmp", 4, 4);
            File.WriteAllText(Path.Combine(this.folder, "c.txt"), "not a bitmap");
            // The .bmp paths are captured in GetFiles order; c.txt is not among them, and slots 0
            // and 1 are expected to follow this order even though slot 1 is selected.
            string[] bitmaps = Directory.GetFiles(this.folder, "*.bmp");
            ((ComboBox)this.Field("imageMenu")).SelectedIndex = 1;
            FolderBrowserDialog dialog = (FolderBrowserDialog)this.Field("ldBitmapFolder");
            dialog.SelectedPath = this.folder;
            List<string> messages = this.AnswerDialogs(true);
            ((Button)this.Field("fillButton")).PerformClick();

            Assert.Empty(messages);
            Assert.Equal(new Bitmap(bitmaps[0]).Size, this.Images[0].Size);
            Assert.Equal(new Bitmap(bitmaps[1]).Size, this.Images[1].Size);
            Assert.Equal(new Size(640, 480), this.Images[2].Size);
            Assert.Same(this.Images[1], this.Preview.Image);

            // Overwriting a.bmp with text makes it unreadable, so one error message is expected
            // and the form must stay open.
            File.WriteAllText(Path.Combine(this.folder, "a.bmp"), "not a bitmap");
            messages = this.AnswerDialogs(true);
            ((Button)this.Field("fillButton")).PerformClick();

            Assert.StartsWith("Error: Could not read from folder.", Assert.Single(messages));
            Assert.True(this.form.Visible);
        }

        [Fact]
        public void MakeFileWritesOneByteAPixelForEachSlotAtItsOwnOffset()
        {
            Bitmap[] images = this.Images;
            images[0] = new Bitmap(8, 8, PixelFormat.Format1bppIndexed);
            images[1] = Filled(640, 480, PixelFormat.Format24bppRgb, Color.FromArgb(130, 100, 200));
            images[2] = Filled(16, 16, PixelFormat.Format32bppArgb, Color.FromArgb(255, 255, 0));
            images[3] = new Bitmap(16, 16, PixelFormat.Format8bppIndexed);
            // SetPixel throws on indexed formats, so the first pixel's palette index is written
            // directly through LockBits.
            BitmapData data = images[3].LockBits(new Rectangle(0, 0, 16, 16), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
            System.Runtime.InteropServices.Marshal.WriteByte(data.Scan0, 100);
            images[3].UnlockBits(data);
            images[4] = Filled(1100, 600, PixelFormat.Format24bppRgb, Color.White);
            string path = Path.Combine(this.folder, "mem.txt");
            ((SaveFileDialog)this.Field("saveMemFile")).FileName = path;
            this.AnswerDialogs(true);
            ((Button)this.Field("makeFile")).PerformClick();

            byte[] memory = File.ReadAllBytes(path);
            Assert.Equal(32 * SlotSize, memory.Length);
            Assert.Equal(0, memory.Take(SlotSize).Max());
            // 206 is 110 011 10 in binary: blue 200 gives 110 in the top three bits, green 100
            // gives 011 in the middle three, and red 130 gives 10 in the low two.
            Assert.Equal(206, memory[SlotSize]);
            // Rows are 1024 bytes apart, so offset 640 lies past the 640-pixel row, and 480 × 1024
            // is the first row below the image.
            Assert.Equal(0, memory[SlotSize + 640]);
            Assert.Equal(0, memory[SlotSize + 480 * 1024]);
            // Yellow gives 31 (000 111 11): blue 0 gives 000, green 255 gives 111 and red 255
            // gives 11.
            Assert.Equal(31, memory[2 * SlotSize]);
            Assert.Equal(109, memory[3 * SlotSize]);
            // The 1100 × 600 white image is clipped to the slot, so its last byte is white and
            // slot 5 stays zero.
            Assert.Equal(255, memory[5 * SlotSize - 1]);
            Assert.Equal(0, memory[5 * SlotSize]);
        }
    }
}
