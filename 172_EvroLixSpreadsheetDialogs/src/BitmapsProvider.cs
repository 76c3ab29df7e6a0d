/*
 * Turns an image name into image data. It first asks the connection's shared media for a picture
 * with that name. If none is found, it looks the name up case-insensitively in a table built by
 * the constructor and reads the matching embedded resource from the assembly. get_Image_Stream
 * returns the raw stream, and get_Bitmap decodes it into a standalone Bitmap and closes the
 * stream. The table is filled once in the constructor and only read afterwards, so one instance
 * can serve any number of lookups.
 */
using System;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Reflection;
using QuateTo.ObjectModel;
using EltaNor.Common;

namespace EvroLix.SpreadsheetDialogs {
	public class BitmapsProvider {
		/// <summary>
		/// These values are key prefixes, not file names. The constructor builds each key from a
		/// prefix's ToUpper plus a suffix. For example, "standard_gauge_asc" plus "_40" becomes
		/// "STANDARD_GAUGE_ASC_40", which maps to "standard_gauge_asc_40.png".
		/// </summary>
		public const string KPIGraphics_Shapes = "standard_shape";
		public const string KPIGraphics_TrafficLight = "standard_trafficlight";
		public const string KPIGraphics_RoadSigns = "standard_road";
		public const string KPIGraphics_Gauge = "standard_gauge_asc";
		public const string KPIGraphics_ReversedGauge = "standard_gauge_desc";
		public const string KPIGraphics_Thermometer = "standard_therm";
		public const string KPIGraphics_Cylinder = "standard_cylinder";
		public const string KPIGraphics_Faces = "standard_smiley";
		public const string KPIGraphics_StandardArrow = "standard_arrow";
		public const string KPIGraphics_StatusArrow = "standard_arrow_status_asc";
		public const string KPIGraphics_ReversedStatusArrow = "standard_arrow_status_desc";
		public const string KPIGraphics_ArrowBeveled = "standard_arrow_beveled";
		public const string KPIGraphics_StandardOctagon = "standard_octagon";
		public const string KPIGraphics_StandardEmoticon = "standard_emoticon";
		public const string KPIGraphics_StandardBubble = "standard_bubble";
		public const string KPIGraphics_StandardThermometer = "standard_thermometer";
		public const string KPIGraphics_StandardProgressbar = "standard_progressbar";

		/// <summary>
		/// Maps upper-case image keys to resource file names, such as "STANDARD_CYLINDER2" to
		/// "Cylinder2.png". Every key is stored upper-case, so get_Bitmap_Name upper-cases its
		/// input before looking it up.
		/// </summary>
		private Hashtable _bitmap_list;

