using System;
using System.Runtime.InteropServices;

namespace syrerio
{
	/// <summary>
	/// Declarations of the Windows calls used to apply the desktop wallpaper.
	/// </summary>
	public class WinAPI
	{
		public const int SPI_SETDESKWALLPAPER = 20;
		public const int SPIF_UPDATEINIFILE = 0x01;
		public const int SPIF_SENDWININICHANGE = 0x02;

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SystemParametersInfo(int uAction, int uParam, string lpvParam, int fuWinIni);
	}
}
