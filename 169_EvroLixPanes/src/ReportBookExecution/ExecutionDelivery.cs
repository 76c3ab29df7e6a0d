using System;
using System.Collections.Generic;
using System.IO;
using EvroLix.Application;
using EvroLix.Panes.Resources;
using EvroLix.Utilities;
using EltaNor.ObjectModel.bridaLor;
using Notification_Mode = EltaNor.ObjectModel.bridaLor.NotificationMode;

namespace EvroLix.Panes.ReportBookExecution
{
	/// <summary>
	/// Delivers and notificates the execution
	/// </summary>
	class ExecutionDelivery
	{
		///<summary>
		/// current <see cref="OVSession"/>
		///</summary>
		OVSession session;

		/// <summary>
		/// list for store the errors in
		/// </summary>
		List<string> errors;

		/// <summary>
		/// time when the execution of scheduled tasks was started
		/// </summary>
		DateTime startTime;

		/// <summary>
		/// stores report activity information
		/// </summary>
		ScheduleTaskActivityInformation activityInformation;

		/// <summary>
		/// stores filenames(and relative path), reports are saved to
		/// </summary>
		List<string> deliveredFiles;

		/// <summary>
		/// Initializes a new instance of the <see cref="ExecutionDelivery"/> class.
		/// </summary>
		/// <param name="session">The session.</param>
		/// <param name="errors">The errors.</param>
		public ExecutionDelivery(OVSession session, List<string> errors)
		{
			this.session = session;
			this.errors = errors;
			Init();
		}

		/// <summary>
		/// Inits this instance.
		/// </summary>
		public void Init()
		{
			startTime = DateTime.Now.ToUniversalTime();
			activityInformation = new ScheduleTaskActivityInformation();
			deliveredFiles = null;
		}

		/// <summary>
		/// Gets the activity information.
		/// </summary>
		/// <value>The activity information.</value>
		public ScheduleTaskActivityInformation ActivityInformation { get { return activityInformation; } }

		/// <summary>
		/// Gets the delivered files.
		/// </summary>
		/// <value>The delivered files.</value>
		public List<string> DeliveredFiles { get { return deliveredFiles; } }

		/// <summary>
		/// Fills the bursting info.
		/// </summary>
		/// <param name="settings">The setting.</param>
		/// <param name="original">The original.</param>
		/// <returns></returns>
		private BurstingInfo FillBurstingInfo(IScheduledTaskExport settings, BurstingInfo original)
		{
			// Without a bursting key, recipients and the destination folder come straight from the
			// task settings. With a key, each field uses the setting only when its mode is
			// DirectValue and otherwise takes the value from the burst group.
			if (original == null)
			{
				return new BurstingInfo(settings.EmailTo, settings.EmailCc, settings.EmailBcc, settings.Destination);
			}

			string directory = settings.DestinationValueMode == ValueMode.DirectValue ? settings.Destination : original.Directory;
			string email = settings.EmailToValueMode == ValueMode.DirectValue ? settings.EmailTo : original.EmailTo;
			string cc = settings.EmailCcValueMode == ValueMode.DirectValue ? settings.EmailCc : original.EmailCc;
			// Bcc is chosen by the EmailTo value mode, not by a Bcc mode of its own.
			string bcc = settings.EmailToValueMode == ValueMode.DirectValue ? settings.EmailBcc : original.EmailBcc;

			return new BurstingInfo(email, cc, bcc, directory);
		}

		/// <summary>
		/// Delivers all results.
		/// </summary>
		/// <param name="settings">The setting.</param>
		/// <param name="results">The results.</param>
		/// <param name="burstingResults">The bursting results.</param>
		public bool DeliverAllResults(IScheduledTaskExport settings, List<IExecutionResult> results, Dictionary<BurstingInfo, List<IExecutionResult>> burstingResults)
		{
			// Plain results take priority over bursting results. When both are given, the bursting
			// results are ignored. With bursting, each group is delivered separately, and true is
			// returned only when every group was delivered.
			if (results != null)
			{
				return DeliverResults(settings, results, FillBurstingInfo(settings, null));
			}

			bool result = true;

			if (burstingResults != null)
			{
				foreach (KeyValuePair<BurstingInfo, List<IExecutionResult>> pair in burstingResults)
				{
					result &= DeliverResults(settings, pair.Value, FillBurstingInfo(settings, pair.Key));
				}
			}
			return result;
		}