		/// <summary>
		/// Hashtable.Add throws ArgumentException on a duplicate key, so a new entry needs a prefix
		/// and suffix pair that is not already present. Otherwise constructing the provider fails.
		/// </summary>
		public BitmapsProvider() {
			_bitmap_list = new Hashtable();
			// Digit suffixes are appended with no separator. Beveled arrows start at "1", while
			// most other numbered sets start at "0", so "STANDARD_ARROW_BEVELED0" has no entry.
			_bitmap_list.Add((KPIGraphics_ArrowBeveled.ToUpper() + "1"), "Arrow_Beveled1.png");
			_bitmap_list.Add((KPIGraphics_ArrowBeveled.ToUpper() + "2"), "Arrow_Beveled2.png");
			_bitmap_list.Add((KPIGraphics_ArrowBeveled.ToUpper() + "3"), "Arrow_Beveled3.png");
			_bitmap_list.Add((KPIGraphics_ArrowBeveled.ToUpper() + "4"), "Arrow_Beveled4.png");
			_bitmap_list.Add((KPIGraphics_StatusArrow.ToUpper() + "0"), "Arrow_Status_Asc0.png");
			_bitmap_list.Add((KPIGraphics_StatusArrow.ToUpper() + "1"), "Arrow_Status_Asc1.png");
			_bitmap_list.Add((KPIGraphics_StatusArrow.ToUpper() + "2"), "Arrow_Status_Asc2.png");
			_bitmap_list.Add((KPIGraphics_StatusArrow.ToUpper() + "3"), "Arrow_Status_Asc3.png");
			_bitmap_list.Add((KPIGraphics_StatusArrow.ToUpper() + "4"), "Arrow_Status_Asc4.png");
			_bitmap_list.Add((KPIGraphics_ReversedStatusArrow.ToUpper() + "0"), "Arrow_Status_Desc0.png");
			_bitmap_list.Add((KPIGraphics_ReversedStatusArrow.ToUpper() + "1"), "Arrow_Status_Desc1.png");
			_bitmap_list.Add((KPIGraphics_ReversedStatusArrow.ToUpper() + "2"), "Arrow_Status_Desc2.png");
			_bitmap_list.Add((KPIGraphics_ReversedStatusArrow.ToUpper() + "3"), "Arrow_Status_Desc3.png");
			_bitmap_list.Add((KPIGraphics_ReversedStatusArrow.ToUpper() + "4"), "Arrow_Status_Desc4.png");
			_bitmap_list.Add((KPIGraphics_StandardArrow.ToUpper() + "0"), "Arrow_XP0.png");
			_bitmap_list.Add((KPIGraphics_StandardArrow.ToUpper() + "1"), "Arrow_XP1.png");
			_bitmap_list.Add((KPIGraphics_StandardArrow.ToUpper() + "2"), "Arrow_XP2.png");
			_bitmap_list.Add((KPIGraphics_StandardArrow.ToUpper() + "3"), "Arrow_XP3.png");
			_bitmap_list.Add((KPIGraphics_StandardArrow.ToUpper() + "4"), "Arrow_XP4.png");
			_bitmap_list.Add((KPIGraphics_Cylinder.ToUpper() + "0"), "Cylinder0.png");
			_bitmap_list.Add((KPIGraphics_Cylinder.ToUpper() + "1"), "Cylinder1.png");
			_bitmap_list.Add((KPIGraphics_Cylinder.ToUpper() + "2"), "Cylinder2.png");
			_bitmap_list.Add((KPIGraphics_Gauge.ToUpper() + "0"), "Gauge_Asc0.png");
			_bitmap_list.Add((KPIGraphics_Gauge.ToUpper() + "1"), "Gauge_Asc1.png");
			_bitmap_list.Add((KPIGraphics_Gauge.ToUpper() + "2"), "Gauge_Asc2.png");
			_bitmap_list.Add((KPIGraphics_Gauge.ToUpper() + "3"), "Gauge_Asc3.png");
			_bitmap_list.Add((KPIGraphics_Gauge.ToUpper() + "4"), "Gauge_Asc4.png");
			_bitmap_list.Add((KPIGraphics_ReversedGauge.ToUpper() + "0"), "Gauge_Desc0.png");
			_bitmap_list.Add((KPIGraphics_ReversedGauge.ToUpper() + "1"), "Gauge_Desc1.png");
			_bitmap_list.Add((KPIGraphics_ReversedGauge.ToUpper() + "2"), "Gauge_Desc2.png");
			_bitmap_list.Add((KPIGraphics_ReversedGauge.ToUpper() + "3"), "Gauge_Desc3.png");
			_bitmap_list.Add((KPIGraphics_ReversedGauge.ToUpper() + "4"), "Gauge_Desc4.png");
			_bitmap_list.Add((KPIGraphics_RoadSigns.ToUpper() + "0"), "Road0.png");
			_bitmap_list.Add((KPIGraphics_RoadSigns.ToUpper() + "1"), "Road1.png");
			_bitmap_list.Add((KPIGraphics_RoadSigns.ToUpper() + "2"), "Road2.png");
			_bitmap_list.Add((KPIGraphics_Faces.ToUpper() + "0"), "Smiley0.png");
			_bitmap_list.Add((KPIGraphics_Faces.ToUpper() + "1"), "Smiley1.png");
			_bitmap_list.Add((KPIGraphics_Faces.ToUpper() + "2"), "Smiley2.png");
			_bitmap_list.Add((KPIGraphics_TrafficLight.ToUpper() + "0"), "Stoplight_Multiple0.png");
			_bitmap_list.Add((KPIGraphics_TrafficLight.ToUpper() + "1"), "Stoplight_Multiple1.png");
			_bitmap_list.Add((KPIGraphics_TrafficLight.ToUpper() + "2"), "Stoplight_Multiple2.png");
			_bitmap_list.Add((KPIGraphics_Shapes.ToUpper() + "0"), "Stoplight_Single0.png");
			_bitmap_list.Add((KPIGraphics_Shapes.ToUpper() + "1"), "Stoplight_Single1.png");
			_bitmap_list.Add((KPIGraphics_Shapes.ToUpper() + "2"), "Stoplight_Single2.png");
			_bitmap_list.Add((KPIGraphics_Thermometer.ToUpper() + "0"), "Therm0.png");
			_bitmap_list.Add((KPIGraphics_Thermometer.ToUpper() + "1"), "Therm1.png");
			_bitmap_list.Add((KPIGraphics_Thermometer.ToUpper() + "2"), "Therm2.png");
			// Color and direction suffixes start with an underscore. Keys are matched whole, so
			// "STANDARD_ARROW_UP" and "STANDARD_ARROW_UPRIGHT" are separate entries even though
			// one is a prefix of the other.
			_bitmap_list.Add((KPIGraphics_StandardArrow.ToUpper() + "_RED_DOWN"), "standard_arrow_red_down.png");
			_bitmap_list.Add((KPIGraphics_StandardArrow.ToUpper() + "_YELLOW_DOWNRIGHT"), "standard_arrow_yellow_downright.png");
			_bitmap_list.Add((KPIGraphics_StandardArrow.ToUpper() + "_YELLOW_RIGHT"), "standard_arrow_yellow_right.png");
			_bitmap_list.Add((KPIGraphics_StandardArrow.ToUpper() + "_YELLOW_UPRIGHT"), "standard_arrow_yellow_upright.png");
			_bitmap_list.Add((KPIGraphics_StandardArrow.ToUpper() + "_GREEN_UP"), "standard_arrow_green_up.png");
			_bitmap_list.Add((KPIGraphics_StandardArrow.ToUpper() + "_RED_UP"), "standard_arrow_red_up.png");
			_bitmap_list.Add((KPIGraphics_StandardArrow.ToUpper() + "_GREEN_DOWN"), "standard_arrow_green_down.png");
			_bitmap_list.Add((KPIGraphics_StandardArrow.ToUpper() + "_DOWN"), "standard_arrow_down.png");
			_bitmap_list.Add((KPIGraphics_StandardArrow.ToUpper() + "_DOWNRIGHT"), "standard_arrow_downright.png");
			_bitmap_list.Add((KPIGraphics_StandardArrow.ToUpper() + "_RIGHT"), "standard_arrow_right.png");
			_bitmap_list.Add((KPIGraphics_StandardArrow.ToUpper() + "_UPRIGHT"), "standard_arrow_upright.png");
			_bitmap_list.Add((KPIGraphics_StandardArrow.ToUpper() + "_UP"), "standard_arrow_up.png");
			// The underscore keeps these keys apart from the digit-suffixed gauge keys.
			// "STANDARD_GAUGE_ASC0" maps to "Gauge_Asc0.png", while "STANDARD_GAUGE_ASC_0" maps to
			// "standard_gauge_asc_0.png".
			_bitmap_list.Add((KPIGraphics_Gauge.ToUpper() + "_0"), "standard_gauge_asc_0.png");
			_bitmap_list.Add((KPIGraphics_Gauge.ToUpper() + "_40"), "standard_gauge_asc_40.png");
			_bitmap_list.Add((KPIGraphics_Gauge.ToUpper() + "_50"), "standard_gauge_asc_50.png");
			_bitmap_list.Add((KPIGraphics_Gauge.ToUpper() + "_60"), "standard_gauge_asc_60.png");
			_bitmap_list.Add((KPIGraphics_Gauge.ToUpper() + "_100"), "standard_gauge_asc_100.png");
			_bitmap_list.Add((KPIGraphics_ReversedGauge.ToUpper() + "_100"), "standard_gauge_desc_100.png");
			_bitmap_list.Add((KPIGraphics_ReversedGauge.ToUpper() + "_60"), "standard_gauge_desc_60.png");
			_bitmap_list.Add((KPIGraphics_ReversedGauge.ToUpper() + "_50"), "standard_gauge_desc_50.png");
			_bitmap_list.Add((KPIGraphics_ReversedGauge.ToUpper() + "_40"), "standard_gauge_desc_40.png");
			_bitmap_list.Add((KPIGraphics_ReversedGauge.ToUpper() + "_0"), "standard_gauge_desc_0.png");
			_bitmap_list.Add((KPIGraphics_StandardOctagon.ToUpper() + "_RED"), "standard_octagon_red.png");
			_bitmap_list.Add((KPIGraphics_StandardOctagon.ToUpper() + "_YELLOW"), "standard_octagon_yellow.png");
			_bitmap_list.Add((KPIGraphics_StandardOctagon.ToUpper() + "_GREEN"), "standard_octagon_green.png");
			_bitmap_list.Add((KPIGraphics_StandardEmoticon.ToUpper() + "_SAD"), "standard_emoticon_sad.png");
			_bitmap_list.Add((KPIGraphics_StandardEmoticon.ToUpper() + "_NEUTRAL"), "standard_emoticon_neutral.png");
			_bitmap_list.Add((KPIGraphics_StandardEmoticon.ToUpper() + "_HAPPY"), "standard_emoticon_happy.png");
			_bitmap_list.Add((KPIGraphics_TrafficLight.ToUpper() + "_RED"), "standard_trafficlight_red.png");
			_bitmap_list.Add((KPIGraphics_TrafficLight.ToUpper() + "_YELLOW"), "standard_trafficlight_yellow.png");
			_bitmap_list.Add((KPIGraphics_TrafficLight.ToUpper() + "_GREEN"), "standard_trafficlight_green.png");
			_bitmap_list.Add((KPIGraphics_StandardBubble.ToUpper() + "_RED"), "standard_bubble_red.png");
			_bitmap_list.Add((KPIGraphics_StandardBubble.ToUpper() + "_YELLOW"), "standard_bubble_yellow.png");
			_bitmap_list.Add((KPIGraphics_StandardBubble.ToUpper() + "_GREEN"), "standard_bubble_green.png");
			// These keys use the KPIGraphics_Thermometer prefix. A caller therefore asks for
			// "standard_therm_red" to get "standard_thermometer_red.png".
			_bitmap_list.Add((KPIGraphics_Thermometer.ToUpper() + "_RED"), "standard_thermometer_red.png");
			_bitmap_list.Add((KPIGraphics_Thermometer.ToUpper() + "_YELLOW"), "standard_thermometer_yellow.png");
			_bitmap_list.Add((KPIGraphics_Thermometer.ToUpper() + "_GREEN"), "standard_thermometer_green.png");
			_bitmap_list.Add((KPIGraphics_StandardProgressbar.ToUpper() + "_RED"), "standard_progressbar_red.png");
			_bitmap_list.Add((KPIGraphics_StandardProgressbar.ToUpper() + "_YELLOW"), "standard_progressbar_yellow.png");
			_bitmap_list.Add((KPIGraphics_StandardProgressbar.ToUpper() + "_GREEN"), "standard_progressbar_green.png");
			// These entries use literal names with no prefix constant, upper-cased the same way.
			// Callers pass the name as written, in any letter case.
			_bitmap_list.Add(("standard_checkbox_selected".ToUpper()), "checked.gif");
			_bitmap_list.Add(("standard_checkbox".ToUpper()), "notchecked.gif");
			_bitmap_list.Add(("standard_lock".ToUpper()), "lock.gif");
			_bitmap_list.Add(("standard_unlock".ToUpper()), "unlock.gif");
			_bitmap_list.Add(("standard_sort_ascending".ToUpper()), "sort_ascending.gif");
			_bitmap_list.Add(("standard_sort_descending".ToUpper()), "sort_descending.gif");
			_bitmap_list.Add(("standard_print".ToUpper()), "print.gif");
			_bitmap_list.Add(("standard_empty".ToUpper()), "empty.png");
			_bitmap_list.Add(("standard_error".ToUpper()), "error.png");
			_bitmap_list.Add(("standard_folder".ToUpper()), "folder.png");
			_bitmap_list.Add(("standard_info".ToUpper()), "info.png");
			_bitmap_list.Add(("standard_kpi_icon".ToUpper()), "kpi_icon.png");
			_bitmap_list.Add(("standard_minus".ToUpper()), "minus.png");
			_bitmap_list.Add(("standard____torvodex_adapt_team".ToUpper()), "team.jpg");
		}

