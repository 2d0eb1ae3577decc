/*
 * Static helpers keep a log.txt file in the folder of the running assembly: each write appends one
 * timestamped line, reads return the whole file, and deletes remove it. TrialRegDays asks the
 * Validation service to check an email and code, and on any exception logs it and returns a result
 * with DaysLeft set to -1.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;
using System.IO;
using draravo.com.norberia.www;

namespace syrerio
{
	public class Utils
	{

		public Utils()
		{
		}

		public static void WriteLog(string msg)
		{
			string sLoc = Assembly.GetExecutingAssembly().Location;
			// Cutting after the last backslash keeps the separator, so "C:\app\x.dll" becomes
			// "C:\app\" and "log.txt" can be appended directly.
			sLoc = sLoc.Substring(0,sLoc.LastIndexOf("\\")+1);
			msg = DateTime.Now.ToString() + " - " + msg;
			// The writer is closed even when writing fails.
			using (StreamWriter outf = new StreamWriter(sLoc + @"log.txt",true))
			{
				outf.WriteLine(msg);
				outf.Flush();
			}
		}
		public static string ReadLog()
		{
			string sRes = "";
			try
			{
				string sLoc = Assembly.GetExecutingAssembly().Location;
				sLoc = sLoc.Substring(0,sLoc.LastIndexOf("\\")+1);
				// Any failure here, such as a missing log file, is caught below and yields an
				// empty string.
				StreamReader inf = File.OpenText(sLoc + @"log.txt");
				sRes = inf.ReadToEnd();
				inf.Close();
			}
			catch (Exception)   
			{}

			return sRes;
		}

        public static void DeleteLog()
        {
            // delete file
            try
            {
                string sLoc = Assembly.GetExecutingAssembly().Location;
                sLoc = sLoc.Substring(0, sLoc.LastIndexOf("\\") + 1);
                // A failed delete is only written to the console, never thrown to the caller.
                File.Delete(sLoc + "log.txt");
            }
            catch (Exception ee)
            {
                System.Console.WriteLine("Can't delete log: " + ee.ToString());
            }
        }

        public static ValidationResult TrialRegDays( string email, string code )
        {
            Validation service;
            ValidationResult result;
            try
            {
                service = new Validation();
                result = service.Validate(
                        email, 
                        code);

                return result;
            }
            catch (Exception e)
            {
                WriteLog("Error validating trial registration: " + e.ToString());
                result = new ValidationResult();
                result.DaysLeft = -1;
                return result;
            }
        }
     }
}
