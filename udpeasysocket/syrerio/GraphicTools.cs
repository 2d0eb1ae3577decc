/*
 * Builds a desktop wallpaper bitmap the size of the primary screen. It fills the bitmap with a
 * solid color, centers an optional image file on it, and draws the computer name and IP address on
 * two lines near the bottom-right corner. The bitmap is saved as background.bmp beside the running
 * assembly and then passed to ChangeWallpaper, which applies it through SystemParametersInfo. Both
 * methods catch any exception and write it to the console and Utils.WriteLog instead of throwing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace syrerio
{
	public class GraphicTools
	{

		public GraphicTools()
		{
		}

		public static void SetCustomWallPaper(string imageFile, Color bgColor, Color textColor, int fontSize, string computerName, string IPAddress)
		{
			try
			{
				// Only the primary screen's bounds are read, so the bitmap matches that monitor's
				// resolution.
				int width = Screen.PrimaryScreen.Bounds.Width;
				int height = Screen.PrimaryScreen.Bounds.Height;

				//Create a background image with the background color,
				//and paste the logo 
				Bitmap background = new Bitmap(width, height);
				Graphics gBackground = Graphics.FromImage(background);
				SolidBrush bgBrush = new SolidBrush(bgColor);
				gBackground.FillRectangle(bgBrush, 0, 0, width, height);
				bgBrush.Dispose();
				if (imageFile != null)
				{
					Image logo = new Bitmap(imageFile);
					int LogoWidth = logo.Width;
					int LogoHeight = logo.Height;

					gBackground.SmoothingMode = SmoothingMode.AntiAlias;
					// Worked example: on a 1920x1080 screen with a 400x300 image, centrex = 960 -
					// 200 = 760 and centrey = 540 - 150 = 390. An image larger than the screen
					// gives negative offsets and is clipped at the edges.
					int centrex = width / 2 - (LogoWidth / 2);
					int centrey = height / 2 - (LogoHeight / 2);

					gBackground.DrawImage
										    (logo,
						new Rectangle(centrex, centrey, LogoWidth, LogoHeight),
						   0, 0, LogoWidth, LogoHeight, GraphicsUnit.Pixel);
					logo.Dispose();
				}

				Font fnt = new Font("arial", fontSize, FontStyle.Bold);
				// The same two-line string is measured here and drawn below, so the measured size
				// matches the painted text.
				SizeF MessageSize = gBackground.MeasureString(computerName + System.Environment.NewLine + IPAddress, fnt);

				// Keeps a 30-pixel margin from the bottom and right edges. For example, text
				// measuring 200x60 on a 1920x1080 bitmap starts at (1690, 990).
				float fTop = background.Height - 30 - MessageSize.Height;
				float fLeft = background.Width - 30 - MessageSize.Width;

				StringFormat f = new StringFormat();
				f.Alignment = StringAlignment.Near;
				SolidBrush branding = new SolidBrush(textColor);
				gBackground.DrawString(computerName + System.Environment.NewLine + IPAddress, fnt, branding, new PointF(fLeft, fTop), f);
				branding.Dispose();
				f.Dispose();
				fnt.Dispose();
				
				//save the wallpaper in a file 
				string exePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
				// Strips the file name but keeps the trailing backslash, so the bitmap is written
				// to the assembly's own folder.
				exePath = exePath.Substring(0, exePath.LastIndexOf("\\") + 1);
				string wallPaperFile = exePath +"background.bmp"; 
				background.Save(wallPaperFile , ImageFormat.Bmp);

                // The file is saved first because Windows reads the wallpaper from this path.
                ChangeWallpaper(wallPaperFile);
				
				gBackground.Dispose();
				background.Dispose();
			}
			catch (Exception ex)
			{
                Console.WriteLine("Error during the GraphicTools.SetCustomWallPaper method.  " + ex.ToString());
                Utils.WriteLog("Error during the GraphicTools.SetCustomWallPaper method.  " + ex.ToString());
			}
		}

        /// <summary>
        /// SPIF_UPDATEINIFILE stores the new wallpaper in the user profile. SPIF_SENDWININICHANGE
        /// broadcasts the change so running windows pick it up.
        /// </summary>
        public static void ChangeWallpaper(string imageFile)
        {
            try
            {
                //Change the desktop wallpaper
                WinAPI.SystemParametersInfo(WinAPI.SPI_SETDESKWALLPAPER, 0,imageFile,
                    WinAPI.SPIF_SENDWININICHANGE | WinAPI.SPIF_UPDATEINIFILE);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error during the GraphicTools.ChangeWallpaper method.  " + ex.ToString());
                Utils.WriteLog("Error during the GraphicTools.ChangeWallpaper method.  " + ex.ToString());
            }
        }
	}
}
