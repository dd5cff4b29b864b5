/*
 * Scales an image, given as bytes or a file path, so its longer side matches the requested bound
 * while keeping the aspect ratio, and returns it as PNG bytes. Both ResizeImage overloads decode
 * into a Bitmap and pass it to CreateImage, which recycles the bitmaps it uses.
 */
using SellaRa.Droid;

using Android.Graphics;
using Android.Text;
using Xamarin.Forms;
using System.IO;
using SellaRa.util;
using System;

namespace SellaRa.Droid
{
    class MediaService : IMediaService
    {
        [Obsolete]
        public byte[] ResizeImage(byte[] imageData, float width, float height)
        {
            try
            {
                BitmapFactory.Options options = new BitmapFactory.Options
                {
                    InPurgeable = true,        //Kaldırıldığında görsel tamamen siyah geliyor
                };

                Bitmap originalImage = BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length, options);

                return CreateImage(originalImage, width, height);
            }
            catch
            {
                // On any decode or scaling failure, the caller gets the unscaled input back.
                return imageData;
            }
        }
        [Obsolete]
        public byte[] ResizeImage(string imagePath, float width, float height)
        {
            try
            {
                BitmapFactory.Options options = new BitmapFactory.Options
                {
                    InPurgeable = true,        //Kaldırıldığında görsel tamamen siyah geliyor
                };

                Bitmap originalImage = BitmapFactory.DecodeFile(imagePath, options);

                return CreateImage(originalImage, width, height);
            }
            catch
            {
                // A failure here yields an empty array rather than the input.
                return new byte[0];
                }
        }

        private byte[] CreateImage(Bitmap bitmap, float width, float height)
        {
            float scaledHeight = 0;
            float scaledWidth = 0;
            int originalHeight = bitmap.Height;
            int originalWidth = bitmap.Width;

            //ekranın fiziksel boyutlarına göre ölçeklendirme yapıyor
            if (originalHeight > originalWidth) //Dikey Hareket Ediyor
            {
                // Portrait images keep the requested height and divide the width by the same
                // ratio. For example, 3000x4000 with height 800 gives ratio 5 and width 600.
                scaledHeight = height;
                float ratioHW = originalHeight / height;
                scaledWidth = originalWidth / ratioHW;

            }
            else //Yatay Hareket Ediyor
            {
                // Landscape and square images are fitted to width instead.
                scaledWidth = width;
                float ratioWH = originalWidth / width;
                scaledHeight = originalHeight / ratioWH;
            }

            // The int casts truncate the scaled sizes. The source bitmap is recycled right after
            // scaling, so it cannot be used again.
            Bitmap scaledBitmap = Bitmap.CreateScaledBitmap(bitmap, (int)scaledWidth, (int)scaledHeight, true);
            bitmap.Recycle();

            using (MemoryStream ms = new MemoryStream())
            {
                // PNG is lossless, so the quality value 100 does not change the output.
                scaledBitmap.Compress(Bitmap.CompressFormat.Png, 100, ms);
                scaledBitmap.Recycle();
                return ms.ToArray();
            }
        }
    }
}
