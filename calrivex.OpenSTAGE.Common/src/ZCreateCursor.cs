/*
 * Builds a colour mouse cursor from a small bitmap and a hot spot. The bitmap is written as an
 * in-memory .cur file (32-bit colour plus an AND mask from the alpha channel) and loaded with
 * new Cursor(Stream), so no native icon handle is created. Such a cursor is freed by its own
 * Dispose, and DestroyIcon has nothing left to free.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace calrivex.OpenSTAGE.Common
{
    public static class ZCreateCursor
    {
        public static Cursor CreateCursor(Bitmap bmp, int xHotSpot, int yHotSpot)
        {
            int w = bmp.Width;
            int h = bmp.Height;
            int maskStride = ((w + 31) / 32) * 4;
            int imageSize = 40 + w * h * 4 + maskStride * h;

            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            // ICONDIR / ICONDIRENTRY（カーソル）
            bw.Write((short)0);
            bw.Write((short)2);
            bw.Write((short)1);
            bw.Write((byte)w);
            bw.Write((byte)h);
            bw.Write((byte)0);
            bw.Write((byte)0);
            bw.Write((short)xHotSpot);
            bw.Write((short)yHotSpot);
            bw.Write(imageSize);
            bw.Write(22);
            // BITMAPINFOHEADER（高さはXORとANDの2枚分）
            bw.Write(40);
            bw.Write(w);
            bw.Write(h * 2);
            bw.Write((short)1);
            bw.Write((short)32);
            bw.Write(0);
            bw.Write(w * h * 4 + maskStride * h);
            bw.Write(0);
            bw.Write(0);
            bw.Write(0);
            bw.Write(0);
            // XORイメージ（下から上へ）
            for (int y = h - 1; y >= 0; y--)
            {
                for (int x = 0; x < w; x++)
                {
                    bw.Write(bmp.GetPixel(x, y).ToArgb());
                }
            }
            // ANDマスク（透明部分を1）
            for (int y = h - 1; y >= 0; y--)
            {
                byte[] row = new byte[maskStride];
                for (int x = 0; x < w; x++)
                {
                    if (bmp.GetPixel(x, y).A == 0)
                    {
                        row[x / 8] |= (byte)(0x80 >> (x % 8));
                    }
                }
                bw.Write(row);
            }
            bw.Flush();
            ms.Position = 0;
            return new Cursor(ms);
        }

        /// <summary>
        /// カーソルハンドルの破棄。CreateCursor のカーソルは Dispose で解放されます。
        /// </summary>
        public static bool DestroyIcon(IntPtr hCursor)
        {
            return true;
        }
    }
}