		/// <summary>
		/// Ships the results.
		/// </summary>
		/// <param name="settings">The setting.</param>
		/// <param name="results">The results.</param>
		/// <param name="info">The bursting info.</param>
		public bool DeliverResults(IScheduledTaskExport settings, List<IExecutionResult> results, BurstingInfo info)
		{
			// Delivers one set of results. Each export result is stored as a file, packed into one
			// zip, or both, then mailed if e-mail is enabled. Finally every stream and result is
			// closed and disposed. The return value is false if any file store or the send failed.
			var outputFiles = new List<KeyValuePair<string, Stream>>();
			bool result = true;

			foreach (IExecutionResult executionResult in results)
			{
				IExportExecutionResult res = executionResult as IExportExecutionResult;

				if (res != null)
				{
					string fileName = GetFileName(settings, res);

					outputFiles.Add(new KeyValuePair<string, Stream>(fileName, res.GetResult()));
				}
			}

			// Each call replaces the list, so after a bursting run DeliveredFiles holds only the
			// last group's files.
			deliveredFiles = new List<string>();
			Stream archiveStream = null;
			// The archive name is built from the archive file name plus the time suffix, with its
			// extension forced to .zip. For example, "Sales" with the Day suffix becomes
			// "Sales_2024_Jan_05.zip", with the month abbreviation depending on the culture.
			string archiveName = Path.ChangeExtension(AddFilenameSuffix(settings.ArchiveFilename, settings.FilenameSuffix), ".zip");

			if (settings.DeliveryTarget != FileDeliveryTarget.None)
			{
				string displayName;
				if (settings.CompressFiles)
				{
					archiveStream = MailManager.PackStreams(outputFiles);
					result &= StoreFile(settings, info.Directory, archiveName, archiveStream, out displayName);
					archiveStream.Seek(0, SeekOrigin.Begin);
					deliveredFiles.Add(displayName);
				}
				else
				{
					foreach (KeyValuePair<string, Stream> pair in outputFiles)
					{
						result &= StoreFile(settings, info.Directory, pair.Key, pair.Value, out displayName);
						deliveredFiles.Add(displayName);
					}
				}
				// reset stream pointers to the begin
				foreach (var stream in outputFiles)
				{
					stream.Value.Seek(0, SeekOrigin.Begin);
				}
			}

			if (settings.SendEmail)
			{
				MailManager message = CreateNewMessage(settings, null, info);

				AttachmentMode currentMode = settings.AttachmentMode;

				// attachment
				if ((settings.AttachmentMode & AttachmentMode.AsReportFile) == AttachmentMode.AsReportFile)
				{

					if (settings.CompressFiles)
					{
						// The zip built for file delivery is reused for the mail. It is packed
						// here only when no file was stored.
						if (archiveStream == null)
						{
							archiveStream = MailManager.PackStreams(outputFiles);
						}
						message.AttachZipStream(archiveStream, archiveName);
					}
					else
					{
						message.AttachStreams(outputFiles);
					}

					// The size is compared in KiB against the configured maximum. When the limit
					// is exceeded, the attachments are dropped and the mail falls back to links.
					if (settings.HasAttachmentLimit && (message.AttachmentsRealSize / 1024) > settings.AttachmentMaximumSize)
					{
						// remove the attachment from mail message because the maximum size is exceeded.
						message.ClearAttachments();
						// currentMode is not read after this point. Only a link-to-report mode
						// that was configured adds links, and only when files were actually
						// stored.
						currentMode &= AttachmentMode.AsLinkToReport;
					}
				}

				// link to file
				if ((settings.AttachmentMode & AttachmentMode.AsLinkToReport) == AttachmentMode.AsLinkToReport &&
						deliveredFiles.Count > 0)
				{
					message.MessageBody += string.Format(Strings.Delivery_ListOfFileLinks, string.Join("\n", deliveredFiles));
				}

				if (!message.SendMessage())
				{
					errors.AddRange(message.Errors);
					message.Errors.Clear();
					result = false;
				}

				activityInformation.Recipients = message.Recipients;
			}

			// The target directory recorded for the activity is taken from the first delivered
			// file only.
			if (deliveredFiles.Count > 0)
				activityInformation.TargetDirectory = Path.GetDirectoryName(deliveredFiles[0]);

			foreach (KeyValuePair<string, Stream> pair in outputFiles)
			{
				pair.Value.Close();
			}

			foreach (IExecutionResult executionResult in results)
			{
				executionResult.Dispose();
			}

			return result;
		}

