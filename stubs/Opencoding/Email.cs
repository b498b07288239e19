// Stand-in for the Opencoding console's e-mail helpers (plain: sending prints what it would send).
using System.Collections.Generic;
using UnityEngine;

namespace Opencoding.Shared.Utils
{
	public class Email
	{
		public class Attachment
		{
			public string Path;
			public string MimeType;

			public Attachment(string path, string mimeType)
			{
				Path = path;
				MimeType = mimeType;
			}
		}

		public string Subject;
		public List<Attachment> Attachments = new List<Attachment>();
	}

	public static class NativeMethods
	{
		/// <summary>
		/// Only prints the subject and attachments; unlike the library, no mail composer opens.
		/// </summary>
		public static void SendEmail(Email email)
		{
			string files = "";
			foreach (Email.Attachment a in email.Attachments)
			{
				files += " " + a.Path + " (" + a.MimeType + ")";
			}
			Engine.Report("[email] subject: " + email.Subject + "; attachments:" + (files == "" ? " none" : files));
		}
	}
}
