/*
 * Sends a GetAvailableTimeZones request that adds no parameters of its own, and parses the
 * returned XML into a TimeZones object.
 */
using System;
using System.Text;

using EvroLix.WSDataProvider;
using EvroLix.WSDataProvider.Schedules;

namespace EvroLix.WebServices.Commands
{
    public class GetAvailableTimeZonesCommand : Command
	{
		/// <summary>
        /// Constructor for Get Available Time Zone Command
		/// </summary>
        public GetAvailableTimeZonesCommand()
			: base()
		{
            this.m_sCommandId = "GetAvailableTimeZones";			
		}
	
		protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren (ref buffer);
		}

        /// <summary>
        /// zones stays null when the response is blank or parsing fails; exceptions are recorded in
        /// Result instead of thrown, so callers read the outcome from the returned Status.
        /// </summary>
        public CommandStatus Execute(out TimeZones zones)
		{
			zones = null;
			string content;

			try
			{
				base.Execute(out content);
				if (!string.IsNullOrWhiteSpace(content))
				{
                    zones = XmlObject.Load<TimeZones>(content);
				}
			}
			catch (Exception ex)
			{
				this.Result.AddError(ex);
			}

			return this.Status;
		}
	}
}
