/*
 * Maps each <event> element under the /events root of events.xml to an Event and back, field by
 * field, and runs the event's action. Load, Save and Delete each open the file again and Save and
 * Delete write the whole file back, so every call sees the changes made by the ones before it.
 * Events.Load reads every event in file order. RunEvents is the entry point that runs events: it
 * reads the file fresh, skips disabled events and picks them by type. It then calls Run, which
 * replaces the [ip] and [services] placeholders and sends the mail, uploads the file or starts the
 * program. Save needs ID set, because the ID decides which element is replaced.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Xml;

namespace syrerio
{
	/// <summary>
	/// One user defined action (email, FTP upload or program start) stored in events.xml under its
	/// ID, run after an IP change, a successful update or a failed update.
	/// </summary>
	public class Event
	{
		/// <summary>
		/// Path that Load, Save and Delete read. Events.Load passes its own path, so a loaded event
		/// can be saved back to the same file.
		/// </summary>
		private string _EventsFileName;

		/// <summary>
		/// The value names are written into the file as text and read back by name, ignoring case,
		/// so renaming one makes stored events unreadable.
		/// </summary>
		public enum EventTypeEnum { OnUpdate, OnErrorUpdate, OnIPChange }
		public enum EventActionEnum { email, ftp, program }

		public string ID;
		public bool Enabled;
		public EventTypeEnum EventType;
		public EventActionEnum EventAction;

		public string SMTPServer = "";
		public string SMTPUsername = "";
		public string SMTPPassword = "";
		public string EmailAddressFrom = "";
		public string EmailAddressTo = "";
		public string EmailSubject = "";
		public string EmailBody = "";

		public string FTPServer = "";
		public string FTPUsername = "";
		public string FTPPassword = "";
		public string FTPFileName = "";
		public string FTPRemoteFileName = "";

		public string ProgramFileName = "";
		public string ProgramArguments = "";

		/// <summary>
		/// Only stores the path; nothing is read until Load.
		/// </summary>
		public Event(string sFileName)
		{
			_EventsFileName = sFileName;
		}

		/// <summary>
		/// Fills the fields from the event with this ID. Returns false if there is none.
		/// </summary>
		public bool Load(string sID)
		{
			XmlDocument oDoc = new XmlDocument();
			// XmlDocument.Load throws when the file is missing or is not well-formed XML.
			oDoc.Load(_EventsFileName);

			XmlNode oNode = FindEvent(oDoc, sID);
			if (oNode == null)
			{
				return false;
			}
			Read(oNode);
			return true;
		}

		internal void Read(XmlNode oNode)
		{
			// Each child element read here must exist, or SelectSingleNode returns null and the
			// read throws. bool.Parse accepts the "True" and "False" that Save writes.
			ID = oNode.SelectSingleNode("id").InnerText;
			Enabled = bool.Parse(oNode.SelectSingleNode("enabled").InnerText);
			EventType = (EventTypeEnum)Enum.Parse(typeof(EventTypeEnum), oNode.SelectSingleNode("type").InnerText, true);
			EventAction = (EventActionEnum)Enum.Parse(typeof(EventActionEnum), oNode.SelectSingleNode("action").InnerText, true);

			SMTPServer = oNode.SelectSingleNode("smtpServer").InnerText;
			SMTPUsername = oNode.SelectSingleNode("smtpUsername").InnerText;
			SMTPPassword = oNode.SelectSingleNode("smtpPassword").InnerText;
			EmailAddressFrom = oNode.SelectSingleNode("emailFrom").InnerText;
			EmailAddressTo = oNode.SelectSingleNode("emailTo").InnerText;
			EmailSubject = oNode.SelectSingleNode("emailSubject").InnerText;
			EmailBody = oNode.SelectSingleNode("emailBody").InnerText;

			FTPServer = oNode.SelectSingleNode("ftpServer").InnerText;
			FTPUsername = oNode.SelectSingleNode("ftpUsername").InnerText;
			FTPPassword = oNode.SelectSingleNode("ftpPassword").InnerText;
			FTPFileName = oNode.SelectSingleNode("ftpFileName").InnerText;
			FTPRemoteFileName = oNode.SelectSingleNode("ftpRemoteFileName").InnerText;

			ProgramFileName = oNode.SelectSingleNode("programFileName").InnerText;
			ProgramArguments = oNode.SelectSingleNode("programArguments").InnerText;
		}

		/// <summary>
		/// Adds this event to the file, or replaces the event with the same ID.
		/// </summary>
		public void Save()
		{
			XmlDocument oDoc = new XmlDocument();
			oDoc.Load(_EventsFileName);

			// The new element is built in full before the old one is looked up. ReplaceChild keeps
			// the old element's position, so the file order stays as it was.
			XmlNode oNode = oDoc.CreateElement("event");
			AddNode(oNode, "id", ID);
			AddNode(oNode, "enabled", Enabled.ToString());
			AddNode(oNode, "type", EventType.ToString());
			AddNode(oNode, "action", EventAction.ToString());

			AddNode(oNode, "smtpServer", SMTPServer);
			AddNode(oNode, "smtpUsername", SMTPUsername);
			AddNode(oNode, "smtpPassword", SMTPPassword);
			AddNode(oNode, "emailFrom", EmailAddressFrom);
			AddNode(oNode, "emailTo", EmailAddressTo);
			AddNode(oNode, "emailSubject", EmailSubject);
			AddNode(oNode, "emailBody", EmailBody);

			AddNode(oNode, "ftpServer", FTPServer);
			AddNode(oNode, "ftpUsername", FTPUsername);
			AddNode(oNode, "ftpPassword", FTPPassword);
			AddNode(oNode, "ftpFileName", FTPFileName);
			AddNode(oNode, "ftpRemoteFileName", FTPRemoteFileName);

			AddNode(oNode, "programFileName", ProgramFileName);
			AddNode(oNode, "programArguments", ProgramArguments);

			XmlNode oOld = FindEvent(oDoc, ID);
			if (oOld != null)
			{
				oDoc.DocumentElement.ReplaceChild(oNode, oOld);
			}
			else
			{
				oDoc.DocumentElement.AppendChild(oNode);
			}
			oDoc.Save(_EventsFileName);
		}

		private static XmlNode FindEvent(XmlDocument oDoc, string sID)
		{
			// Matches the event whose id child has this text and returns the first such event, or
			// null.
			return oDoc.SelectSingleNode("/events/event[id='" + sID + "']");
		}

		private static void AddNode(XmlNode oParent, string sName, string sValue)
		{
			XmlNode oNode = oParent.OwnerDocument.CreateElement(sName);
			// InnerText escapes markup characters, so values are stored as plain text.
			oNode.InnerText = sValue;
			oParent.AppendChild(oNode);
		}

		/// <summary>
		/// Removes the event with this ID. Returns false if there is none.
		/// </summary>
		public bool Delete(string sID)
		{
			XmlDocument oDoc = new XmlDocument();
			oDoc.Load(_EventsFileName);

			XmlNode oNode = FindEvent(oDoc, sID);
			if (oNode == null)
			{
				return false;
			}
			oNode.ParentNode.RemoveChild(oNode);
			oDoc.Save(_EventsFileName);
			return true;
		}

		/// <summary>
		/// Runs the enabled events that match: with null lists the IP change events, otherwise the
		/// update events when successList holds services and the failed update events when
		/// failedList does. A failing action is logged and the others still run.
		/// </summary>
		public static void RunEvents(ArrayList successList, ArrayList failedList, string ip, string eventsFile)
		{
			// Read on every call, so events edited in the GUI take effect at the next run.
			Events oEvents = new Events();
			try
			{
				oEvents.Load(eventsFile);
			}
			catch (Exception ex)
			{
				// An unreadable file is only logged: nothing runs and the caller gets no
				// exception.
				Utils.WriteLog("Unable to read the events: " + ex.Message);
				return;
			}

			for (int i = 0; i < oEvents.Count; i++)
			{
				Event oEvent = oEvents[i];
				if (oEvent.Enabled == false)
				{
					continue;
				}
				try
				{
					// A null successList marks an IP change call, and failedList is not looked at
					// then.
					if (successList == null)
					{
						if (oEvent.EventType == EventTypeEnum.OnIPChange)
						{
							oEvent.Run(ip, "");
						}
					}
					else if (oEvent.EventType == EventTypeEnum.OnUpdate && successList.Count > 0)
					{
						// [services] gets one line per updated service, for example "Account home:
						// updated".
						oEvent.Run(ip, ServicesText(successList, "updated"));
					}
					else if (oEvent.EventType == EventTypeEnum.OnErrorUpdate && failedList.Count > 0)
					{
						oEvent.Run(ip, ServicesText(failedList, "update failed"));
					}
				}
				catch (Exception ex)
				{
					// Caught per event, so one failing action does not stop the rest. The message
					// reads, for example, "Event OnUpdate program failed: ...".
					Utils.WriteLog("Event " + oEvent.EventType + " " + oEvent.EventAction + " failed: " + ex.Message);
				}
			}
		}

		private static string ServicesText(ArrayList services, string outcome)
		{
			StringBuilder sb = new StringBuilder();
			foreach (ServiceConfig oService in services)
			{
				// Description "Account home" with outcome "update failed" gives "Account home:
				// update failed" followed by Environment.NewLine.
				sb.Append(oService.description + ": " + outcome + Environment.NewLine);
			}
			return sb.ToString();
		}

		private string Expand(string text, string ip, string services)
		{
			// Only these two placeholders are replaced. For IP change events services is "", so
			// [services] disappears from the text.
			return text.Replace("[ip]", ip).Replace("[services]", services);
		}

		private void Run(string ip, string services)
		{
			switch (EventAction)
			{
				case EventActionEnum.email:
				{
					// With only a host given, SmtpClient connects to port 25.
					SmtpClient oSmtp = new SmtpClient(SMTPServer);
					// Credentials are sent only when a user name other than blanks is set.
					if (SMTPUsername.Trim().Length > 0)
					{
						oSmtp.Credentials = new NetworkCredential(SMTPUsername, SMTPPassword);
					}
					// Send runs synchronously and throws on failure, which RunEvents logs.
					oSmtp.Send(new MailMessage(EmailAddressFrom, EmailAddressTo, EmailSubject, Expand(EmailBody, ip, services)));
					Utils.WriteLog("Event email sent to " + EmailAddressTo);
					break;
				}
				case EventActionEnum.ftp:
				{
					// The local file is read, expanded in memory and encoded again with the
					// system's default encoding. The file itself is left unchanged.
					byte[] data = Encoding.Default.GetBytes(Expand(File.ReadAllText(FTPFileName, Encoding.Default), ip, services));
					// The remote name is taken as a path on the server; the ftp scheme's default
					// port 21 applies.
					FtpWebRequest oRequest = (FtpWebRequest)WebRequest.Create("ftp://" + FTPServer + "/" + FTPRemoteFileName);
					oRequest.Method = WebRequestMethods.Ftp.UploadFile;
					oRequest.Credentials = new NetworkCredential(FTPUsername, FTPPassword);
					using (Stream oStream = oRequest.GetRequestStream())
					{
						oStream.Write(data, 0, data.Length);
					}
					// Reading the response completes the upload, and a refused upload throws here.
					oRequest.GetResponse().Close();
					Utils.WriteLog("Event FTP upload of " + FTPFileName + " to " + FTPServer);
					break;
				}
				case EventActionEnum.program:
				{
					// Returns without waiting for the program, and its exit code is not checked.
					// Only a failure to start throws.
					System.Diagnostics.Process.Start(ProgramFileName, ProgramArguments);
					Utils.WriteLog("Event program started: " + ProgramFileName);
					break;
				}
			}
		}
	}

	/// <summary>
	/// The events of one events.xml, in file order.
	/// </summary>
	public class Events
	{
		/// <summary>
		/// The Event objects in the order their elements appear in the file.
		/// </summary>
		protected ArrayList data = new ArrayList();

		public Events()
		{
		}

		public void Load(string sFileName)
		{
			// Cleared first, so a repeated Load replaces the list. If the file then fails to load,
			// the list stays empty.
			data.Clear();

			XmlDocument oDoc = new XmlDocument();
			oDoc.Load(sFileName);

			foreach (XmlNode oNode in oDoc.SelectNodes("/events/event"))
			{
				Event oEvent = new Event(sFileName);
				oEvent.Read(oNode);
				data.Add(oEvent);
			}
		}

		/// <summary>
		/// Outside 0 to Count - 1, ArrayList throws ArgumentOutOfRangeException.
		/// </summary>
		public Event this[int idx]
		{
			get
			{
				return (Event)data[idx];
			}
		}

		public int Count
		{
			get
			{
				return data.Count;
			}
		}
	}
}