		/// <summary>
		/// Tests the SMTP server.
		/// </summary>
		/// <returns>true if able to connect, false if there is an error</returns>
		public bool TestSMTPServer()
		{
			var catalogSettings = session.Connection.Connection.ReportCatalog.RealReporting.Settings;
			return MailManager.TestConnection(catalogSettings.SchedulerSmtpServer, catalogSettings.SchedulerSmtpPort);
		}

		/// <summary>
		/// Creates the new message.
		/// </summary>
		/// <param name="emailSettings">The email settings.</param>
		/// <param name="appendToMessageBody">The appendix which need to be added to the message body</param>
		/// <param name="info">The bursting info.</param>
		/// <returns></returns>
		private MailManager CreateNewMessage(IEmailSettings emailSettings, string appendToMessageBody, BurstingInfo info)
		{
			// The SMTP server, port, sender and credentials come from the catalog settings.
			// Default Windows credentials are used when no SMTP user name is set.
			IReportCatalogSettings catalogSettings = session.Connection.Connection.ReportCatalog.RealReporting.Settings;

			var smtpSettings = new SmtpClientSettings();

			smtpSettings.ServerName = catalogSettings.SchedulerSmtpServer;
			smtpSettings.Port = catalogSettings.SchedulerSmtpPort;
			smtpSettings.UserName = catalogSettings.SchedulerSmtpUser;
			smtpSettings.Password = catalogSettings.SchedulerSmtpPassword;
			smtpSettings.UseDefaultAuthenticationCredentials = string.IsNullOrEmpty(smtpSettings.UserName);

			var message = new MailManager(smtpSettings);

			bool result = false;

			if (info != null)
			{
				result = message.CreateNewMessage(catalogSettings.SchedulerSmtpFrom, info.EmailTo, info.EmailCc, info.EmailBcc,
					emailSettings.Subject, emailSettings.Message);
			}
			else
			{
				result = message.CreateNewMessage(catalogSettings.SchedulerSmtpFrom, emailSettings.EmailTo, emailSettings.EmailCc,
					emailSettings.EmailBcc, emailSettings.Subject, emailSettings.Message);
			}

			// A failure to create the message is recorded in the shared error list, but the
			// message is still returned and the caller goes on to try sending it.
			if (!result)
			{
				errors.AddRange(message.Errors);
				message.Errors.Clear();
			}

			if (appendToMessageBody != null)
				message.MessageBody += appendToMessageBody;

			return message;
		}

