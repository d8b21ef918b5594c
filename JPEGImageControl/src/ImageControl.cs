using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;


namespace JPEGImageControl
{
    public class ImageControl
    {
        /// <summary>
        /// Pack = 1 and Size = 34 put the fields at byte offsets 0, 2, 4, 6, 10, …, 30, the same
        /// offsets GetMarkerDetailsFromBuffer reads from the file. That method fills the struct
        /// field by field and leaves soi, app1 and length at zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 34, CharSet = CharSet.Auto, Pack = 1)]
        struct MARKERDATA
        {
            public Int16 soi;
            public Int16 app1;
            public Int16 length;

            public int rotation;
            public int resize_x;
            public int resize_y;
            public int resize_width;
            public int resize_height;
            public int resize_x_ratio;
            public int resize_y_ratio;
        }


        /// <summary>
        /// Reads the file into memory, checks the header with GetMarkerDetailsFromBuffer, crops and
        /// pads the bitmap with ResizeImage, rotates it by quarter turns and saves it as PNG. It
        /// returns false when the header check fails or when any step throws, and true only after
        /// the save.
        /// </summary>
        public bool CheckImage(string inputFilePath, string outputFilePath)
        {
            bool isSuccess = false;
            RotateFlipType RoFl;

            Bitmap originalImg = null, croppedImg = null;

            try
            {
                FileStream stream = new FileStream(inputFilePath, FileMode.Open, FileAccess.Read);
                byte[] imageBuffer = new byte[stream.Length];
                stream.Read(imageBuffer, 0, (int)stream.Length);
                stream.Close();


                MARKERDATA markerdata;
                markerdata = new MARKERDATA();

                isSuccess = GetMarkerDetailsFromBuffer(imageBuffer, ref markerdata);

                if (isSuccess == false)
                {
                    return false;
                }
                // The bitmap is decoded again from the path; the buffer read above is used only
                // for the header values.
                originalImg = new Bitmap(inputFilePath);

                croppedImg = ResizeImage(originalImg, markerdata);


                // Validation rejects values above 3 but lets negative ones through, and those land
                // in the default case as no rotation.
                switch (markerdata.rotation)
                {
                    case 0: RoFl = RotateFlipType.RotateNoneFlipNone; break;
                    case 1: RoFl = RotateFlipType.Rotate90FlipNone; break;
                    case 2: RoFl = RotateFlipType.Rotate180FlipNone; break;
                    case 3: RoFl = RotateFlipType.Rotate270FlipNone; break;
                    default: RoFl = RotateFlipType.RotateNoneFlipNone; break;
                }

                // Rotation runs after ResizeImage, because the padding it adds for 1 and 3 is
                // sized for the image once it is turned.
                croppedImg.RotateFlip(RoFl);

                // A bare file name gives an empty directory, so nothing is created.
                // CreateDirectory does nothing if the folder already exists.
                string dir = Path.GetDirectoryName(outputFilePath);
                if (!string.IsNullOrEmpty(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                croppedImg.Save(outputFilePath, ImageFormat.Png);
            }
            catch
            {
                // Any exception, including a header shorter than 34 bytes or a crop rectangle
                // outside the image, ends up here as false. The finally block still disposes both
                // bitmaps.
                return false;
            }
            finally
            {
                if (originalImg != null)
                {
                    originalImg.Dispose();
                }

                if (croppedImg != null)
                {
                    croppedImg.Dispose();
                }

            }
            return true;
        }




        /// <summary>
        /// FF D8 FF E1 is a JPEG start-of-image marker followed by an APP1 marker. The seven ints
        /// after it are read in the machine's byte order from offsets 6 to 30, skipping the two
        /// length bytes at offsets 4 and 5.
        /// </summary>
        private bool GetMarkerDetailsFromBuffer(byte[] buffer, ref MARKERDATA markerData)
        {
            bool isSuccess = false;
            if (buffer[0] == 0xFF && buffer[1] == 0xD8 && buffer[2] == 0xFF && buffer[3] == 0xE1)
            {
                markerData.rotation = BitConverter.ToInt32(buffer, 6);
                markerData.resize_x = BitConverter.ToInt32(buffer, 10);
                markerData.resize_y = BitConverter.ToInt32(buffer, 14);
                markerData.resize_width = BitConverter.ToInt32(buffer, 18);
                markerData.resize_height = BitConverter.ToInt32(buffer, 22);
                markerData.resize_x_ratio = BitConverter.ToInt32(buffer, 26);
                markerData.resize_y_ratio = BitConverter.ToInt32(buffer, 30);
                if (markerData.rotation > 3 ||
                    markerData.resize_width == 0 ||
                    markerData.resize_height == 0 ||
                    markerData.resize_x < 0 ||
                    markerData.resize_y < 0
                    )
                {
                    isSuccess = false;
                }
                else
                {
                    isSuccess = true;
                }
            }
            return isSuccess;
        }


        /// <summary>
        /// Crops the marker rectangle. For a quarter turn, it pads the height to width × 4 / 3 so
        /// the rotated result is 4:3. Example: a 300×200 crop gives newHeight 400, a 300×400
        /// canvas, and the crop drawn at y = 100; rotated, that becomes 400×300.
        /// </summary>
        private Bitmap ResizeImage(Bitmap bmpImage, MARKERDATA markerData)
        {
            int newHeight;
            Graphics outputDrawingContext = null;


            try
            {

                Rectangle sourcerectangle = new Rectangle(markerData.resize_x, markerData.resize_y, markerData.resize_width, markerData.resize_height);
                Bitmap bmpCropped = bmpImage.Clone(sourcerectangle, bmpImage.PixelFormat);



                if (markerData.rotation == 1 || markerData.rotation == 3)
                {
                    newHeight = (markerData.resize_width * 4) / 3;

                    // A crop already at least that tall, such as 300×500, is returned unpadded.
                    if (newHeight > markerData.resize_height)
                    {
                        Bitmap tmpImage = new Bitmap(markerData.resize_width, newHeight, bmpCropped.PixelFormat);
                        outputDrawingContext = Graphics.FromImage(tmpImage);

                        newHeight = newHeight - markerData.resize_height;
                        outputDrawingContext.DrawImage(bmpCropped, new Point(0, newHeight / 2));
                        // The crop is replaced by the padded canvas, which the caller now owns and
                        // disposes.
                        bmpCropped.Dispose();

                        return tmpImage;
                    }
                }
                return bmpCropped;
            }
            catch
            {
                throw;
            }
            finally
            {
                // This runs on the early return too, so the Graphics is released before tmpImage
                // reaches the caller.
                if (outputDrawingContext != null)
                {
                    outputDrawingContext.Dispose();
                }
            }
        }

}
}
