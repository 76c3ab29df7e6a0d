/*
 * Lets the user choose how a KPI value is shown: as a plain number, or as one graphic out of a
 * set, picked by where the value falls among ascending boundary values. A two-level tree of
 * graphic styles is built once at construction, and each entry carries a KPIGraphicsInfo.
 * SetGraphics applies an entry by loading its bitmaps into the boundary pictures and resetting the
 * boundaries when their count changes. GenerateNumberFormat writes the boundaries into a
 * number-format string of bracketed conditions and graphic names, and ParseNumberFormat reads such
 * a string back into an entry and boundaries. Separator and GraphicString must be set before
 * NumberFormat is assigned, or read in graphical mode.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using EltaNor.Common;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using QuateTo.Tools;
using QuateTo.Controls;

namespace EvroLix.SpreadsheetDialogs.KPIDialog
{
	/// <summary>
	/// KPIFormulaPresentationTabControl
	/// </summary>
	public class KPIFormulaPresentationTabControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox gbBoundaries;
		private System.Windows.Forms.GroupBox gbTest;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.PictureBox pbTest;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox tbTestValue;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TrackBar trackBarTest;
		private System.Windows.Forms.GroupBox gbPresentation;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton rbValue;
		private System.Windows.Forms.RadioButton rbGraphical;
		private System.Windows.Forms.TextBox tbBoundary3;
		private System.Windows.Forms.TextBox tbBoundary2;
		private System.Windows.Forms.TextBox tbBoundary1;
		private System.Windows.Forms.PictureBox pbGraphics1;
		private System.Windows.Forms.TextBox tbBoundary0;
		private System.Windows.Forms.GroupBox gbSeparator2;
		private System.Windows.Forms.GroupBox gbSeparator3;
		private System.Windows.Forms.GroupBox gbSeparator1;
		private System.Windows.Forms.PictureBox pbGraphics2;
		private System.Windows.Forms.PictureBox pbGraphics3;
		private System.Windows.Forms.PictureBox pbGraphics0;
		private System.Windows.Forms.GroupBox gbSeparator0;
		private System.Windows.Forms.PictureBox pbGraphics4;
		private IApplicationConnection _appConnection;
		private BitmapsProvider _bitmapProvider;
		/// <summary>
		/// Five preview boxes addressed by position: three-graphic styles use indexes 1 to 3,
		/// five-graphic styles use all five.
		/// </summary>
		private PictureBox[] pictureBoxes;
		/// <summary>
		/// Four boundary inputs; with two boundaries only boxes 1 and 2 are used, so boundary value
		/// i belongs to box i+1.
		/// </summary>
		private TextBox[] tbBoundaries;
		private ErrorProvider errorProviderValue;

		private GroupBox[] separators;
		/// <summary>
		/// Only the first BoundaryValuesCount entries of the selected graphics info are meaningful,
		/// in ascending order when valid.
		/// </summary>
		private double[] _boundaryValues; // contains only values between graphical boundaries
		/// <summary>
		/// Entry currently applied; most methods cast its UserData to KPIGraphicsInfo without a
		/// null check, so they need SetGraphics to have run first.
		/// </summary>
		private ITreeNode _selectedNode;
		private string _numberFormat;
		private string _separator;
		private string _graphicString;
		private string _standardNumberFormat;
		/// <summary>
		/// Result of the last NumberFormat assignment; in value mode the getter returns a format
		/// only when this is true.
		/// </summary>
		private bool _numberFormatParsed;
		/// <summary>
		/// While set, GenerateNumberFormat returns an empty string; changing the mode, the graphic
		/// or a boundary value clears it.
		/// </summary>
		private bool _preserveNumberFormat;
		private ListViewCombo lvGraphics;
		private ListDocBase lDBGraphics;
		/// <summary>
		/// Culture for numbers shown in and typed into the text boxes.
		/// </summary>
		private CultureInfo _userDefaultCulture;
		/// <summary>
		/// Invariant culture for numbers inside the format string, so the string reads the same
		/// whatever the user's locale is.
		/// </summary>
		private CultureInfo _nfmtCulture;

		public KPIFormulaPresentationTabControl(IApplicationConnection connection, int userDefaultLCID)
		{
			_appConnection = connection;
			InitializeComponent();
			_preserveNumberFormat = false;
			_userDefaultCulture = new CultureInfo(userDefaultLCID, true);
			_nfmtCulture = CultureInfo.InvariantCulture;

			_bitmapProvider = new BitmapsProvider();
			pictureBoxes = new PictureBox[5];
			pictureBoxes[0] = pbGraphics0;
			pictureBoxes[1] = pbGraphics1;
			pictureBoxes[2] = pbGraphics2;
			pictureBoxes[3] = pbGraphics3;
			pictureBoxes[4] = pbGraphics4;
			tbBoundaries = new TextBox[4];
			tbBoundaries[0] = tbBoundary0;
			tbBoundaries[1] = tbBoundary1;
			tbBoundaries[2] = tbBoundary2;
			tbBoundaries[3] = tbBoundary3;
			
			separators = new GroupBox[4];
			separators[0] = gbSeparator0;
			separators[1] = gbSeparator1;
			separators[2] = gbSeparator2;
			separators[3] = gbSeparator3;

			_boundaryValues = new double[4];

			FillComboGraphics();
			// Starts in value mode, which overrides the designer's graphical default; the
			// resulting CheckedChanged disables the graphics controls.
			rbValue.Checked = true;
			// Selects the first entry of the first group, which is the standard-style group.
			lvGraphics_Select(lDBGraphics.RootNode[0][0]);	
		}

		/// <summary>
		/// Builds the tree: two group nodes, one per style, each with one child per graphic set
		/// whose UserData is its KPIGraphicsInfo.
		/// </summary>
		private void FillComboGraphics()
		{
			lvGraphics.UsedDocument = lDBGraphics;
			System.Windows.Forms.ImageList iconImageList = new System.Windows.Forms.ImageList();
			// The strip is cut into images of the list's image size; each entry's IconIndex and
			// the group indexes 22 and 23 pick from it.
			System.Drawing.Bitmap bmIcons = new Bitmap(typeof(KPIFormulaPresentationTabControl).Assembly.GetManifestResourceStream("EvroLix.SpreadsheetDialogs.Resources.KPIIndicatorIcons.bmp"));
			iconImageList.TransparentColor = System.Drawing.Color.Magenta;
			iconImageList.Images.Clear();
			iconImageList.Images.AddStrip(bmIcons);
			lvGraphics.IconImageList = iconImageList;

			// graphic presentation
			string name;
			KPIGraphicsInfo info;
			ArrayList standardInfos = new ArrayList();
			ArrayList windowsInfos = new ArrayList();

			name = Resources.Strings.KPISTATUSGRAPHICS_SHAPES;
			// Standard-style names are generated, e.g. prefix "standard_shape" with count 3 gives
			// standard_shape0, standard_shape1, standard_shape2.
			info = new KPIGraphicsInfo(name, CreateWinGraphicsArrayList("standard_shape", 3), 3, StatusGraphic.Shapes, TrendGraphic.StandardArrow, 0);
			standardInfos.Add(info);

			name = Resources.Strings.KPISTATUSGRAPHICS_TRAFFICLIGHT;
			info = new KPIGraphicsInfo(name, CreateWinGraphicsArrayList("standard_trafficlight", 3), 3, StatusGraphic.TrafficLight, TrendGraphic.StandardArrow, 1);
			standardInfos.Add(info);

			name = Resources.Strings.KPISTATUSGRAPHICS_ROADSIGNS;
			info = new KPIGraphicsInfo(name, CreateWinGraphicsArrayList("standard_road", 3), 3, StatusGraphic.RoadSigns, TrendGraphic.StandardArrow, 2);
			standardInfos.Add(info);

			name = Resources.Strings.KPISTATUSGRAPHICS_GAUGE;
			info = new KPIGraphicsInfo(name, CreateWinGraphicsArrayList("standard_gauge_asc", 5), 5, StatusGraphic.Gauge, TrendGraphic.StandardArrow, 3);
			standardInfos.Add(info);

			name = Resources.Strings.KPISTATUSGRAPHICS_REVERSEDGAUGE;
			info = new KPIGraphicsInfo(name, CreateWinGraphicsArrayList("standard_gauge_desc", 5), 5, StatusGraphic.ReversedGauge, TrendGraphic.StandardArrow, 4);
			standardInfos.Add(info);

			name = Resources.Strings.KPISTATUSGRAPHICS_THERMOMETER;
			info = new KPIGraphicsInfo(name, CreateWinGraphicsArrayList("standard_therm", 3), 3, StatusGraphic.Thermometer, TrendGraphic.StandardArrow, 5);
			standardInfos.Add(info);

			name = Resources.Strings.KPISTATUSGRAPHICS_CYLINDER;
			info = new KPIGraphicsInfo(name, CreateWinGraphicsArrayList("standard_cylinder", 3), 3, StatusGraphic.Cylinder, TrendGraphic.StandardArrow, 6);
			standardInfos.Add(info);

			name = Resources.Strings.KPISTATUSGRAPHICS_FACES;
			info = new KPIGraphicsInfo(name, CreateWinGraphicsArrayList("standard_smiley", 3), 3, StatusGraphic.Faces, TrendGraphic.Faces, 7);
			standardInfos.Add(info);

			name = Resources.Strings.KPITRENDGRAPHICS_STANDARDARROW;
			info = new KPIGraphicsInfo(name, CreateWinGraphicsArrayList("standard_arrow", 5), 5, StatusGraphic.Unknown, TrendGraphic.StandardArrow, 8);
			standardInfos.Add(info);

			name = Resources.Strings.KPITRENDGRAPHICS_STATUSARROW;
			info = new KPIGraphicsInfo(name, CreateWinGraphicsArrayList("standard_arrow_status_asc", 5), 5, StatusGraphic.Unknown, TrendGraphic.StatusArrow, 9);
			standardInfos.Add(info);

			name = Resources.Strings.KPITRENDGRAPHICS_REVERSEDSTATUSARROW;
			info = new KPIGraphicsInfo(name, CreateWinGraphicsArrayList("standard_arrow_status_desc", 5), 5, StatusGraphic.Unknown, TrendGraphic.ReversedStatusArrow, 10);
			standardInfos.Add(info);

			name = Resources.Strings.KPISTATUSGRAPHICS_BUBBLES;
			// Windows-style names are listed explicitly; the i-th name is the graphic for the i-th
			// value range, counted from the lowest.
			ArrayList windowsGraphics = new ArrayList();
			windowsGraphics.Add("standard_bubble_red");
			windowsGraphics.Add("standard_bubble_yellow");
			windowsGraphics.Add("standard_bubble_green");
			info = new KPIGraphicsInfo(name, windowsGraphics, 3, StatusGraphic.Bubbles, TrendGraphic.StandardArrow, 11);
			windowsInfos.Add(info);

			name = Resources.Strings.KPISTATUSGRAPHICS_TRAFFICLIGHT;
			ArrayList windowsGraphics1 = new ArrayList();
			windowsGraphics1.Add("standard_trafficlight_red");
			windowsGraphics1.Add("standard_trafficlight_yellow");
			windowsGraphics1.Add("standard_trafficlight_green");
			info = new KPIGraphicsInfo(name, windowsGraphics1, 3, StatusGraphic.TrafficLight, TrendGraphic.StandardArrow, 12);
			windowsInfos.Add(info);

			name = Resources.Strings.KPISTATUSGRAPHICS_OCTAGONS;
			ArrayList windowsGraphics2 = new ArrayList();
			windowsGraphics2.Add("standard_octagon_red");
			windowsGraphics2.Add("standard_octagon_yellow");
			windowsGraphics2.Add("standard_octagon_green");
			info = new KPIGraphicsInfo(name, windowsGraphics2, 3, StatusGraphic.RoadSigns, TrendGraphic.StandardArrow, 13);
			windowsInfos.Add(info);

			name = Resources.Strings.KPISTATUSGRAPHICS_GAUGE;
			ArrayList windowsGraphics3 = new ArrayList();
			windowsGraphics3.Add("standard_gauge_asc_0");
			windowsGraphics3.Add("standard_gauge_asc_40");
			windowsGraphics3.Add("standard_gauge_asc_50");
			windowsGraphics3.Add("standard_gauge_asc_60");
			windowsGraphics3.Add("standard_gauge_asc_100");
			info = new KPIGraphicsInfo(name, windowsGraphics3, 5, StatusGraphic.Gauge, TrendGraphic.StandardArrow, 14);
			windowsInfos.Add(info);

			name = Resources.Strings.KPISTATUSGRAPHICS_REVERSEDGAUGE;
			ArrayList windowsGraphics4 = new ArrayList();
			windowsGraphics4.Add("standard_gauge_desc_100");
			windowsGraphics4.Add("standard_gauge_desc_60");
			windowsGraphics4.Add("standard_gauge_desc_50");
			windowsGraphics4.Add("standard_gauge_desc_40");
			windowsGraphics4.Add("standard_gauge_desc_0");
			info = new KPIGraphicsInfo(name, windowsGraphics4, 5, StatusGraphic.ReversedGauge,TrendGraphic.StandardArrow, 15);
			
			windowsInfos.Add(info);

			name = Resources.Strings.KPISTATUSGRAPHICS_THERMOMETER;
			ArrayList windowsGraphics5 = new ArrayList();
			windowsGraphics5.Add("standard_therm_red");
			windowsGraphics5.Add("standard_therm_yellow");
			windowsGraphics5.Add("standard_therm_green");
			info = new KPIGraphicsInfo(name, windowsGraphics5, 3, StatusGraphic.Thermometer, TrendGraphic.StandardArrow, 16);
			windowsInfos.Add(info);

			name = Resources.Strings.KPISTATUSGRAPHICS_PROGRESSBAR;
			ArrayList windowsGraphics6 = new ArrayList();
			windowsGraphics6.Add("standard_progressbar_red");
			windowsGraphics6.Add("standard_progressbar_yellow");
			windowsGraphics6.Add("standard_progressbar_green");
			info = new KPIGraphicsInfo(name, windowsGraphics6, 3, StatusGraphic.Cylinder, TrendGraphic.StandardArrow, 17);
			windowsInfos.Add(info);

			name = Resources.Strings.KPISTATUSGRAPHICS_EMOTICONS;
			ArrayList windowsGraphics7 = new ArrayList();
			windowsGraphics7.Add("standard_emoticon_sad");
			windowsGraphics7.Add("standard_emoticon_neutral");
			windowsGraphics7.Add("standard_emoticon_happy");
			info = new KPIGraphicsInfo(name, windowsGraphics7, 3, StatusGraphic.Faces, TrendGraphic.Faces, 18);
			windowsInfos.Add(info);

			name = Resources.Strings.KPITRENDGRAPHICS_STANDARDARROW;
			ArrayList windowsGraphics8 = new ArrayList();
			windowsGraphics8.Add("standard_arrow_down");
			windowsGraphics8.Add("standard_arrow_downright");
			windowsGraphics8.Add("standard_arrow_right");
			windowsGraphics8.Add("standard_arrow_upright");
			windowsGraphics8.Add("standard_arrow_up");
			info = new KPIGraphicsInfo(name, windowsGraphics8, 5, StatusGraphic.Unknown, TrendGraphic.StandardArrow, 19);
			windowsInfos.Add(info);

			name = Resources.Strings.KPITRENDGRAPHICS_STATUSARROW;
			ArrayList windowsGraphics9 = new ArrayList();
			windowsGraphics9.Add("standard_arrow_red_down");
			windowsGraphics9.Add("standard_arrow_yellow_downright");
			windowsGraphics9.Add("standard_arrow_yellow_right");
			windowsGraphics9.Add("standard_arrow_yellow_upright");
			windowsGraphics9.Add("standard_arrow_green_up");
			info = new KPIGraphicsInfo(name, windowsGraphics9, 5, StatusGraphic.Unknown, TrendGraphic.StatusArrow, 20);
			windowsInfos.Add(info);

			name = Resources.Strings.KPITRENDGRAPHICS_REVERSEDSTATUSARROW;
			ArrayList windowsGraphics10 = new ArrayList();
			windowsGraphics10.Add("standard_arrow_red_up");
			windowsGraphics10.Add("standard_arrow_yellow_downright");
			windowsGraphics10.Add("standard_arrow_yellow_right");
			windowsGraphics10.Add("standard_arrow_yellow_upright");
			windowsGraphics10.Add("standard_arrow_green_down");
			info = new KPIGraphicsInfo(name, windowsGraphics10, 5, StatusGraphic.Unknown, TrendGraphic.ReversedStatusArrow, 21);
			windowsInfos.Add(info);

			// Sorting uses KPIGraphicsInfo's own comparison and runs before AddGraphics, so
			// CheckBoxIndex follows the sorted order.
			standardInfos.Sort();
			windowsInfos.Sort();

			// Group nodes get no UserData, which is how the selection handler and the lookups tell
			// them apart from graphic entries.
			ITreeNode root1 = lDBGraphics.RootNode.AddChild(Resources.Strings.KPIDIALOG_STANDARDSTYLE, new int[]{22, 22, 23, 23}, false);
			ITreeNode root2 = lDBGraphics.RootNode.AddChild(Resources.Strings.KPIDIALOG_WINDOWSSTYLE, new int[]{22, 22, 23, 23}, false);
			
			AddGraphics(standardInfos, root1);
			AddGraphics(windowsInfos, root2);

			lDBGraphics.RootNode[0].ExpandChildren();
		}

		private ArrayList CreateWinGraphicsArrayList(string prefix, int count)
		{
			ArrayList iconNames = new ArrayList();
			for(int i = 0; i < count; i++)
			{
				iconNames.Add(prefix + i.ToString());
			}
			return iconNames;
		}

		/// <summary>
		/// Numbers the entries 0, 1, 2… in list order within their group and attaches each info to
		/// its node.
		/// </summary>
		private void AddGraphics(ArrayList infos, ITreeNode parent)
		{
			int index = 0;
			foreach(KPIGraphicsInfo info in infos)
			{
				info.CheckBoxIndex = index++;
				ITreeNode item = parent.AddChild(info.Caption, new int[]{info.IconIndex, info.IconIndex, info.IconIndex, info.IconIndex}, false); 
				item.UserData = info;
			}
		}

		/// <summary>
		/// Call before assigning NumberFormat to keep a format this control cannot parse: the
		/// generator then yields an empty string until the user changes something.
		/// </summary>
		public void PreserveNumberFormat()
		{
			_preserveNumberFormat = true;
		}

		/// <summary>
		/// Value mode returns the standard format unchanged. Graphical mode writes one section per
		/// graphic, joined by the separator. Each section except the last starts with an
		/// upper-bound condition, and each ends with the graphic tag and "0".
		/// </summary>
		public string GenerateNumberFormat()
		{
			if(_preserveNumberFormat)
			{
				return "";
			}

			if (rbValue.Checked)
				return _standardNumberFormat;

			StringBuilder sb = new StringBuilder();
			KPIGraphicsInfo kpiGraphicsInfo = _selectedNode.UserData as KPIGraphicsInfo;
			for (int i = 0; i < kpiGraphicsInfo.GraphicsCount; i++)
			{
				string format = "";
				string valueFormat = "";
				if(i > 0)
				{
					format = _separator;
				}
				if(i < kpiGraphicsInfo.BoundaryValuesCount)
				{
					string compareOperator = "<";
					// A boundary equal to the one before it is written with "<=" instead of "<".
					if(i > 0 && _boundaryValues[i] == _boundaryValues[i-1])
					{
						compareOperator = "<=";
					}
					valueFormat = "["+compareOperator + _boundaryValues[i].ToString(_nfmtCulture)+"]";
				}
				
				// Example with separator ";", graphic string G and boundaries -0.33, 0.33:
				// "[<-0.33][G standard_shape0]0;[<0.33][G standard_shape1]0;[G standard_shape2]0".
				sb = sb.Append(format+valueFormat+"["+_graphicString+" "+kpiGraphicsInfo.Graphics[i].ToString()+"]0");
			}
			_numberFormat = sb.ToString();
			return sb.ToString();
		}

		/// <summary>
		/// Inverse of GenerateNumberFormat. On success it selects the matching entry, loads the
		/// boundaries, refreshes the test bar and switches to graphical mode; on any mismatch it
		/// returns false and leaves the selection unchanged.
		/// </summary>
		public bool ParseNumberFormat()
		{
			// Every character of the separator splits on its own, so a separator of several
			// characters splits at each of them.
			string[] tokens = _numberFormat.Split(_separator.ToCharArray());

			ITreeNode selectedTreeNode = null;
			ArrayList values = new ArrayList();
			for(int i = 0; i < tokens.Length; i++)
			{
				// "[<-0.33][G x]0" splits into "", "<-0.33", "", "G x", "0"; the empty pieces are
				// skipped.
				string[] subTokens = tokens[i].Split(new char[]{'[', ']'});
				bool hasGraphics = false;
				bool hasValue = false;
				foreach(string subToken in subTokens)
				{
					if(subToken == "")
					{
						continue;
					}

					double val = 0;
					// At most one condition and one graphic are allowed per section; a second of
					// either rejects the whole string.
					if(ParseValue(subToken, ref val))
					{
						if(hasValue)
						{
							return false;
						}
						else
						{
							hasValue = true;
						}
						values.Add(val);
					}
					else
					{
						string graphicName = "";
						if(ParseGraphics(subToken, ref graphicName))
						{
							if(hasGraphics)
							{
								return false;
							}
							else
							{
								hasGraphics = true;
							}
							// The first graphic fixes the entry, and every later graphic must
							// resolve to that same node.
							if(selectedTreeNode == null)
							{
								selectedTreeNode = FindGraphicsInfo(graphicName);
								if(selectedTreeNode == null)
								{
									return false;
								}
							}
							else
							{
								if(selectedTreeNode != FindGraphicsInfo(graphicName))
								{
									return false;
								}
							}
						}
						else if(!(object.ReferenceEquals(subToken, subTokens[subTokens.Length-1]) && subToken == "0"))
						{
							return false;
						}
					}
				}
			}
			// A graphic set of n pictures needs exactly n-1 conditions, e.g. five gauge images
			// need four values.
			if(selectedTreeNode != null && values.Count == (((selectedTreeNode.UserData as KPIGraphicsInfo).Graphics.Count)-1))
			{
				SetGraphics(selectedTreeNode);
				for(int i = 0; i < values.Count; i++)
				{
					// Overwrites the defaults that SetGraphics may have just filled in.
					_boundaryValues[i] = (double)values[i];
				}
				FillTextBoxesFromBoundaryValues();
				UpdateTestBar();
				rbGraphical.Checked = true;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Reads an upper-bound condition: "&lt;=5" and "&lt;5" both yield 5 in the invariant
		/// culture. "&lt;=" alone is only two characters long, so just "&lt;" is removed and the
		/// parse fails. The caller passes only non-empty pieces.
		/// </summary>
		private bool ParseValue(string s, ref double val)
		{
			if(s[0] == '<')
			{
				if(s.Length > 2 && s[1] == '=')
				{
					s = s.Substring(2);
				}
				else
				{
					s = s.Substring(1);
				}
				return double.TryParse(s, NumberStyles.Any, _nfmtCulture, out val);
			}
			return false;
		}

		/// <summary>
		/// Matches "&lt;graphic string&gt; &lt;name&gt;" case-insensitively and returns the name
		/// with its original casing.
		/// </summary>
		private bool ParseGraphics(string s, ref string val)
		{
			if(s.ToUpper().StartsWith(_graphicString.ToUpper()+" "))
			{
				val = s.Substring(_graphicString.Length+1);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Indicators 0 and 1 use value mode and the rest graphical. Indicator 2 looks the graphic
		/// up by the KPI's status graphic and 3 by its trend graphic. Without a match, the first
		/// standard entry is selected instead.
		/// </summary>
		public void FillDefaultValues(IKpi kpi, int iIndicator)
		{
			if (iIndicator == 0 || iIndicator == 1)
				rbValue.Checked = true;
			else
				rbGraphical.Checked = true;
			ITreeNode node = null;
			if (iIndicator == 2)	//Status indicator
			{
				node = FindGraphicsInfo(kpi.StatusGraphic);
			}
			else if (iIndicator == 3)	//	Trend indicator
			{
				node = FindGraphicsInfo(kpi.TrendGraphic);
			}
			if (node == null)
			{
				lvGraphics_Select(lDBGraphics.RootNode[0][0]);
				return;
			}
			SetGraphics(node);
		}

		/// <summary>
		/// Two boundaries default to -0.33 and 0.33; any other count gets four values, -0.6, -0.2,
		/// 0.2 and 0.6, evenly spaced around zero.
		/// </summary>
		private void FillDefaultBoundaryValues()
		{
			KPIGraphicsInfo kpiGraphicsInfo = _selectedNode.UserData as KPIGraphicsInfo;
			if (kpiGraphicsInfo.BoundaryValuesCount == 2)
			{
				_boundaryValues[0] = -0.33;
				_boundaryValues[1] = 0.33;
			}
			else
			{
				_boundaryValues[0] = -0.6;
				_boundaryValues[1] = -0.2;
				_boundaryValues[2] = 0.2;
				_boundaryValues[3] = 0.6;
			}
			FillTextBoxesFromBoundaryValues();
		}

		/// <summary>
		/// With two boundaries, the hidden outer boxes get "0" and the values go into boxes 1 and
		/// 2. The loop then clears leftover error marks on all four boxes.
		/// </summary>
		private void FillTextBoxesFromBoundaryValues()
		{
			int nBegin = 0;
			KPIGraphicsInfo kpiGraphicsInfo = _selectedNode.UserData as KPIGraphicsInfo;
			if (kpiGraphicsInfo.BoundaryValuesCount == 2)
			{
				tbBoundaries[0].Text = "0";
				tbBoundaries[3].Text = "0";
				nBegin = 1;
			}
			for (int i = 0; i < kpiGraphicsInfo.BoundaryValuesCount; ++i)
			{
				tbBoundaries[i + nBegin].Text = _boundaryValues[i].ToString(_userDefaultCulture);
			}
			for (int i = 0; i < MAXBOUNDARIES; ++i)
			{
				errorProviderValue.SetError(tbBoundaries[i], "");
			}
		}

		/// <summary>
		/// Runs the validating handler on each used box in order, so the boxes write their values
		/// into _boundaryValues. It stops at the first box whose text is not a number.
		/// </summary>
		private bool FillBoundaryValuesFromTextBoxes()
		{
			int nBegin = 0;
			KPIGraphicsInfo kpiGraphicsInfo = _selectedNode.UserData as KPIGraphicsInfo;
			if (kpiGraphicsInfo.BoundaryValuesCount == 2)
			{
				nBegin = 1;
			}
			CancelEventArgs e = new CancelEventArgs(false);
			for (int i = 0; i < kpiGraphicsInfo.BoundaryValuesCount; ++i)
			{
				tbBoundary_Validating(tbBoundaries[i + nBegin], e);
				if (e.Cancel == true)
					return false;
			}
			return true;
		}
		
		/// <summary>
		/// The track bar works in thousandths and reaches one boundary gap beyond each end. For
		/// -0.33 and 0.33: Minimum is (2·-0.33-0.33)·1000 = -990, Maximum is 990, Value is 0.
		/// </summary>
		private void UpdateTestBar()
		{
			KPIGraphicsInfo kpiGraphicsInfo = _selectedNode.UserData as KPIGraphicsInfo;
			try
			{
				trackBarTest.Minimum = (int)((2.0 * _boundaryValues[0] - _boundaryValues[1])*1000);
				trackBarTest.Maximum = (int)((2.0 * _boundaryValues[kpiGraphicsInfo.BoundaryValuesCount-1] - _boundaryValues[kpiGraphicsInfo.BoundaryValuesCount-2])*1000);
				trackBarTest.Value = trackBarTest.Minimum+(trackBarTest.Maximum-trackBarTest.Minimum)/2;
			}
			catch (OverflowException)
			{
				trackBarTest.Minimum = 0;
				trackBarTest.Maximum = 0;
				trackBarTest.Value = 0;
			}
			// Called directly because ValueChanged fires only when Value actually changes, and the
			// preview must follow new boundaries anyway.
			this.trackBarTest_ValueChanged(this, new System.EventArgs());
		}

		private void trackBarTest_ValueChanged(object sender, System.EventArgs e)
		{
			double val = (double)trackBarTest.Value/1000;
			// Setting this text also raises tbTestValue_TextChanged, which updates the preview a
			// second time from the same value.
			tbTestValue.Text = val.ToString(_userDefaultCulture);
			UpdateTestGraphics(val);
		}

		/// <summary>
		/// Typed values update only the preview picture, not the track bar. On a parse failure the
		/// error mark is shown and the previous picture stays.
		/// </summary>
		private void tbTestValue_TextChanged(object sender, System.EventArgs e)
		{
			double val;
			try
			{
				val = double.Parse(tbTestValue.Text, _userDefaultCulture);
			}
			catch (Exception)
			{
				errorProviderValue.SetError(tbTestValue, Resources.Strings.KPIDIALOG_VALIDNUMERICVALUE);
				return;
			}
			errorProviderValue.SetError(tbTestValue, "");
			UpdateTestGraphics(val);
		}

		/// <summary>
		/// Picks the first range whose upper boundary exceeds the value, and the last range when
		/// none does. With -0.33 and 0.33, 0.1 gives range 1 (box 2) and 0.33 gives range 2 (box
		/// 3), since a value equal to a boundary goes to the range above it.
		/// </summary>
		private void UpdateTestGraphics(double value)
		{
			int nBegin = 0;
			KPIGraphicsInfo kpiGraphicsInfo = _selectedNode.UserData as KPIGraphicsInfo;
			if (kpiGraphicsInfo.BoundaryValuesCount == 2)
			{
				nBegin = 1;
			}
			int i;
			for (i = 0; i < kpiGraphicsInfo.GraphicsCount-1; ++i)
			{
				if (value < _boundaryValues[i])	// value found
					break;
			}
			// value < boundaryValues[i] or  value >= boundaryValues[i]	for all i	
			pbTest.Image = pictureBoxes[i + nBegin].Image;
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KPIFormulaPresentationTabControl));
			this.gbBoundaries = new System.Windows.Forms.GroupBox();
			this.tbBoundary0 = new System.Windows.Forms.TextBox();
			this.tbBoundary1 = new System.Windows.Forms.TextBox();
			this.tbBoundary2 = new System.Windows.Forms.TextBox();
			this.tbBoundary3 = new System.Windows.Forms.TextBox();
			this.pbGraphics1 = new System.Windows.Forms.PictureBox();
			this.gbSeparator2 = new System.Windows.Forms.GroupBox();
			this.gbSeparator3 = new System.Windows.Forms.GroupBox();
			this.gbSeparator1 = new System.Windows.Forms.GroupBox();
			this.pbGraphics2 = new System.Windows.Forms.PictureBox();
			this.pbGraphics3 = new System.Windows.Forms.PictureBox();
			this.pbGraphics0 = new System.Windows.Forms.PictureBox();
			this.gbSeparator0 = new System.Windows.Forms.GroupBox();
			this.pbGraphics4 = new System.Windows.Forms.PictureBox();
			this.gbTest = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.pbTest = new System.Windows.Forms.PictureBox();
			this.label9 = new System.Windows.Forms.Label();
			this.tbTestValue = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.trackBarTest = new System.Windows.Forms.TrackBar();
			this.gbPresentation = new System.Windows.Forms.GroupBox();
			this.lvGraphics = new QuaneRaControls.ListViewCombo();
			this.rbValue = new System.Windows.Forms.RadioButton();
			this.rbGraphical = new System.Windows.Forms.RadioButton();
			this.errorProviderValue = new System.Windows.Forms.ErrorProvider(this.components);
			this.lDBGraphics = new QuaneRaControls.ListDocBase();
			this.gbBoundaries.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbGraphics1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbGraphics2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbGraphics3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbGraphics0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbGraphics4)).BeginInit();
			this.gbTest.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbTest)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarTest)).BeginInit();
			this.gbPresentation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderValue)).BeginInit();
			this.SuspendLayout();
			// 
			// gbBoundaries
			// 
			this.gbBoundaries.Controls.Add(this.tbBoundary0);
			this.gbBoundaries.Controls.Add(this.tbBoundary1);
			this.gbBoundaries.Controls.Add(this.tbBoundary2);
			this.gbBoundaries.Controls.Add(this.tbBoundary3);
			this.gbBoundaries.Controls.Add(this.pbGraphics1);
			this.gbBoundaries.Controls.Add(this.gbSeparator2);
			this.gbBoundaries.Controls.Add(this.gbSeparator3);
			this.gbBoundaries.Controls.Add(this.gbSeparator1);
			this.gbBoundaries.Controls.Add(this.pbGraphics2);
			this.gbBoundaries.Controls.Add(this.pbGraphics3);
			this.gbBoundaries.Controls.Add(this.pbGraphics0);
			this.gbBoundaries.Controls.Add(this.gbSeparator0);
			this.gbBoundaries.Controls.Add(this.pbGraphics4);
			resources.ApplyResources(this.gbBoundaries, "gbBoundaries");
			this.gbBoundaries.Name = "gbBoundaries";
			this.gbBoundaries.TabStop = false;
			// 
			// tbBoundary0
			// 
			resources.ApplyResources(this.tbBoundary0, "tbBoundary0");
			this.tbBoundary0.Name = "tbBoundary0";
			this.tbBoundary0.Tag = "0";
			this.tbBoundary0.Validated += new System.EventHandler(this.tbBoundary_Validated);
			// 
			// tbBoundary1
			// 
			resources.ApplyResources(this.tbBoundary1, "tbBoundary1");
			this.tbBoundary1.Name = "tbBoundary1";
			this.tbBoundary1.Tag = "1";
			this.tbBoundary1.Validated += new System.EventHandler(this.tbBoundary_Validated);
			// 
			// tbBoundary2
			// 
			resources.ApplyResources(this.tbBoundary2, "tbBoundary2");
			this.tbBoundary2.Name = "tbBoundary2";
			this.tbBoundary2.Tag = "2";
			this.tbBoundary2.Validated += new System.EventHandler(this.tbBoundary_Validated);
			// 
			// tbBoundary3
			// 
			resources.ApplyResources(this.tbBoundary3, "tbBoundary3");
			this.tbBoundary3.Name = "tbBoundary3";
			this.tbBoundary3.Tag = "3";
			this.tbBoundary3.Validated += new System.EventHandler(this.tbBoundary_Validated);
			// 
			// pbGraphics1
			// 
			resources.ApplyResources(this.pbGraphics1, "pbGraphics1");
			this.pbGraphics1.Name = "pbGraphics1";
			this.pbGraphics1.TabStop = false;
			// 
			// gbSeparator2
			// 
			resources.ApplyResources(this.gbSeparator2, "gbSeparator2");
			this.gbSeparator2.Name = "gbSeparator2";
			this.gbSeparator2.TabStop = false;
			// 
			// gbSeparator3
			// 
			resources.ApplyResources(this.gbSeparator3, "gbSeparator3");
			this.gbSeparator3.Name = "gbSeparator3";
			this.gbSeparator3.TabStop = false;
			// 
			// gbSeparator1
			// 
			resources.ApplyResources(this.gbSeparator1, "gbSeparator1");
			this.gbSeparator1.Name = "gbSeparator1";
			this.gbSeparator1.TabStop = false;
			// 
			// pbGraphics2
			// 
			resources.ApplyResources(this.pbGraphics2, "pbGraphics2");
			this.pbGraphics2.Name = "pbGraphics2";
			this.pbGraphics2.TabStop = false;
			// 
			// pbGraphics3
			// 
			resources.ApplyResources(this.pbGraphics3, "pbGraphics3");
			this.pbGraphics3.Name = "pbGraphics3";
			this.pbGraphics3.TabStop = false;
			// 
			// pbGraphics0
			// 
			resources.ApplyResources(this.pbGraphics0, "pbGraphics0");
			this.pbGraphics0.Name = "pbGraphics0";
			this.pbGraphics0.TabStop = false;
			// 
			// gbSeparator0
			// 
			resources.ApplyResources(this.gbSeparator0, "gbSeparator0");
			this.gbSeparator0.Name = "gbSeparator0";
			this.gbSeparator0.TabStop = false;
			// 
			// pbGraphics4
			// 
			resources.ApplyResources(this.pbGraphics4, "pbGraphics4");
			this.pbGraphics4.Name = "pbGraphics4";
			this.pbGraphics4.TabStop = false;
			// 
			// gbTest
			// 
			this.gbTest.Controls.Add(this.label7);
			this.gbTest.Controls.Add(this.pbTest);
			this.gbTest.Controls.Add(this.label9);
			this.gbTest.Controls.Add(this.tbTestValue);
			this.gbTest.Controls.Add(this.label8);
			this.gbTest.Controls.Add(this.trackBarTest);
			resources.ApplyResources(this.gbTest, "gbTest");
			this.gbTest.Name = "gbTest";
			this.gbTest.TabStop = false;
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// pbTest
			// 
			resources.ApplyResources(this.pbTest, "pbTest");
			this.pbTest.Name = "pbTest";
			this.pbTest.TabStop = false;
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// tbTestValue
			// 
			resources.ApplyResources(this.tbTestValue, "tbTestValue");
			this.tbTestValue.Name = "tbTestValue";
			this.tbTestValue.TextChanged += new System.EventHandler(this.tbTestValue_TextChanged);
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// trackBarTest
			// 
			resources.ApplyResources(this.trackBarTest, "trackBarTest");
			this.trackBarTest.Name = "trackBarTest";
			this.trackBarTest.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBarTest.ValueChanged += new System.EventHandler(this.trackBarTest_ValueChanged);
			// 
			// gbPresentation
			// 
			this.gbPresentation.Controls.Add(this.lvGraphics);
			this.gbPresentation.Controls.Add(this.rbValue);
			this.gbPresentation.Controls.Add(this.rbGraphical);
			resources.ApplyResources(this.gbPresentation, "gbPresentation");
			this.gbPresentation.Name = "gbPresentation";
			this.gbPresentation.TabStop = false;
			// 
			// lvGraphics
			// 
			resources.ApplyResources(this.lvGraphics, "lvGraphics");
			this.lvGraphics.Name = "lvGraphics";
			this.lvGraphics.SelectionChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.lvGraphics_SelectionChanged);
			// 
			// rbValue
			// 
			resources.ApplyResources(this.rbValue, "rbValue");
			this.rbValue.Name = "rbValue";
			this.rbValue.CheckedChanged += new System.EventHandler(this.rbValue_CheckedChanged);
			// 
			// rbGraphical
			// 
			this.rbGraphical.Checked = true;
			resources.ApplyResources(this.rbGraphical, "rbGraphical");
			this.rbGraphical.Name = "rbGraphical";
			this.rbGraphical.TabStop = true;
			// 
			// errorProviderValue
			// 
			this.errorProviderValue.ContainerControl = this;
			resources.ApplyResources(this.errorProviderValue, "errorProviderValue");
			// 
			// lDBGraphics
			// 
			this.lDBGraphics.DataBufferSize = -1;
			this.lDBGraphics.ShowChildrensOfInvisibleNode = false;
			this.lDBGraphics.SortingComparer = null;
			// 
			// KPIFormulaPresentationTabControl
			// 
			this.Controls.Add(this.gbPresentation);
			this.Controls.Add(this.gbBoundaries);
			this.Controls.Add(this.gbTest);
			this.Name = "KPIFormulaPresentationTabControl";
			resources.ApplyResources(this, "$this");
			this.gbBoundaries.ResumeLayout(false);
			this.gbBoundaries.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbGraphics1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbGraphics2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbGraphics3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbGraphics0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbGraphics4)).EndInit();
			this.gbTest.ResumeLayout(false);
			this.gbTest.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbTest)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarTest)).EndInit();
			this.gbPresentation.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.errorProviderValue)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Searches the groups in tree order and returns the first entry with this status, so a
		/// status present in both groups resolves to the standard-style one.
		/// </summary>
		private ITreeNode FindGraphicsInfo(StatusGraphic status)
		{
			for (int i = 0; i < lDBGraphics.RootNode.ChildCount; ++i)
			{
				ITreeNode node = lDBGraphics.RootNode[i];
				for (int j = 0; j < node.ChildCount; ++j)
				{
					KPIGraphicsInfo kpiGraphicsInfo = node[j].UserData as KPIGraphicsInfo;
					if(kpiGraphicsInfo != null && kpiGraphicsInfo.Status == status)
					{
						return node[j];
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Same first-match search by trend graphic; several entries share StandardArrow, and the
		/// earliest in tree order wins.
		/// </summary>
		private ITreeNode FindGraphicsInfo(TrendGraphic trend)
		{
			for (int i = 0; i < lDBGraphics.RootNode.ChildCount; ++i)
			{
				ITreeNode node = lDBGraphics.RootNode[i];
				for (int j = 0; j < node.ChildCount; ++j)
				{
					KPIGraphicsInfo kpiGraphicsInfo = node[j].UserData as KPIGraphicsInfo;
					if(kpiGraphicsInfo != null && kpiGraphicsInfo.Trend == trend)
					{
						return node[j];
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the first entry in tree order whose graphic list contains the name, compared
		/// case-insensitively; a name listed by several entries always resolves to the earliest.
		/// </summary>
		private ITreeNode FindGraphicsInfo(string name)
		{
			for (int i = 0; i < lDBGraphics.RootNode.ChildCount; ++i)
			{
				ITreeNode node = lDBGraphics.RootNode[i];
				for (int j = 0; j < node.ChildCount; ++j)
				{
					KPIGraphicsInfo kpiGraphicsInfo = node[j].UserData as KPIGraphicsInfo;
					if(kpiGraphicsInfo != null)
					{
						foreach(string graphic in kpiGraphicsInfo.Graphics)
						{
							if(graphic.ToUpper() == name.ToUpper())
							{
								return node[j];
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Wired only to rbValue, but since the two buttons toggle together it runs on every mode
		/// change.
		/// </summary>
		private void rbValue_CheckedChanged(object sender, System.EventArgs e)
		{
			lvGraphics.Enabled = rbGraphical.Checked;
			gbBoundaries.Enabled = rbGraphical.Checked;
			gbTest.Enabled = rbGraphical.Checked;
			_preserveNumberFormat = false;
		}

		/// <summary>
		/// Group nodes carry no KPIGraphicsInfo and are ignored, as is reselecting the current
		/// entry.
		/// </summary>
		private void lvGraphics_SelectionChanged(object sender, ListControlEventArgs e)
		{
			if(e.Node == null)
			{
				return;
			}
			_preserveNumberFormat = false;
			KPIGraphicsInfo info = e.Node.UserData as KPIGraphicsInfo;
			if ((info != null) && (e.Node != _selectedNode))
			{
				SetGraphics(e.Node);
			}
		}

		private void lvGraphics_Select(ITreeNode node)
		{
			lDBGraphics.SelectNode(node.ID, true, 0);
			lvGraphics.Text = node.Text;
		}

		/// <summary>
		/// Applies an entry: shows only the controls for its graphic count, loads its bitmaps and
		/// refreshes the test bar. Boundaries reset only when the boundary count differs from the
		/// previous entry's, so switching between two three-graphic styles keeps the user's values.
		/// </summary>
		private void SetGraphics(ITreeNode node)
		{
			if (_selectedNode == node)
				return;
			ITreeNode oldNode = _selectedNode;
			// Must be updated before FillDefaultBoundaryValues, which reads the new entry's
			// boundary count from it.
			_selectedNode = node;
			for (int i = 0; i < lDBGraphics.RootNode.ChildCount; ++i)
			{
				lDBGraphics.RootNode[i].CollapseChildren();
			}
			_selectedNode.Parent.ExpandChildren();
			lvGraphics_Select(_selectedNode);

			KPIGraphicsInfo info = _selectedNode.UserData as KPIGraphicsInfo;
			// Five graphics show the outer pictures, the outer boundary boxes and their
			// separators; three graphics hide them.
			bool bigArrow = info.GraphicsCount == 5;

			pictureBoxes[0].Visible = bigArrow;
			pictureBoxes[4].Visible = bigArrow;
			tbBoundaries[0].Visible = bigArrow;
			tbBoundaries[3].Visible = bigArrow;
			separators[0].Visible = bigArrow;
			separators[3].Visible = bigArrow;

			if (oldNode == null || (oldNode.UserData as KPIGraphicsInfo).BoundaryValuesCount != info.BoundaryValuesCount)
			{
				FillDefaultBoundaryValues();
			}

			int nBegin = 0;
			// Three graphics go into boxes 1 to 3, leaving the hidden outer boxes out.
			if (info.GraphicsCount == 3)
				nBegin = 1;
			for (int i = 0; i < info.GraphicsCount; ++i)
			{
				Bitmap bitmap = _bitmapProvider.get_Bitmap(_appConnection, info.Graphics[i].ToString());
				PictureBox pb = pictureBoxes[i + nBegin];
				// Oversized bitmaps are shrunk along the axis that overflows by more pixels, and
				// the other side follows the same ratio. Example: a 48×40 bitmap in a 32×32 box
				// overflows width by 16 and height by 8, so ratio is 32/48 and the result is
				// 32×27.
				if((bitmap.Size.Height > pb.Size.Height) || (bitmap.Size.Width > pb.Size.Width))
				{
					int width = pb.Size.Width;
					int height = pb.Size.Height;
					double ratio = 1.0;
					if(bitmap.Size.Height - pb.Size.Height > bitmap.Size.Width - pb.Size.Width)
					{
						ratio = Convert.ToDouble(pb.Size.Height) / bitmap.Size.Height;
						width = Convert.ToInt32(bitmap.Size.Width * ratio);
					}
					else
					{
						ratio = Convert.ToDouble(pb.Size.Width) / bitmap.Size.Width;
						height = Convert.ToInt32(bitmap.Size.Height * ratio);
					}
					bitmap = new Bitmap(bitmap, width, height);
				}                              
				pb.Image = bitmap;
			}
			UpdateTestBar();
		}

		/// <summary>
		/// Matches the number of boundary text boxes.
		/// </summary>
		private const int MAXBOUNDARIES = 4;

		/// <summary>
		/// In graphical mode, reads the used boxes back into _boundaryValues and requires strictly
		/// ascending values. Each failing pair marks its lower box, and passing pairs clear their
		/// mark.
		/// </summary>
		private bool ValidateBoundaries()
		{
			KPIGraphicsInfo kpiGraphicsInfo = _selectedNode.UserData as KPIGraphicsInfo;
			if (rbValue.Checked)
				return true;	// "value" selected - no extra validation needed
			if (!FillBoundaryValuesFromTextBoxes())
				return false;
			int nBegin = 0;
			if (kpiGraphicsInfo.BoundaryValuesCount == 2)
			{
				nBegin = 1;
			}
			bool ret = true;
			// Equal neighbours also fail, e.g. 0.2 followed by 0.2 marks the first box.
			for (int i = 0; i < kpiGraphicsInfo.BoundaryValuesCount - 1; ++i)
			{
				if (_boundaryValues[i] >= _boundaryValues[i + 1])
				{
					errorProviderValue.SetError(tbBoundaries[i + nBegin], Resources.Strings.KPIDIALOG_VALUEMUSTBELOWER);
					ret = false;
				}
				else
				{
					errorProviderValue.SetError(tbBoundaries[i + nBegin], "");
				}
			}
			if (ret == true)
				UpdateTestBar();
			return ret;
		}

		/// <summary>
		/// Parses a box in the user culture and writes it into _boundaryValues, or marks the box
		/// and sets Cancel. The box's Tag holds its position 0 to 3, and with two boundaries it is
		/// shifted down by one, so box 1 stores value 0.
		/// </summary>
		private void tbBoundary_Validating(object sender, CancelEventArgs e)
		{
			TextBox tb = sender as TextBox;
			if (tb == null)
				return;
			double val;
			try
			{
				val = double.Parse(tb.Text, _userDefaultCulture);
			}
			catch (Exception)
			{
				errorProviderValue.SetError(tb, Resources.Strings.KPIDIALOG_VALIDNUMERICVALUE);
				e.Cancel = true;
				return;
			}
			errorProviderValue.SetError(tb, "");
			int nBegin = 0;
			KPIGraphicsInfo kpiGraphicsInfo = _selectedNode.UserData as KPIGraphicsInfo;
			if (kpiGraphicsInfo.BoundaryValuesCount == 2)
			{
				nBegin = 1;
			}
			int nIndex = int.Parse(tb.Tag.ToString()) - nBegin;
			// Only an actual change of value drops the preserved format.
			if (_boundaryValues[nIndex] != val)
			{
				_preserveNumberFormat = false;
			}
			_boundaryValues[nIndex] = val;
		}

		/// <summary>
		/// Rechecks every boundary whenever any boundary box finishes validation, so marks on other
		/// boxes update too.
		/// </summary>
		private void tbBoundary_Validated(object sender, System.EventArgs e)
		{
			ValidateBoundaries();
		}

		/// <summary>
		/// Entry point for the hosting dialog: on invalid boundaries it shows an error through the
		/// connection's message service and returns false.
		/// </summary>
		public bool ValidateData()
		{
			if (!ValidateBoundaries())
			{
				_appConnection.Parent.Messages.Error(Resources.Strings.KPIDIALOG_CHECKBOUNDARYVALUES);
				return false;
			}
			return true;
		}

		protected override bool ProcessTabKey(bool forward)
		{
			// With nothing focused, the first call moves focus into the control before the real
			// tab step below.
			if (this.ActiveControl == null)
				base.ProcessTabKey(forward);
			bool bReturn = base.ProcessTabKey(forward);
			if(bReturn == false)
				this.ActiveControl = null;		// if focus is not found on other TabStop, deactivate current TabControl...
			return (bReturn);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Properties
		/// <summary>
		/// Read after the user's edits. Value mode with no successfully parsed format gives an
		/// empty string; otherwise the format is regenerated from the current controls and cached.
		/// </summary>
		public string NumberFormat
		{
			get
			{
				if(rbValue.Checked == true && _numberFormatParsed == false)
				{
					return "";
				}
				_numberFormat = GenerateNumberFormat();
				return _numberFormat;
			}

			// Assigning parses the string at once, so Separator and GraphicString must already be
			// set.
			set
			{
				_numberFormat = value;
				_numberFormatParsed = ParseNumberFormat();
				// An unparsable format that is to be preserved falls back to value mode.
				if(_numberFormatParsed == false && _preserveNumberFormat)
				{
					rbValue.Checked = true;
					// Checking rbValue runs rbValue_CheckedChanged, which clears the flag, so it
					// is set again here.
					_preserveNumberFormat = true;
				}
			}
		}

		public bool NumberFormatParsed
		{
			get
			{
				return _numberFormatParsed;
			}
		}

		/// <summary>
		/// Characters that split the format into sections, used both when generating and when
		/// parsing.
		/// </summary>
		public string Separator
		{
			set
			{
				_separator = value;
			}
		}

		/// <summary>
		/// Keyword that begins each graphic tag inside brackets, followed by a space and the
		/// graphic name.
		/// </summary>
		public string GraphicString
		{
			set
			{
				_graphicString = value;
			}
		}

		/// <summary>
		/// Returned by GenerateNumberFormat in value mode.
		/// </summary>
		public string StandardNumberFormat
		{
			set
			{
				_standardNumberFormat = value;
			}
		}
		#endregion
	}
}
