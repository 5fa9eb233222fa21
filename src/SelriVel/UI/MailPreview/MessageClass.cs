/*
 * Gathers process-wide state for the mail preview UI: a shared resource-string fetcher, an error
 * logger used by the other classes' catch blocks, and a byte array for the no-preview image. The
 * image bytes are built lazily on first read and cached after that. A helper re-encodes an image
 * into bytes, and a pointer-size check reports whether the process runs as 64-bit.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using SelriVel.UI.MailPreview.Properties;

namespace SelriVel.UI.MailPreview
{
    internal static class MessageClass
    {
        internal static bool UseTag = true;
        internal static string CLASS_NAME = "MessageClass";
        internal static string CompanyName = "PrinoVex";
        internal static string AppName = "Mail Preview";

        internal static bool obj_isCopyDone = true;

        /// <summary>
        /// Creating this instance replaces the static ResourceFetcher.LocalManager, which happens
        /// when MessageClass is first touched.
        /// </summary>
        static public ResourceFetcher m_resourceFetcher = new ResourceFetcher();
        static public Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger(@"");
      
        static private byte[] NoPreviewAvailableArr = null;
        /// <summary>
        /// Resolves to NoPreviewAvailable.gif in the directory of the running assembly's file.
        /// </summary>
        internal static string str_Image_NoPreviewAvailableFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "NoPreviewAvailable.gif");

        /// <summary>
        /// The first read converts the embedded resource and caches the result. If that conversion
        /// returns null, null is stored, so the next read tries again.
        /// </summary>
        internal static byte[] NoPreviewAvailableBytes
        {
            get
            {
                if (NoPreviewAvailableArr == null)
                {
                    
                    NoPreviewAvailableArr = imageToByteArray(Resources.no_preview_available, ImageFormat.Png);
                }
                return NoPreviewAvailableArr;
            }
        }

        /// <summary>
        /// Saves the image in its own raw format when that is one of the eight checked formats, and
        /// in DefaultFormat otherwise. For example, a GIF resource still yields GIF bytes even
        /// though the caller passes Png. It returns null for null input, and logs and returns null
        /// if saving throws.
        /// </summary>
        private static byte[] imageToByteArray(System.Drawing.Image imageIn, ImageFormat DefaultFormat)
        {
            try
            {
                if (null != imageIn)
                {
                    MemoryStream ms = new MemoryStream();

                    if (imageIn.RawFormat.Equals(ImageFormat.Bmp))
                    {
                        imageIn.Save(ms, ImageFormat.Bmp);
                    }
                    else if (imageIn.RawFormat.Equals(ImageFormat.Emf))
                    {
                        imageIn.Save(ms, ImageFormat.Emf);
                    }
                    else if (imageIn.RawFormat.Equals(ImageFormat.Exif))
                    {
                        imageIn.Save(ms, ImageFormat.Exif);
                    }
                    else if (imageIn.RawFormat.Equals(ImageFormat.Gif))
                    {
                        imageIn.Save(ms, ImageFormat.Gif);
                    }
                    else if (imageIn.RawFormat.Equals(ImageFormat.Icon))
                    {
                        imageIn.Save(ms, ImageFormat.Icon);
                    }
                    else if (imageIn.RawFormat.Equals(ImageFormat.Jpeg))
                    {
                        imageIn.Save(ms, ImageFormat.Jpeg);
                    }
                    else if (imageIn.RawFormat.Equals(ImageFormat.Png))
                    {
                        imageIn.Save(ms, ImageFormat.Png);
                    }
                    else if (imageIn.RawFormat.Equals(ImageFormat.Tiff))
                    {
                        imageIn.Save(ms, ImageFormat.Tiff);
                    }
                    else
                    {
                        imageIn.Save(ms, DefaultFormat);
                    }

                    return ms.ToArray();
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "imageToByteArray", ex);
            }
            return null;
        }

        /// <summary>
        /// IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one. The result therefore
        /// reflects how this process runs, not the machine it runs on.
        /// </summary>
        internal static bool is64BitBuild()
        {
            bool blResult = false;
            try
            {
                if (IntPtr.Size == 4)
                {
                    blResult = false;
                }
                else
                {
                    blResult = true;
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "is64BitMachine", ex);
            }
            finally
            { }
            return blResult;
        }

      
    }
}