		/// <summary>
		/// get_Image_Stream joins this prefix, a dot and the file name from the table to form the
		/// manifest resource name it asks the assembly for.
		/// </summary>
		protected string get_Resource_Directory() {
			return "EvroLix.SpreadsheetDialogs.Resources";
		}

		/// <summary>
		/// Upper-casing makes the lookup case-insensitive, so "Standard_Cylinder0" and
		/// "STANDARD_CYLINDER0" find the same entry. The Hashtable indexer returns null for a
		/// missing key, and this method passes that null back. A null image_name throws
		/// NullReferenceException at ToUpper.
		/// </summary>
		protected string get_Bitmap_Name(string image_name) {
			object o = _bitmap_list[image_name.ToUpper()];
			if (o == null) {
				return null;
			}

			return o as string;
		}

		/// <summary>
		/// Each step returns null as soon as something is missing: no connection, no shared media,
		/// no medium with this name, or a medium that is not of type Picture. Only a picture medium
		/// yields a stream. The name is passed to the shared media unchanged, without the
		/// upper-casing the table lookup uses.
		/// </summary>
		protected Stream get_Image_Stream_from_COS_Media(IApplicationConnection connection, string image_name) {
			if ( connection == null ) {
				return null;
			}

			ISharedMedia shared_media = connection.CommonSubSystem.SharedMedia;
			if ( shared_media == null ) {
				return null;
			}

			ISharedMedium medium = shared_media [image_name];
			if ( medium == null ) {
				return null;
			}

			SharedMediumType medium_type = medium.Type;
			if ( medium_type == SharedMediumType.Picture ) {
				return medium.Stream;
			}

			return null;
		}

