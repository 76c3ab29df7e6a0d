/*
 * Holds the selectable date range and display format for a date-time picker editor, starting with
 * the picker's full allowed range and the short format.
 */
using System;
using System.Windows.Forms;

namespace QuaneRaControls.Data {
	internal class DateTimeData: ExtraControlData {
		DateTime _startTime;
		DateTime _endTime;
		DateTimePickerFormat _format;

		public DateTimeData() {
			_startTime = DateTimePicker.MinDateTime;
			_endTime = DateTimePicker.MaxDateTime;
			_format = DateTimePickerFormat.Short;
		}

		/// <summary>
		/// Copies all three fields into the given object when one is passed and returns it; with
		/// null, a new instance is filled instead.
		/// </summary>
		public override ExtraControlData Clone(ExtraControlData clone) {
			DateTimeData rc;
			if(clone != null)
				rc = clone as DateTimeData;
			else
				rc = new DateTimeData();
			rc._startTime = _startTime;
			rc._endTime = _endTime;
			rc._format = _format;
			return rc;
		}

		public DateTime StartTime { get { return _startTime; } set { _startTime = value; } }

		public DateTime EndTime { get { return _endTime; } set { _endTime = value; } }

		public DateTimePickerFormat DateTimeFormat { get { return _format; } set { _format = value; } }
	}
}
