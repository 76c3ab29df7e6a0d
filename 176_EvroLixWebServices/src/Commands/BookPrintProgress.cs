/*
 * Polls the server for the state of a running book print. Execute runs the base command, turns the
 * five-item additional-data array it returns into a ProgressInfo, and hands back an output file
 * path built from the three write-only properties. Those properties are not written into the
 * request; they only feed that path, so they must be set before Execute.
 */
using System;
using System.Text;

namespace EvroLix.WebServices.Commands
{
	public class BookPrintProgress : BookPrintCommand
	{
		private string m_sOutputFileName = null;            // in
		private string m_sOutputFileExtension = null;            // in
		private string m_sOutputPath = null;            // in
		

		public BookPrintProgress() : base()
		{
			m_sCommandId = "BookPrintWizard_GetProgress";
			m_sDescription = "Checks for the progress bar the status of the current Book Print operation.";
		} // BookPrintProgress

		/// <summary>
		/// Property OutputFileName
		/// </summary>
		/// <value>string</value>
		public string OutputFileName
		{
			set
			{
				this.m_sOutputFileName = value;
			} // set
		} // OutputFileName

		/// <summary>
		/// Property OutputFileExtension
		/// </summary>
		/// <value>string</value>
		public string OutputFileExtension
		{
			set
			{
				this.m_sOutputFileExtension = value;
			} // set
		} // OutputFileExtension

		/// <summary>
		/// Property OutputPath
		/// </summary>
		/// <value>string</value>
		public string OutputPath
		{
			set
			{
				this.m_sOutputPath = value;
			} // set
		} // OutputPath

		/// <summary>
		/// Property the OutputFile
		/// </summary>
		/// <value>string</value>
		private string OutputFile
		{
			get
			{
				// Joins the parts with "/" and ".", and unset parts become empty text: path "out",
				// name "book" and extension "pdf" give "out/book.pdf".
				return this.m_sOutputPath + "/" + this.m_sOutputFileName + "." + this.m_sOutputFileExtension;
			} // get
		} // OutputFile

		protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren(ref buffer);
		} // OnWriteParametersNodeChildren

		public CommandStatus Execute(out ProgressInfo progress, ref string pdfFileName)
		{
			progress = null;
			pdfFileName = string.Empty;
			try
			{
				string sResult = string.Empty;
				Object svtAdditionalData = null;
				base.Execute(out sResult, out svtAdditionalData);

				pdfFileName = this.OutputFile;

				Array args = (svtAdditionalData as Array);
				// Progress is only filled when the additional data is an array of exactly five
				// items; otherwise progress stays null.
				if (args != null && args.GetLength(0) == 5)
				{
					progress = new ProgressInfo();
					try
					{
						// Items 0 and 1 fall back to 0 if they are missing or not boxed ints.
						// Items 2 to 4 are cast directly, and any failure there goes to the outer
						// catch with progress already partly filled.
						progress.currentIndex = (int)args.GetValue(0);
					}
					catch(Exception)
					{
						progress.currentIndex = 0;
					}
					try
					{
						progress.estimatedCount = (int)args.GetValue(1);
					}
					catch(Exception)
					{
						progress.estimatedCount = 0;
					}
					progress.currentReport = (string)args.GetValue(2);
					progress.finished = (bool)args.GetValue(3);
					progress.errors = (string)args.GetValue(4);
				}
			}
			catch (Exception ex)
			{					
				this.Result.AddError(ex);
			} // catch

			// Always reports Success. Errors are only recorded in Result, so callers must inspect
			// Result.
			return CommandStatus.Success;
		} // Execute
	} // class BookPrintProgress
} // namespace