		/// <summary>
		/// Performs the notifications.
		/// </summary>
		/// <param name="taskDefinition">The task definition.</param>
		/// <param name="result">The result.</param>
		/// <param name="errors">The errors.</param>
		public void PerformNotifications(IScheduledTask taskDefinition, ExecutionStatus result, List<string> errors)
		{
			if (taskDefinition == null)
				return;

			string errorsText = string.Join("\n", errors);
			ExecutionStatus taskStatus = ExecutionStatus.Succeeded;
			if (taskDefinition.GetLastActivity() != null)
			{
				taskStatus = taskDefinition.GetLastActivity().Status;
			}

			if (!taskDefinition.IsNew)
			{
				activityInformation.OutputFormat = taskDefinition.OutputFormat;
				if (taskDefinition.Book.Definition.Reports.Count > 0)
				{
					IBookReport report = taskDefinition.Book.Definition.Reports[0];
					// An Agent task records the report's name. Any type other than Agent and Book
					// records the name of the report's parent. A Book records nothing.
					if (taskDefinition.Book.Type == ScheduledTaskBookType.Agent)
					{
						activityInformation.Reports.Add(report.Report.LocalizedName);
					}
					else if (taskDefinition.Book.Type != ScheduledTaskBookType.Book)
					{
						activityInformation.Reports.Add(report.Parent.LocalizedName);
					}
				}

				// Failures while recording the outcome are swallowed, so they never stop the
				// notification mail that follows.
				try
				{
					switch (result)
					{
						case ExecutionStatus.Succeeded:
							taskDefinition.RecordSuccess(startTime, errorsText, activityInformation);
							break;
						case ExecutionStatus.Failed:
							taskDefinition.RecordFailure(startTime, errorsText);
							break;
						case ExecutionStatus.Terminated:
							taskDefinition.RecordTermination(startTime, errorsText);
							break;
					}
				}
				catch (Exception)
				{
				}
			}

			string subjectPrefix = null;
			if (result == ExecutionStatus.Succeeded)
			{
				if ((taskDefinition.Notification.Mode & Notification_Mode.NotifyOnSucceeded) != 0)
					subjectPrefix = Strings.Delivery_SubjectPrefixSucceeded;
			}
			else if (((taskDefinition.Notification.Mode & Notification_Mode.NotifyOnFaultedPreviously) != 0 &&
				taskStatus == ExecutionStatus.Succeeded) ||
				((taskDefinition.Notification.Mode & Notification_Mode.NotifyOnFaulted) != 0))
			{
				subjectPrefix = Strings.Delivery_SubjectPrefixFailed;
			}

			if (subjectPrefix != null)
			{
				// Any error text is appended below a separator line of 40 dashes.
				string additionalBodyText = "\n" + new string('-', 40) + "\n";

				MailManager message = CreateNewMessage(taskDefinition.Notification,
					errorsText.Length > 0 ? additionalBodyText + errorsText : null, null);

				message.MessageSubject = subjectPrefix + message.MessageSubject;
				message.SendMessage();
			}
		}

		/// <summary>
		/// Stores the file.
		/// </summary>
		/// <param name="settings">The setting.</param>
		/// <param name="relativePath">The relative path.</param>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="fileStream">The file stream.</param>
		/// <param name="fileLinkDisplayName">display name for link to file</param>
		/// <returns></returns>
		private bool StoreFile(IScheduledTaskExport settings, string relativePath, string fileName, Stream fileStream, out string fileLinkDisplayName)
		{
			fileLinkDisplayName = null;
			// Only the FileSystem target writes anything. None counts as success, and any other
			// target fails without adding an error.
			switch (settings.DeliveryTarget)
			{
				case FileDeliveryTarget.FileSystem:
					// The link shown in the mail uses the display root folder, while the file
					// itself is written under the real root folder. Both paths get the same
					// time-based subfolder.
					fileLinkDisplayName = Path.Combine(GetDestinationPath(settings.SubFolderMode, relativePath, true), fileName);
					string destinationFileName = Path.Combine(GetDestinationPath(settings.SubFolderMode, relativePath, false), fileName);
					return StoreStreamToFileSystem(destinationFileName, fileStream, settings.OverwriteFiles);

				case FileDeliveryTarget.None:
					return true;

				default:
					return false;
			}
		}

		/// <summary>
		/// Stores the file stream to the file system. 
		/// </summary>
		/// <param name="path">The destination file path.</param>
		/// <param name="stream">The file stream.</param>
		/// <param name="overWriteFiles">Whether an existing file is overwritten.</param>
		/// <returns>true, if everything is ok, anderwise false</returns>
		private bool StoreStreamToFileSystem(string path, Stream stream, bool overWriteFiles)
		{
			FileStream outputFile = null;

			try
			{
				// When overwriting is off, CreateNew throws if the file already exists. That error
				// message is added to the error list and the store returns false.
				if (overWriteFiles)
				{
					outputFile = new FileStream(path, FileMode.Create);
				}
				else
				{
					outputFile = new FileStream(path, FileMode.CreateNew);
				}

				ReadWriteStream(stream, outputFile);
				return true;
			}
			catch (Exception ex)
			{
				errors.Add(ex.Message);
				return false;
			}
			finally
			{
				// ReadWriteStream don't close !

				if (outputFile != null) outputFile.Close();
			}
		}

