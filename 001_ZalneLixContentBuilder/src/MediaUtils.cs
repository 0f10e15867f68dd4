/*
 * Static media helpers for portal uploads. The folder methods build per-portal paths under the web
 * application root. `AttachWatermark` and both `ResizeImage` overloads load an image with
 * System.Drawing, redraw it and save JPEG output; the first two overwrite the source file.
 * `GetFFMpeg049Command`, `GetFFMpegr7945Command` and `GetMencoderCommand` build converter command
 * lines, using `VideoHeight`/`ToEven` for an even frame height. `Cmd` runs those command lines,
 * and `RunCmdAndCheckFile` wraps `Cmd` and judges success by whether the output file exists and is
 * non-empty.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Web;
using System.IO;
using System.Resources;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace ZalneLix.ContentBuilder
{
    public static class MediaUtils
    {
        /// <summary>
        /// Comma-separated lists of dot-prefixed extensions. These are mutable static fields, so a
        /// change made anywhere is seen by every later reader in the app domain.
        /// </summary>
        public static string _fFMPEG_R7945_SUPPORTED_VIDEO = ".avi,.mp4,.mp3,.wav,.wmv,.mpeg,.mpg,.ogg,.3gp";
        public static string _mENCODER_SUPPORTED_VIDEO = ".rm,.rmvb,.ra,.ram,.smil,.swf,.m4v";

        /// <summary>
        /// Returns a path ending in a backslash so a file name can be appended directly. For
        /// example, portal 0 and author "author1" give `&lt;app
        /// root&gt;\Portals\0\ZalneLix_CB\Uploads\author1\`. `authorName` is inserted as given.
        /// </summary>
        public static string ReturnUploadFolder(int portalID, string authorName)
        {
            return ("" + HttpRuntime.AppDomainAppPath + "\\Portals\\" + portalID + "\\ZalneLix_CB\\Uploads\\" + authorName + "\\");
        }

        /// <summary>
        /// Same layout as the upload folder, with the fixed subfolder Photos and no author part.
        /// </summary>
        public static string ReturnPhotosUploadFolder(int portalID)
        {
            return ("" + HttpRuntime.AppDomainAppPath + "\\Portals\\" + portalID + "\\ZalneLix_CB\\Photos\\");
        }

        public static string ReturnAdsImagesDirectoryUploadFolder(int portalID)
        {
            return ("" + HttpRuntime.AppDomainAppPath + "\\Portals\\" + portalID + "\\ZalneLix_CB\\AdsImagesDirectory\\");
        }

        public static string ReturnProductsImagesDirectoryUploadFolder(int portalID)
        {
            return ("" + HttpRuntime.AppDomainAppPath + "\\Portals\\" + portalID + "\\ZalneLix_CB\\StoreProducts\\");
        }


        /// <summary>
        /// Overwrites `srcPath` with a JPEG copy that has the logo drawn at one of four corners. It
        /// returns without changes when either path is empty or either image fails to load.
        /// </summary>
        public static void AttachWatermark(string srcPath, string logoPath, int logoPos)
        {
            /*
             * Logo Positions
             * 1 top-left
             * 2 top-right
             * 3 bottom-right
             * 4 bottom-left
             */
            if (string.IsNullOrEmpty(srcPath)) return;
            if (string.IsNullOrEmpty(logoPath)) return;

            Image srcImg;
            try
            {
                srcImg = Image.FromFile(srcPath);
            }
            catch (Exception)
            {
                return;
            }

            Image logoImg;
            try
            {
                logoImg = Image.FromFile(logoPath);
            }
            catch (Exception)
            {
                // The source image is already open here, so it is released before the early
                // return.
                srcImg.Dispose();
                return;
            }

            int imgWidth = srcImg.Width;
            int imgHeight = srcImg.Height;

            // A 24bpp bitmap has no alpha channel, so clearing to Transparent leaves black. The
            // full-size source draw then covers it completely.
            Bitmap monBmp = new Bitmap(imgWidth, imgHeight, PixelFormat.Format24bppRgb);

            Graphics g = Graphics.FromImage(monBmp);
            g.Clear(Color.Transparent);

            GraphicsUnit gUnit = GraphicsUnit.Pixel;

            ImageAttributes attr = new ImageAttributes();
            // `TileFlipXY` stops bicubic sampling from pulling in background colour along the
            // image edges.
            attr.SetWrapMode(WrapMode.TileFlipXY);

            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            g.DrawImage(srcImg, new Rectangle(0, 0, imgWidth, imgHeight), 0, 0, imgWidth, imgHeight, gUnit, attr);

            int logoRectYPos = 0, logoRectXPos = 0;
            // Positions give the logo's top-left offset. For an 800x600 image and a 100x50 logo, 2
            // gives (700,0), 3 gives (700,550) and 4 gives (0,550). 1 and any other value give
            // (0,0). A logo larger than the image gets a negative offset and is clipped.
            switch(logoPos)
            {
                case 1: break;
                case 2: logoRectXPos = imgWidth - logoImg.Width; break;
                case 3:
                    {
                        logoRectXPos = imgWidth - logoImg.Width;
                        logoRectYPos = imgHeight - logoImg.Height; break;
                    }
                case 4:
                    {
                        logoRectYPos = imgHeight - logoImg.Height; break;
                    }
                default:
                    break;
            }

            g.DrawImage(logoImg, new Rectangle(logoRectXPos, logoRectYPos, logoImg.Width, logoImg.Height), 0, 0, logoImg.Width, logoImg.Height, gUnit, attr);

            // `Image.FromFile` keeps the file locked until the image is disposed. Saving over
            // `srcPath` works only because the source is disposed first.
            srcImg.Dispose();
            logoImg.Dispose();
            g.Dispose();

            //save
            monBmp.Save(srcPath, System.Drawing.Imaging.ImageFormat.Jpeg);
            monBmp.Dispose();
        }

        /// <summary>
        /// Runs a command and returns its standard output, or null if anything throws. When
        /// `bolDirectExecution` is false the command is typed into a `cmd.exe` shell; when true,
        /// `argm` is split into program and arguments.
        /// </summary>
        public static string Cmd(string argm, bool bolDirectExecution, string codecsPath)
        {
            try
            {
                Process objProcess = new Process();
                if (!bolDirectExecution)
                {
                objProcess.StartInfo.FileName = "cmd.exe";
                }
                else
                {
                    string tempFileName, tempArguments;
                    // The split happens at the first space. For example, "tool -x 1" gives
                    // FileName "tool" and Arguments " -x 1" with the leading space kept. A string
                    // with no space, or one starting with a space, becomes the whole file name.
                    if (argm.IndexOf(" ") > 0)
                    {
                        tempFileName = argm.Substring(0, argm.IndexOf(" "));
                        tempArguments = argm.Substring(argm.IndexOf(" "));
                    }
                    else
                    {
                        tempFileName = argm;
                        tempArguments = string.Empty;
                    }

                    objProcess.StartInfo.FileName = tempFileName;
                    objProcess.StartInfo.Arguments = tempArguments;
                }
                objProcess.StartInfo.UseShellExecute = false;
                objProcess.StartInfo.RedirectStandardInput = true;
                objProcess.StartInfo.RedirectStandardOutput = true;
                objProcess.StartInfo.CreateNoWindow = false;
                objProcess.StartInfo.WorkingDirectory = codecsPath;
                objProcess.Start();

                if (!bolDirectExecution)
                {
                // Typing "exit" closes the shell. Without it, `cmd.exe` would stay open and
                // `ReadToEnd` below would never return.
                objProcess.StandardInput.WriteLine(argm);
                objProcess.StandardInput.WriteLine("exit");
                }
                // Output is read fully before `WaitForExit`, so a full output pipe cannot block
                // the child while this thread waits for it.
                string strOutput = objProcess.StandardOutput.ReadToEnd();
                objProcess.WaitForExit();
                objProcess.Close();
                objProcess.Dispose();

                return strOutput;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a quoted ffmpeg command line with a fixed frame rate of 15. `codecsPath` is
        /// joined straight to the exe name, so it must end with a separator. `bitRate` is
        /// integer-divided by 1000, so 600000 becomes "-b 600".
        /// </summary>
        public static string GetFFMpeg049Command(string strSource, string strDest, double aspectRatio, string codecsPath, int bitRate, int videoWidth, int audioBitRate, int audioRate)
        {
            string ffmpegargm = "\"" + codecsPath +
                "ffmpeg.0.4.9.exe\" -i \"" + strSource + "\"" +
                " -ab " + audioBitRate +
                " -ar " + audioRate + 
                " -b " + bitRate / 1000 + 
                " -r 15 -s " + videoWidth + "x" +
                VideoHeight(aspectRatio, videoWidth) +
                " \"" + strDest + "\"";
            return ffmpegargm;
        }

        /// <summary>
        /// Same command shape as the previous builder, but `bitRate` is passed unchanged, for
        /// example "-b 600000".
        /// </summary>
        public static string GetFFMpegr7945Command(string strSource, string strDest, double aspectRatio, string codecsPath, int bitRate, int videoWidth, int audioBitRate, int audioRate)
        {
            string ffmpegargm = "\"" + codecsPath +
                "ffmpeg.r7945.exe\" -i \"" + strSource + "\"" +
                " -ab " + audioBitRate +
                " -ar " + audioRate +
                " -b " + bitRate + 
                " -r 15 -s " + videoWidth + "x" +
                VideoHeight(aspectRatio, videoWidth) +
                " \"" + strDest + "\"";
            return ffmpegargm;
        }

        public static string GetMencoderCommand(string strSource, string strDest, string codecsPath)
        {
            // Only the two paths vary. Audio, video codec, bitrate, frame-rate and container
            // options are fixed text.
            string mencoderargm = "\"" + codecsPath + "mencoder\" \"" + strSource + "\"  -oac lavc -lavcopts acodec=mp2:abitrate=64 -ovc lavc -lavcopts vcodec=mpeg2video:vbitrate=600:vpass=1 -ofps 24000/1001 -of mpeg -o \"" + strDest + "\"";
            return mencoderargm;
        }

        /// <summary>
        /// Resizes `srcPath` in place. With `stretch` the image becomes exactly width x height.
        /// Without it, one side shrinks to keep the aspect ratio inside that box. For an 800x600
        /// source, a 400x400 box gives 400x300 and a 400x200 box gives 267x200 (200/0.75 = 266.67,
        /// rounded up). A load failure returns silently.
        /// </summary>
        public static void ResizeImage(string srcPath, int width, int height, bool stretch)
        {
            Image srcImg;
            try
            {
                srcImg = Image.FromFile(srcPath);
            }
            catch (Exception)
            {
                return;
            }

            int imgWidthOriginal = srcImg.Width;
            int imgHeightOriginal = srcImg.Height;

            int gwidth = width;
            int gheight = height;

            if (!stretch)
            {
                double imgratio = (double)srcImg.Width / (double)srcImg.Height;
                double gratio = (double)srcImg.Height / (double)srcImg.Width;

                double newgwidth = (double)width;
                double newgheight = (double)height;

                // When width divided by the ratio equals the height exactly, the box already has
                // the image's shape and both requested sizes are kept.
                if ((width / imgratio) != height)
                {
                    //change values if not equal.

                    if ((width / imgratio) < height)
                    {
                        newgheight = newgwidth / imgratio;
                    }
                    else
                    {
                        newgwidth = newgheight / gratio;
                    }
                }

                // Rounding up means a fractional result adds one pixel rather than dropping one.
                gwidth = (int)Math.Ceiling(newgwidth);
                gheight = (int)Math.Ceiling(newgheight);
            }

            //////////////////////////////////////////
            // Resize the image
            //////////////////////////////////////////
            Bitmap monBmp = new Bitmap(gwidth, gheight, PixelFormat.Format24bppRgb);

            Graphics g = Graphics.FromImage(monBmp);
            g.Clear(Color.Transparent);

            GraphicsUnit gUnit = GraphicsUnit.Pixel;

            ImageAttributes attr = new ImageAttributes();
            attr.SetWrapMode(WrapMode.TileFlipXY);

            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            g.DrawImage(srcImg, new Rectangle(0, 0, gwidth, gheight), 0, 0, imgWidthOriginal, imgHeightOriginal, gUnit, attr);

            // The source is disposed before the save for the same file-lock reason as in
            // `AttachWatermark`.
            srcImg.Dispose();
            g.Dispose();

            //save
            monBmp.Save(srcPath, System.Drawing.Imaging.ImageFormat.Jpeg);
            monBmp.Dispose();
        }

        /// <summary>
        /// Writes a resized JPEG to `saveToPath` and returns that path. It uses the same fit rule
        /// as the in-place overload, but has no catch, so a load or save failure throws to the
        /// caller.
        /// </summary>
        public static string ResizeImage(string saveToPath, string imageFile, int maxWidth, int maxHeight, bool stretch)
        {            
            using (System.Drawing.Image img = System.Drawing.Image.FromFile(imageFile))
            {
                double widthRatio = (double)maxWidth / (double)img.Width;
                double heightRatio = (double)maxHeight / (double)img.Height;
                double ratio;
                ratio = widthRatio;
                int imageHeight = Convert.ToInt32(ratio * img.Height);
                int imageWidth = Convert.ToInt32(ratio * img.Width);

                // Starts from the requested box; the fit step below narrows one side when
                // `stretch` is false.
                imageWidth = maxWidth;
                imageHeight = maxHeight;

            if (!stretch)
            {
                double imgratio = (double)img.Width / (double)img.Height;
                double gratio = (double)img.Height / (double)img.Width;

                double newgwidth = (double)maxWidth;
                double newgheight = (double)maxHeight;

                if ((maxWidth / imgratio) != maxHeight)
                {
                    //change values if not equal.

                    if ((maxWidth / imgratio) < maxHeight)
                    {
                        newgheight = newgwidth / imgratio;
                    }
                    else
                    {
                        newgwidth = newgheight / gratio;
                    }
                }

                imageWidth = (int)Math.Ceiling(newgwidth);
                imageHeight = (int)Math.Ceiling(newgheight);
            }
                // The `Bitmap(Image, int, int)` constructor does the scaling. Both `using` blocks
                // release the new and source images even if `Save` throws.
                using (System.Drawing.Bitmap newImage = new System.Drawing.Bitmap(img, imageWidth, imageHeight))
                {
                    newImage.Save(saveToPath, System.Drawing.Imaging.ImageFormat.Jpeg);

                    return saveToPath;
                }
            }
        }

        /// <summary>
        /// Output from each call is appended to `strOutput`, so one string can collect a chain of
        /// steps. Success means `strFile` exists with length above zero. A file already present at
        /// `strFile` before the run also passes.
        /// </summary>
        public static bool RunCmdAndCheckFile(string argm, string strFile, bool bolDirectExecution, ref string strOutput, string codecsPath)
        {
            strOutput += Cmd(argm, bolDirectExecution, codecsPath);

            if (!File.Exists(strFile))
            {
                return false;
            }

            FileInfo f = new FileInfo(strFile);
            if (f.Length <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rounds to an even integer. The remainder mod 2 is 0 for even values. A remainder of 1 or
        /// more rounds up: 5 becomes 6 and 7.5 becomes 8. A remainder below 1 rounds down: 6.4
        /// becomes 6. Odd or fractional negatives have a negative remainder and return 0.
        /// </summary>
        public static int ToEven(double dblValue)
        {
            if ((dblValue % 2) == 0)
            {
                return Convert.ToInt32(dblValue);
            }

            if ((dblValue % 2) >= 1)
            {
                return Convert.ToInt32(dblValue + 2 - (dblValue % 2));
            }

            if ((dblValue % 2) >= 0)
            {
                return Convert.ToInt32(dblValue - (dblValue % 2));
            }
            return 0;
        }

        /// <summary>
        /// `aspectRatio` is used as height over width. For example, width 320 with 0.5625 gives
        /// 180. Zero or a negative value falls back to 0.75, so 320 gives 240.
        /// </summary>
        public static int VideoHeight(double aspectRatio, int videoWidth)
        {
            if (aspectRatio > 0)
            {
                return ToEven(videoWidth * aspectRatio);
            }
            else
            {
                return ToEven(videoWidth * 0.75);
            }
        }

        /// <summary>
        /// Picks the last encoder whose MIME type is image/jpeg and saves with a quality parameter
        /// of 90. If no such encoder exists it falls back to the default JPEG save. A new
        /// `EncoderParameters` has one slot, so `Param[0]` is valid.
        /// </summary>
        private static void saveJpeg(string strPath, Bitmap b)
        {
            ImageCodecInfo[] arrayICI = ImageCodecInfo.GetImageEncoders();
            ImageCodecInfo jpegICI = null;
            for (int x = 0; x < arrayICI.Length; x++)
            {
                if (arrayICI[x].MimeType == "image/jpeg")
                {
                    jpegICI = arrayICI[x];
                }
            }

            if (jpegICI != null)
            {
                EncoderParameters encoderParameters = new EncoderParameters();
                encoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (byte)90);
                b.Save(strPath, jpegICI, encoderParameters);
            }
            else
            {
                b.Save(strPath, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }
    }
}