		/// <summary>
		/// Only the empty string is rejected here. A null name is passed on to the lookups below.
		/// </summary>
		public Stream get_Image_Stream(IApplicationConnection connection, string image_name) {
			if ( image_name == string.Empty )
				return null;

			// Shared media take precedence. A picture stored under the same name as a table key is
			// returned instead of the embedded image, and the table is consulted only when this
			// returns null.
			Stream result = get_Image_Stream_from_COS_Media(connection, image_name);
			if (result == null) {
				string bitmap_name = get_Bitmap_Name(image_name);
				// A name that is neither a shared picture nor a table key ends here with null.
				if ( bitmap_name == null )
					return null;

				// GetType() returns the runtime type, so when this class is subclassed the
				// resources are read from the subclass's assembly.
				Assembly assembly = this.GetType().Assembly;
				string resource_name = get_Resource_Directory() + "." + bitmap_name;
				// Builds names like
				// "EvroLix.SpreadsheetDialogs.Resources.Cylinder0.png".
				// GetManifestResourceStream returns null when no embedded resource has that name,
				// so the result can still be null here.
				result = assembly.GetManifestResourceStream(resource_name);
			}

			return result;
		}

		/// <summary>
		/// Returns null for an empty name or when get_Image_Stream finds nothing. Otherwise it
		/// returns a new Bitmap that the caller owns and should dispose.
		/// </summary>
		public Bitmap get_Bitmap(IApplicationConnection connection, string image_name) {
			if ( image_name == string.Empty )
				return null;

			Stream stream = get_Image_Stream(connection, image_name);
			if (stream == null)
			{
				return null;
			}
			Bitmap result = null;
			// A Bitmap created from a stream needs that stream to stay open for as long as the
			// Bitmap is used. Copying it into a second Bitmap gives a result that no longer
			// depends on the stream, so both the source and the stream can be released. Data that
			// cannot be decoded makes this constructor throw ArgumentException, which reaches the
			// caller.
			using (Bitmap source = new Bitmap( stream )) {
				result = new Bitmap( source );
			}
			// The stream is disposed here whether it came from shared media or from the assembly.
			// A caller of get_Image_Stream likewise takes ownership of the stream it receives.
			stream.Dispose();
			stream = null;

			return result;
		}

	}
}