		/// <summary>
		/// copies read stream to write stream.
		/// </summary>
		/// <param name="readStream">The read stream.</param>
		/// <param name="writeStream">The write stream.</param>
		private static void ReadWriteStream(Stream readStream, Stream writeStream)
		{
			//copy streams
			int chunkSize = 256;
			byte[] buffer = new byte[chunkSize];

			int readLength = readStream.Read(buffer, 0, chunkSize);
			while (readLength > 0)
			{
				writeStream.Write(buffer, 0, readLength);
				readLength = readStream.Read(buffer, 0, chunkSize);
			}
		}

		/// <summary>
		/// Please note! The directory is created from this method.
		/// </summary>
		/// <returns>full path directory for reports</returns>
		private string GetDestinationPath(NameGenerationMode nameGenerationMode, string relativePath, bool getDisplayName)
		{
			string path = null;
			// if path is not fully qualified
			if (!Path.IsPathRooted(relativePath))
			{
				if (getDisplayName)
				{
					path = session.Connection.Connection.ReportCatalog.RealReporting.Settings.SchedulerRootFolderDisplayName;
				}
				else
				{
					path = session.Connection.Connection.ReportCatalog.RealReporting.Settings.SchedulerRootFolder;
				}
			}
			path = (path == null) ? relativePath : Path.Combine(path, relativePath);

			switch (nameGenerationMode)
			{
				case NameGenerationMode.Day:
					path = Path.Combine(path, DateTime.Now.ToString("yyyy_MMM_dd"));
					break;
				case NameGenerationMode.Hour:
					// The Hour mode uses the time of day only, with no date, so runs at the same
					// time on different days share a folder name.
					path = Path.Combine(path, DateTime.Now.ToString("HH_mm_ss"));
					break;
				case NameGenerationMode.DayAndTime:
					path = Path.Combine(path, DateTime.Now.ToString("yyyy_MMM_dd_HH_mm_ss"));
					break;
				case NameGenerationMode.Off:
					break;
			}

			if (!getDisplayName)
			{
				try
				{
					Directory.CreateDirectory(path);
				}
				catch (Exception ex)
				{
					errors.Add(ex.Message);
				}
			}

			return path;
		}

		private static string GetFileName(IScheduledTaskExport settings, IExportExecutionResult exportResult)
		{
			// The selection name is appended to the document name, then the time suffix, and the
			// characters that are not allowed in file names become "_". The extension is set last,
			// so a "." in the joined name is treated as the start of an extension and replaced.
			string fileName = "";
			if (exportResult.DocumentName != string.Empty)
			{
				fileName = exportResult.DocumentName;
			}
			if (exportResult != null)
			{
				fileName += exportResult.GetSelectionName();
				fileName = AddFilenameSuffix(fileName, settings.FilenameSuffix);
			}

			foreach (var c in System.IO.Path.GetInvalidFileNameChars())
			{
				fileName = fileName.Replace(c, '_');
			}

			return Path.ChangeExtension(fileName, exportResult.FileExtension);
		}

		/// <summary>
		/// Adds the filename suffix.
		/// </summary>
		/// <param name="filename">The filename.</param>
		/// <param name="suffix">The suffix.</param>
		/// <returns></returns>
		private static string AddFilenameSuffix(string filename, NameGenerationMode suffix)
		{
			// A null name stays null, so Path.ChangeExtension on the archive name also gives null.
			if (filename == null) return null;
			switch (suffix)
			{
				case NameGenerationMode.Day:
					filename = filename + "_" + DateTime.Now.ToString("yyyy_MMM_dd");
					break;
				case NameGenerationMode.Hour:
					filename = filename + "_" + DateTime.Now.ToString("HH_mm_ss");
					break;
				case NameGenerationMode.DayAndTime:
					filename = filename + "_" + DateTime.Now.ToString("yyyy_MMM_dd_HH_mm_ss");
					break;
				case NameGenerationMode.Off:
					break;
			}

			return filename;
		}
	}
}
