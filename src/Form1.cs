/*
 * Keeps 32 bitmaps in memory, shows the slot picked in the drop-down, and exports all of them as
 * one binary memory file. The images array and imageIndex are the shared state: the combo box sets
 * imageIndex, the single-file loader replaces that one slot, and the folder loader fills slots in
 * order from the start. makeFile_Click then locks each bitmap, reduces every pixel of a 1024x512
 * area to one byte holding 3 bits of blue, 3 of green and 2 of red, and writes the 32 blocks back
 * to back.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Img_Conv
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Slot used by the single-image loader and the preview; it starts at 0 and is then taken
        /// from the combo's SelectedIndex, which stays within 0-31 because the menu has 32 entries.
        /// </summary>
        private int imageIndex;
        /// <summary>
        /// One slot per menu entry; slot k becomes the k-th 512 KB block of the exported file.
        /// </summary>
        private Bitmap[] images;

        public Form1()
        {
            InitializeComponent();
            this.images = new Bitmap[32];

            for (int i = 0; i < 32; i++)
            {
                // Each slot gets its own Bitmap built from the black resource, so slots are
                // separate objects; slots never loaded keep this image and are exported like any
                // other.
                this.images[i] = new Bitmap(Img_Conv.Properties.Resources.black);
            }
        }

        private void imageMenu_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The load button starts disabled in the designer and is only enabled here, so a
            // single image can only be loaded once a slot has actually been chosen.
            this.fbButton.Enabled = true;
            this.imageIndex = this.imageMenu.SelectedIndex;
            this.pictureBox1.Image = this.images[imageIndex];
        }

        private void fbButton_Click(object sender, EventArgs e)
        {
            Stream imageStream = null;
            if (this.ldSingleImg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    if ((imageStream = this.ldSingleImg.OpenFile()) != null)
                    {
                        // If decoding fails, control goes to the catch and the slot keeps its
                        // previous bitmap.
                        this.images[this.imageIndex] = new Bitmap(imageStream);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error: Could not read file from disk. Original error: " + ex.Message);
                }
            }

            // Also runs when the dialog is cancelled, which simply redisplays the current slot.
            this.pictureBox1.Image = this.images[this.imageIndex];
        }

        private void fillButton_Click(object sender, EventArgs e)
        {
            String fpath = "";

            // Show folder picker.
            if (this.ldBitmapFolder.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    if ((fpath = this.ldBitmapFolder.SelectedPath) != "")
                    {
                        // Slot i receives the i-th path in the returned array; files past the 32nd
                        // are ignored, and slots beyond the number of files keep their previous
                        // images.
                        String[] fileNames = System.IO.Directory.GetFiles(fpath, "*.bmp");

                        for (int i = 0; i < fileNames.Length; i++)
                        {
                            if (i < 32)
                            {
                                // A file that fails to load throws out of the loop, so slots
                                // before it hold the new images and the rest keep the old ones.
                                images[i] = new Bitmap(fileNames[i]);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error: Could not read from folder. Original error: " + ex.Message);
                }
            }
            // The preview only refreshes once a slot has been picked; before that the start image
            // stays visible.
            if (this.imageMenu.Text != "")
            {
                this.pictureBox1.Image = images[this.imageIndex];
            }
        }

        private void Form1_Activated(object sender, EventArgs e)
        {
            // The background follows window activation, switching between the active and inactive
            // caption colours.
            this.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
        }

        private void Form1_Deactivate(object sender, EventArgs e)
        {
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
        }

        private void makeFile_Click(object sender, EventArgs e)
        {
            Stream memStream;
            if (this.saveMemFile.ShowDialog() == DialogResult.OK)
            {
                // The designer turns OverwritePrompt off, so an existing file is opened without
                // asking first.
                memStream = this.saveMemFile.OpenFile();
            }
            else
            {
                return;
            }

            // 32 blocks of 512 rows by 1024 bytes, one byte per pixel: 524,288 bytes per image and
            // 16,777,216 bytes in total, all initially zero.
            byte[] outBytes = new byte[32 * 512 * 1024];
            IntPtr ptr;
            int bytes;
            if (memStream != null)
            {
                Cursor.Current = Cursors.WaitCursor;
                byte[] imgBytes;
                byte R, G, B, blueBits, greenBits, redBits, packed;
                uint offset = 0;
                int index = 0;
                for (byte k = 0; k < images.Length; ++k)
                {
                    // Each block's start is recomputed here, so image 3 begins at 1,572,864; an
                    // image that stops early leaves the rest of its block at zero.
                    offset = (uint)(k * 512 * 1024);
                    // The bitmap is locked in its own pixel format, so the byte layout read below
                    // depends on that format and is decoded by the branches that follow.
                    BitmapData data = images[k].LockBits(new Rectangle(0, 0, images[k].Width, images[k].Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, images[k].PixelFormat);
                    ptr = data.Scan0;
                    bytes = data.Stride * data.Height;
                    imgBytes = new byte[bytes];
                    System.Runtime.InteropServices.Marshal.Copy(ptr, imgBytes, 0, bytes);
                    bool unsupported = false;
                    for (ushort y = 0; y < 512; ++y)
                    {
                        for (ushort x = 0; x < 1024; ++x)
                        {
                            // Pixels outside the bitmap but inside the 1024x512 area become black
                            // (byte 0); a bitmap larger than that area is cropped to it.
                            if (x < images[k].Width && y < images[k].Height)
                            {
                                if (images[k].PixelFormat == System.Drawing.Imaging.PixelFormat.Format16bppGrayScale)
                                {
                                    index = y * data.Stride + x * 2;
                                    // Combines a little-endian 16-bit sample and scales it to
                                    // 0-255; for example 32768 gives 32768*255/65535 = 127.
                                    byte gray = (byte)(((imgBytes[index + 1] << 8) + imgBytes[index]) * 255 / 65535);
                                    B = gray;
                                    G = gray;
                                    R = gray;
                                }
                                else if (images[k].PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
                                {
                                    index = y * data.Stride + x;
                                    // The palette index itself is used as the grey level; the
                                    // palette colours are not looked up.
                                    byte gray = imgBytes[index];
                                    B = gray;
                                    G = gray;
                                    R = gray;
                                }
                                else if (images[k].PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb)
                                {
                                    index = y * data.Stride + x * 3;
                                    // GDI+ stores 24-bit pixels in blue, green, red byte order;
                                    // the console line prints the first ten pixels of image 0's
                                    // top row.
                                    B = imgBytes[index];
                                    G = imgBytes[index + 1];
                                    R = imgBytes[index + 2];
                                    if (k == 0 && x < 10 && y == 0)
                                    {
                                        Console.WriteLine(B + " " + G + " " + R);
                                    }
                                }
                                else if (images[k].PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb || images[k].PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppPArgb || images[k].PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppRgb || images[k].PixelFormat == System.Drawing.Imaging.PixelFormat.Canonical)
                                {
                                    // The fourth byte of each 32-bit pixel is read past and
                                    // ignored.
                                    index = y * data.Stride + x * 4;
                                    B = imgBytes[index];
                                    G = imgBytes[index + 1];
                                    R = imgBytes[index + 2];
                                    if (k == 0 && x < 10 && y == 0)
                                    {
                                        Console.WriteLine(B + " " + G + " " + R);
                                    }
                                }
                                else
                                {
                                    // Leaves the pixel loop; the flag then ends the row loop, so
                                    // the rest of this block stays zero and the next image is
                                    // still processed.
                                    Console.WriteLine("Unsupported pixel format!");
                                    unsupported = true;
                                    break;
                                }
                            }
                            else
                            {
                                B = 0;
                                G = 0;
                                R = 0;
                            }

                            // Blue and green are cut into eight bands 32 wide (the same as
                            // value/32), giving 3 bits each.
                            if (B >= 0 && B < 32)
                            {
                                blueBits = 0;
                            }
                            else if (B >= 32 && B < 64)
                            {
                                blueBits = 1;
                            }
                            else if (B >= 64 && B < 96)
                            {
                                blueBits = 2;
                            }
                            else if (B >= 96 && B < 128)
                            {
                                blueBits = 3;
                            }
                            else if (B >= 128 && B < 160)
                            {
                                blueBits = 4;
                            }
                            else if (B >= 160 && B < 192)
                            {
                                blueBits = 5;
                            }
                            else if (B >= 192 && B < 224)
                            {
                                blueBits = 6;
                            }
                            else
                            {
                                blueBits = 7;
                            }

                            if (G >= 0 && G < 32)
                            {
                                greenBits = 0;
                            }
                            else if (G >= 32 && G < 64)
                            {
                                greenBits = 1;
                            }
                            else if (G >= 64 && G < 96)
                            {
                                greenBits = 2;
                            }
                            else if (G >= 96 && G < 128)
                            {
                                greenBits = 3;
                            }
                            else if (G >= 128 && G < 160)
                            {
                                greenBits = 4;
                            }
                            else if (G >= 160 && G < 192)
                            {
                                greenBits = 5;
                            }
                            else if (G >= 192 && G < 224)
                            {
                                greenBits = 6;
                            }
                            else
                            {
                                greenBits = 7;
                            }

                            // Red gets only four bands 64 wide, giving 2 bits; for example 63 maps
                            // to 0 and 64 to 1.
                            if (R >= 0 && R < 64)
                            {
                                redBits = 0;
                            }
                            else if (R >= 64 && R < 128)
                            {
                                redBits = 1;
                            }
                            else if (R >= 128 && R < 192)
                            {
                                redBits = 2;
                            }
                            else
                            {
                                redBits = 3;
                            }

                            // Packs blue into bits 7-5, green into bits 4-2 and red into bits 1-0.
                            // For example, B=200, G=100, R=130 gives blueBits=6, greenBits=3, redBits=2,
                            // so the byte is (6<<5)|(3<<2)|2 = 206.
                            packed = (byte)((blueBits << 5) | (greenBits << 2) | redBits);

                            // Bytes are laid out row by row, so pixel (x, y) of image k lands at
                            // k*524288 + y*1024 + x.
                            outBytes[offset] = packed;
                            offset += 1;
                        }
                        if (unsupported)
                        {
                            break;
                        }
                    }
                    images[k].UnlockBits(data);
                }
                // The whole buffer is written in one call, including zeroed blocks and padding.
                memStream.Write(outBytes, 0, 32 * 512 * 1024);
            }

            // Closes the file and puts back the normal cursor after the wait cursor set during
            // conversion.
            memStream.Close();
            Cursor.Current = Cursors.Default;
        }
    }
}
