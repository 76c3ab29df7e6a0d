/*
 * Silverlight control that plays videos in a MediaElement, lists them in a paged grid and writes
 * star ratings to SharePoint list items. A non-empty isOverLayMode startup parameter selects a
 * single-video mode that hides the listing and plays the videoUrl parameter. Otherwise
 * LayoutRoot_Loaded requests a JSON list from a _layouts handler, Wc_DownloadStringCompleted
 * deserializes it into overAllVideoList, SetDataGridData binds it, and a DefaultVideo parameter
 * preloads the matching title. Playback goes through PlayVideo and SetVideoSource, and
 * positionAtPause (or, in overlay mode, the videoCurrentSeek parameter) decides where each change
 * into Playing seeks. After a video ends, one vote through the star images updates rating fields
 * through the client object model, whose async callbacks reach the UI through the Dispatcher; two
 * timers sync the seek slider each second and hide notices after three seconds.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;
using ExpressionMediaPlayer;
using Dorveren.CompanyOn.Resources;
using TellaVex.Client;
using Microsoft.SharePoint.Client;
using System.Text;
using System.Runtime.Serialization;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Collections;
using System.Windows.Media.Imaging;

namespace Dorveren.CompanyOn.WebParts.TellaVex.Client
{
    public partial class StandardVideoPlayer : UserControl
    {
        /// <summary>
        /// Row type for the video grid and for the JSON array the handler returns. DataMember
        /// without a Name makes each JSON member name equal the property name, so the handler's
        /// objects must use SrNo, Module, VideoName, Click2View, VideoURL, Title and Rating.
        /// </summary>
        [DataContract]
        public class DorverenMediaElements
        {
            [DataMember]
            public int SrNo { get; set; }

            [DataMember]
            public string Module { get; set; }

            [DataMember]
            public string VideoName { get; set; }

            [DataMember]
            public string Click2View { get; set; }

            [DataMember]
            public Uri VideoURL { get; set; }

            [DataMember]
            public string Title { get; set; }

            [DataMember]
            public string Rating { get; set; }
        }

        #region declaration

        /// <summary>
        /// videoList collects rows added by the library loaders, while overAllVideoList holds the
        /// full set and is replaced outright by each JSON load. SetDataGridData shows videoList
        /// when it has rows and falls back to overAllVideoList otherwise.
        /// </summary>
        List<DorverenMediaElements> videoList = new List<DorverenMediaElements>();
        List<DorverenMediaElements> overAllVideoList = new List<DorverenMediaElements>();

        MediaElement currentMediaElement = new MediaElement();
        /// <summary>
        /// Started when playback enters Playing and in the constructor's overlay path; stopped on
        /// Paused and before handing playback to the pop-up window.
        /// </summary>
        DispatcherTimer timer = new DispatcherTimer();
        const string LIBRARY_NAME = "TellaVex Library";
        /// <summary>
        /// Resume point: BtnPlay_Unchecked saves it, a grid double-click sets it to zero, and
        /// outside overlay mode each change into Playing seeks to it.
        /// </summary>
        TimeSpan positionAtPause = new TimeSpan();

        /// <summary>
        /// Holds whatever LoadMarkers last took from the player; the chapter buttons index into it.
        /// </summary>
        private TimelineMarkerCollection timelineMarkers = new TimelineMarkerCollection();

        /// <summary>
        /// Hides the notice border three seconds after a no-markers message; the constructor sets
        /// its interval and Tick handler.
        /// </summary>
        DispatcherTimer messageTimer = new DispatcherTimer();
        /// <summary>
        /// Source for normal-mode playback, set by a grid double-click or SetInitialVideo. Outside
        /// overlay mode PlayVideo does nothing while this is null.
        /// </summary>
        PlaylistItem globalPlayItem;

        /// <summary>
        /// Client object model state set by the library loaders; AddFile, AddFilesNameToGrid and
        /// SubmitRating read videoDocLibrary and issue queries on currentContext.
        /// </summary>
        private ClientContext currentContext;
        private Web rootWeb;
        private Microsoft.SharePoint.Client.List videoDocLibrary;

        /// <summary>
        /// Index of the next library file or item to turn into a grid row; it starts at 0 and is
        /// only ever increased.
        /// </summary>
        int fileCounter = 0;

        /// <summary>
        /// One view shared by the pager and the grid, so paging the pager pages the grid.
        /// </summary>
        PagedCollectionView pagingView;

        ListItemCollection videoListItems;
        /// <summary>
        /// Identifies this plug-in to the page script that resizes its host element.
        /// </summary>
        string silverLightClientId = string.Empty;
        string defaultVideoName = string.Empty;

        /// <summary>
        /// Which stars the pending vote covers; a star handler sets every flag up to its own.
        /// MediaEnded clears all five.
        /// </summary>
        bool rating1Checked = false;
        bool rating2Checked = false;
        bool rating3Checked = false;
        bool rating4Checked = false;
        bool rating5Checked = false;

        /// <summary>
        /// Star count of the pending vote, 1 to 5, which SubmitRating adds to VideoTotalRating.
        /// MediaEnded resets it to 0.
        /// </summary>
        int ratingCount = 0;

        /// <summary>
        /// totalMarkers is fixed per opened video by LoadMarkers; currentMarker counts markers
        /// already passed and is moved by MarkerReached and the forward chapter button.
        /// </summary>
        int totalMarkers = 0;
        int currentMarker = 0;

        /// <summary>
        /// Fires once a second from LayoutRoot_Loaded on, copying the player position into the seek
        /// slider.
        /// </summary>
        DispatcherTimer myDispatcherTimer = new DispatcherTimer();
        bool mediaEnded = false;

        #endregion declaration

        /// <summary>
        /// Created in the constructor before any label, column header or message reads it; every
        /// lookup passes a fallback text as its second argument.
        /// </summary>
        public Dorveren.CompanyOn.Resources.ResourceHelper ResHelper { get; set; }
        /// <summary>
        /// Comes from the Title startup parameter and is passed to the page's pop-up script on
        /// maximize.
        /// </summary>
        public String WebPartTitle { get; set; }

        /// <summary>
        /// Moving the slider here also raises TimeLineSlider_ValueChanged, which is how the
        /// elapsed-time label keeps up during playback.
        /// </summary>
        public void Each_Tick(object o, EventArgs sender)
        {
            timeLineSlider.Value = DorverenPlayer.Position.TotalMilliseconds;
        }

        void NewRating_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double?> e)
        {
            // The lifted comparison makes the test true for any non-zero value and for null.
            // Resetting Value to 0, as SetDataGridData and MediaEnded do, therefore never submits
            // a rating.
            if (NewRating.Value != 0 || NewRating.Value == null)
            {
                btnPlayImage.Visibility = System.Windows.Visibility.Visible;
                SubmitRating();
            }
        }

        #region constructor

        /// <summary>
        /// isMaximized only matters in overlay mode, where it starts playback at once instead of
        /// waiting for the play button.
        /// </summary>
        public StandardVideoPlayer(bool isMaximized)
        {
            InitializeComponent();

            // Hooked in code after InitializeComponent, so the control's own initial value does
            // not reach NewRating_ValueChanged.
            NewRating.ValueChanged += new RoutedPropertyChangedEventHandler<double?>(NewRating_ValueChanged);

            // Must exist before the column headers below and SetLabels ask it for text.
            ResHelper = new ResourceHelper("Dorveren.CompanyOn.WebParts.TellaVex.Client.Resources.TellaVex", this);

            messageTimer.Interval = new TimeSpan(0, 0, 0, 3);
            messageTimer.Tick += new EventHandler(MessageTimer_Tick);

            // Only the first two grid columns get localized headers here.
            this.videoGrid.Columns[0].Header = ResHelper.getResourceString("WebParts_Video_Grid_Header_SrNo", "Sr No.");
            this.videoGrid.Columns[1].Header = ResHelper.getResourceString("WebParts_Video_Grid_Header_Video", "Video");

            silverLightClientId = StartupParameters.GetParameter("ClientId");
            defaultVideoName = StartupParameters.GetParameter("DefaultVideo");
            WebPartTitle = StartupParameters.GetParameter("Title");

            // Any non-empty value turns on overlay mode; the same test is repeated in PlayVideo,
            // BtnPlay_Unchecked, MediaOpened and CurrentStateChanged.
            if (StartupParameters.GetParameter("isOverLayMode") != string.Empty)
            {
                this.timer.Start();
                HideElementsForPopup();

                string videoURL = StartupParameters.GetParameter("videoUrl");
                // This local is separate from the globalPlayItem field; overlay playback later
                // rebuilds its source from the videoUrl parameter in PlayVideo rather than reading
                // the field.
                PlaylistItem globalPlayItem = new PlaylistItem();
                // The video path from the parameter is prefixed with "../", making it relative to
                // the location the control resolves relative URIs against.
                globalPlayItem.MediaSource = new Uri("../" + videoURL, UriKind.RelativeOrAbsolute);
                SetVideoSource(globalPlayItem.MediaSource);

                if (isMaximized)
                {
                    // Detaching the handler while IsChecked is set stops BtnPlay_Checked from
                    // running, so PlayVideo is called exactly once, by the explicit call below.
                    this.btnPlay.Checked -= new RoutedEventHandler(BtnPlay_Checked);
                    this.btnPlay.IsChecked = true;
                    this.btnPlay.Checked += new RoutedEventHandler(BtnPlay_Checked);
                    PlayVideo();
                }
            }
            else
            {
                videoList.Clear();
                SetLabels();

                // With no default video there is nothing to play until a grid row is
                // double-clicked, which re-enables the button.
                if (string.IsNullOrEmpty(defaultVideoName))
                {
                    this.btnPlay.IsEnabled = false;
                    this.btnPlayImage.Visibility = System.Windows.Visibility.Collapsed;
                }
            }

            positionAtPause = new TimeSpan();
        }
        #endregion constructor

        #region events

        private void HideElementsForPopup()
        {
            // Overlay mode shows only the player: the listing area and the maximize button are
            // hidden.
            grdOtherInformation.Visibility = System.Windows.Visibility.Collapsed;
            btnMaximize.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void SetLabels()
        {
            // Each lookup supplies an English fallback as its second argument.
            this.InformationExpander.Header = ResHelper.getResourceString("WebParts_Video_InformationExpander_Header", "Media Listing and Other Information");
            this.tboxSearch.Text = ResHelper.getResourceString("WebParts_Video_tboxSearch_Text", "Search Video");
            this.tboxRateThisVideo.Text = ResHelper.getResourceString("WebParts_Video_tboxRateThisVideo_Text", "Rate this Video");
            this.tboxCurrentRating.Text = ResHelper.getResourceString("WebParts_Video_tboxCurrentRating_Text", "Average Rating");

            // The ToolTip object only carries the text across; only its Content is assigned to
            // ttSearch.
            ToolTip ttSearchToolTip = new ToolTip();
            ttSearchToolTip.Content = ResHelper.getResourceString("WebParts_Video_btnSearch_Content", "Search");
            this.ttSearch.Content = ttSearchToolTip.Content;

            // The expander's tooltip repeats the localized header text, wrapped, so a truncated
            // header can still be read in full.
            TextBlock updatehelpbutton = new TextBlock { TextTrimming = TextTrimming.None, TextWrapping = TextWrapping.Wrap, Text = (this.InformationExpander.Header).ToString() };
            ToolTipService.SetToolTip(this.InformationExpander, updatehelpbutton);
        }

        private void InformationExpander_Expanded(object sender, RoutedEventArgs e)
        {
            try
            {
                // In full-screen mode the page element size is left alone.
                if (!Application.Current.Host.Content.IsFullScreen)
                {
                    // The expanded height is the collapsed height of 325 plus 100, so the page
                    // script receives 425 here and 325 from Collapsed.
                    double objTagHeight = 325;

                    // Calls a function on the hosting page; any failure of the script call is
                    // ignored by the empty catch.
                    HtmlPage.Window.Invoke("dorverenUpdateObjectTagHeight", silverLightClientId, objTagHeight + 100);
                }
            }
            catch
            {
            }
        }

        private void InformationExpander_Collapsed(object sender, RoutedEventArgs e)
        {
            Collapsed();
        }

        /// <summary>
        /// Shared by the collapse event and LayoutRoot_Loaded, so the host element starts at the
        /// collapsed height.
        /// </summary>
        private void Collapsed()
        {
            try
            {
                if (!Application.Current.Host.Content.IsFullScreen)
                {
                    HtmlPage.Window.Invoke("dorverenUpdateObjectTagHeight", silverLightClientId, 325);
                }
            }
            catch
            {
            }
        }

        private void FavImg1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Votes are only taken right after a video ends; see MediaEnded. A click at any other
            // time does nothing.
            if (mediaEnded)
            {
                // Clicking star 1 after playback ends sets ratingCount to 1, turns star 1 yellow,
                // submits, and closes voting until the next end of playback.
                if (rating1Checked == false)
                {
                    rating1Checked = true;
                    ratingCount = 1;
                }

                SetSelectedImage(FavImg1);
                SubmitRating();
                mediaEnded = false;
            }
        }

        private void FavImg2_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (mediaEnded)
            {
                // Every higher star sets all lower flags as well, e.g. star 2 marks flags 1 and 2
                // and sets ratingCount to 2.
                if (rating2Checked == false)
                {
                    rating1Checked = true;
                    rating2Checked = true;
                    ratingCount = 2;
                }

                SetSelectedImage(FavImg1);
                SetSelectedImage(FavImg2);
                SubmitRating();
                mediaEnded = false;
            }
        }

        private void FavImg3_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (mediaEnded)
            {
                // Clicking star 3 sets flags 1 to 3, ratingCount 3, turns stars 1 to 3 yellow and
                // submits a vote of 3.
                if (rating3Checked == false)
                {
                    rating1Checked = true;
                    rating2Checked = true;
                    rating3Checked = true;
                    ratingCount = 3;
                }

                SetSelectedImage(FavImg1);
                SetSelectedImage(FavImg2);
                SetSelectedImage(FavImg3);
                SubmitRating();
                mediaEnded = false;
            }
        }

        private void FavImg4_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (mediaEnded)
            {
                if (rating4Checked == false)
                {
                    rating1Checked = true;
                    rating2Checked = true;
                    rating3Checked = true;
                    rating4Checked = true;
                    ratingCount = 4;
                }

                SetSelectedImage(FavImg1);
                SetSelectedImage(FavImg2);
                SetSelectedImage(FavImg3);
                SetSelectedImage(FavImg4);
                SubmitRating();
                mediaEnded = false;
            }
        }

        private void FavImg5_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (mediaEnded)
            {
                // The top star marks all five flags and submits a vote of 5.
                if (rating5Checked == false)
                {
                    rating1Checked = true;
                    rating2Checked = true;
                    rating3Checked = true;
                    rating4Checked = true;
                    rating5Checked = true;
                    ratingCount = 5;
                }

                SetSelectedImage(FavImg1);
                SetSelectedImage(FavImg2);
                SetSelectedImage(FavImg3);
                SetSelectedImage(FavImg4);
                SetSelectedImage(FavImg5);
                SubmitRating();
                mediaEnded = false;
            }
        }

        /// <summary>
        /// Used only for the vote stars; LoadImages later puts them back to white when playback
        /// restarts.
        /// </summary>
        private void SetSelectedImage(Image img)
        {
            Uri imgBitmapUri = new Uri("../Images/icn_rating_selected_yellow.png", UriKind.Relative);
            ImageSource imgSourceNew = (ImageSource)new BitmapImage(imgBitmapUri);
            img.Source = imgSourceNew;
        }
        #endregion events

        #region methods

        #region svc call methods
        private void DataGridDoubleClickBehavior_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Same detach pattern as the constructor: IsChecked becomes true without
            // BtnPlay_Checked, so PlayVideo below runs only once.
            this.btnPlay.Checked -= new RoutedEventHandler(BtnPlay_Checked);
            this.btnPlay.IsEnabled = true;
            this.btnPlay.IsChecked = true;
            this.btnPlay.Checked += new RoutedEventHandler(BtnPlay_Checked);

            // The cast expects a row object; double-clicking with no selected row leaves
            // selectedMedia null and the next line throws.
            DorverenMediaElements selectedMedia = (DorverenMediaElements)this.videoGrid.SelectedItem;

            globalPlayItem = new PlaylistItem();
            globalPlayItem.MediaSource = new Uri("../" + selectedMedia.VideoURL.ToString(), UriKind.RelativeOrAbsolute);
            // A newly chosen video starts from zero rather than from the previous video's pause
            // point.
            positionAtPause = new TimeSpan(0, 0, 0);

            this.timer.Start();
            PlayVideo();

            // The play button image switches to pause because playback has just been requested.
            Uri nwImgUri = new Uri("Images/icn_black_videoPinned_pause_normalenabled.png", UriKind.Relative);
            ImageSource imageSource = (ImageSource)new BitmapImage(nwImgUri);
            this.playImage.Source = imageSource;
            this.btnPlayImage.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void PlayVideo()
        {
            try
            {
                // Overlay mode ignores globalPlayItem and always reloads the video named by the
                // videoUrl parameter.
                if (StartupParameters.GetParameter("isOverLayMode") != string.Empty)
                {
                    Uri nwImgUri = new Uri("Images/icn_black_videoPinned_pause_normalenabled.png", UriKind.Relative);
                    ImageSource imageSource = (ImageSource)new BitmapImage(nwImgUri);
                    this.playImage.Source = imageSource;

                    string videoURL = StartupParameters.GetParameter("videoUrl");
                    PlaylistItem playItem = new PlaylistItem();
                    playItem.MediaSource = new Uri("../" + videoURL, UriKind.RelativeOrAbsolute);
                    this.DorverenPlayer.AutoPlay = true;
                    SetVideoSource(playItem.MediaSource);
                }
                else if (globalPlayItem != null)
                {
                    this.DorverenPlayer.AutoPlay = true;
                    // Stop, a position taken from the slider in milliseconds, then a new source.
                    // Where playback actually resumes is decided later in CurrentStateChanged,
                    // which seeks to positionAtPause when the state becomes Playing.
                    this.DorverenPlayer.Stop();
                    this.DorverenPlayer.Position = new TimeSpan(0, 0, 0, 0, (int)this.timeLineSlider.Value);
                    SetVideoSource(globalPlayItem.MediaSource);
                    // Starting playback puts the vote and average star images back to their white
                    // state.
                    SetNonSelectedImage();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Resets all five average stars to gray and then fills the first rating stars, e.g. 3
        /// fills stars 1 to 3. A rating outside 1 to 5 leaves all five gray.
        /// </summary>
        private void SetRatingImages(int rating)
        {
            Uri imageUnselectedUri = new Uri("../Images/icn_rating_unselected_gray.png", UriKind.Relative);
            Uri imageSelectedUri = new Uri("../Images/icn_rating_selected.png", UriKind.Relative);
            ImageSource imgSource = (ImageSource)new BitmapImage(imageUnselectedUri);
            ImageSource imgSourceNew = (ImageSource)new BitmapImage(imageSelectedUri);

            this.CurRateImg1.Source = imgSource;
            this.CurRateImg2.Source = imgSource;
            this.CurRateImg3.Source = imgSource;
            this.CurRateImg4.Source = imgSource;
            this.CurRateImg5.Source = imgSource;

            switch (rating)
            {
                case 1:
                    this.CurRateImg1.Source = imgSourceNew;
                    break;

                case 2:
                    this.CurRateImg1.Source = imgSourceNew;
                    this.CurRateImg2.Source = imgSourceNew;
                    break;

                case 3:
                    this.CurRateImg1.Source = imgSourceNew;
                    this.CurRateImg2.Source = imgSourceNew;
                    this.CurRateImg3.Source = imgSourceNew;
                    break;

                case 4:
                    this.CurRateImg1.Source = imgSourceNew;
                    this.CurRateImg2.Source = imgSourceNew;
                    this.CurRateImg3.Source = imgSourceNew;
                    this.CurRateImg4.Source = imgSourceNew;
                    break;

                case 5:
                    this.CurRateImg1.Source = imgSourceNew;
                    this.CurRateImg2.Source = imgSourceNew;
                    this.CurRateImg3.Source = imgSourceNew;
                    this.CurRateImg4.Source = imgSourceNew;
                    this.CurRateImg5.Source = imgSourceNew;
                    break;
            }
        }

        private void LayoutRoot_Loaded(object sender, RoutedEventArgs e)
        {
            // Puts the host element at its collapsed height at load time.
            Collapsed();
            LayoutRoot.Background = new SolidColorBrush(Colors.DarkGray);
            OtherInformationPanel.Background = new SolidColorBrush(Colors.DarkGray);
            // Only the listing mode loads star images and the video list; overlay mode already
            // chose its video in the constructor.
            if (StartupParameters.GetParameter("isOverLayMode") == string.Empty)
            {
                LoadImages();
                LoadDataUsingServerCode(string.Empty);
            }

            // A one-second tick is enough for the mm:ss display the slider feeds.
            myDispatcherTimer.Interval = new TimeSpan(0, 0, 0, 1);
            myDispatcherTimer.Tick += new EventHandler(Each_Tick);
            myDispatcherTimer.Start();
        }

        /// <summary>
        /// An empty param fetches all videos; any other text runs a search. The request runs
        /// asynchronously and its result arrives in Wc_DownloadStringCompleted.
        /// </summary>
        private void LoadDataUsingServerCode(string param)
        {
            try
            {
                WebClient wc = new WebClient();
                string serverRelativeUrl = StartupParameters.GetParameter("ServerRelativeUrl");
                string resourceFormat = string.Empty;
                string serviceHandlerPath = string.Empty;

                // encode the search text for use in the query string
                param = HttpUtility.UrlEncode(param);

                if (param.Equals(string.Empty))
                {
                    // Ticks make every request URL different, so a cached response for an earlier
                    // identical URL is not reused.
                    resourceFormat = "/_layouts/TellaVex/VideoHandler.aspx?op=fetchAll&timestamp=" + DateTime.Now.Ticks.ToString();
                }
                else
                {
                    resourceFormat = "/_layouts/TellaVex/VideoHandler.aspx?op=search&searchParam=" + param + "&timestamp=" + DateTime.Now.Ticks.ToString();
                }

                // append the server relative url to the file path
                if (string.IsNullOrEmpty(serverRelativeUrl) || serverRelativeUrl.EndsWith("/"))
                {
                    serviceHandlerPath = resourceFormat;
                }
                else
                {
                    serviceHandlerPath = serverRelativeUrl + resourceFormat;
                }

                // Each call creates its own WebClient and handler, so when searches overlap,
                // whichever response completes last fills the grid.
                wc.DownloadStringCompleted += new DownloadStringCompletedEventHandler(Wc_DownloadStringCompleted);
                wc.DownloadStringAsync(new Uri(serviceHandlerPath, UriKind.RelativeOrAbsolute));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reading e.Result throws when the download failed; that, a JSON error and any later
        /// failure are all swallowed by the empty catch, leaving the grid as it was.
        /// </summary>
        private void Wc_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                string resJson = e.Result;
                List<DorverenMediaElements> listVideos = null;
                List<DorverenMediaElements> overAllTemporaryList = new List<DorverenMediaElements>();

                // The serializer reads from a stream, so the downloaded text is turned into bytes
                // first.
                using (MemoryStream ms = new MemoryStream(Encoding.Unicode.GetBytes(resJson)))
                {
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(List<DorverenMediaElements>));
                    listVideos = (List<DorverenMediaElements>)ser.ReadObject(ms);

                    // The deserialized list replaces overAllVideoList rather than being merged
                    // into it.
                    overAllTemporaryList = listVideos;
                    overAllVideoList = overAllTemporaryList;
                }

                SetDataGridData();

                // Preloads the default video paused and highlights its row once the grid has data.
                if (!string.IsNullOrEmpty(defaultVideoName))
                {
                    if (SetInitialVideo())
                    {
                        // Unchecking the play button shows the play image while the default video
                        // waits to be started.
                        this.btnPlay.IsChecked = false;

                        IEnumerable videoGridItems = this.videoGrid.ItemsSource;

                        foreach (var videoSelected in videoGridItems)
                        {
                            // This row match is case-sensitive while SetInitialVideo matches
                            // case-insensitively, so a title differing only in case loads the
                            // video but selects no row.
                            if (((StandardVideoPlayer.DorverenMediaElements)videoSelected).Title == defaultVideoName)
                            {
                                this.videoGrid.SelectedItem = videoSelected;

                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true after loading, paused, the first entry whose Title equals defaultVideoName
        /// ignoring case. Entries with a null Title throw on ToLower before a match is found.
        /// </summary>
        private bool SetInitialVideo()
        {
            foreach (DorverenMediaElements selectedMedia in overAllVideoList)
            {
                if (selectedMedia.Title.ToLower().Equals(defaultVideoName.ToLower()))
                {
                    globalPlayItem = new PlaylistItem();
                    globalPlayItem.MediaSource = new Uri("../" + selectedMedia.VideoURL.ToString(), UriKind.RelativeOrAbsolute);
                    // AutoPlay false keeps the video loaded but not playing until the user presses
                    // play.
                    this.DorverenPlayer.AutoPlay = false;
                    SetVideoSource(globalPlayItem.MediaSource);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Queries the library recursively, ordered by Title, with three view fields and a paged
        /// row limit. Without a ListItemCollectionPosition only the first page, up to 100 items,
        /// comes back.
        /// </summary>
        private void LoadGridDataFromLibraryUsingCaml()
        {
            CamlQuery camlQuery = new CamlQuery();
            videoList.Clear();
            overAllVideoList.Clear();

            currentContext = ClientContext.Current;
            rootWeb = currentContext.Site.RootWeb;
            videoDocLibrary = rootWeb.Lists.GetByTitle(LIBRARY_NAME);

            StringBuilder viewXml = new StringBuilder();
            viewXml.Append(" <View Scope=\"Recursive\">");
            viewXml.Append("     <Query>");
            viewXml.Append("          <OrderBy>");
            viewXml.Append("               <FieldRef Name=\"Title\" />");
            viewXml.Append("          </OrderBy>");
            viewXml.Append("     </Query>");
            viewXml.Append("     <ViewFields>");
            viewXml.Append("          <FieldRef Name=\"Title\" />");
            viewXml.Append("          <FieldRef Name=\"Name\" />");
            viewXml.Append("          <FieldRef Name=\"ServerRelativeUrl\" />");
            viewXml.Append("     </ViewFields>");
            viewXml.Append("     <RowLimit Paged=\"TRUE\">100</RowLimit>");
            viewXml.Append("</View>");

            string queryCaml = viewXml.ToString();

            camlQuery.ViewXml = queryCaml;

            videoListItems = videoDocLibrary.GetItems(camlQuery);

            currentContext.Load(videoListItems);

            // The callback runs off the UI thread; LoadSiteData hops back to the Dispatcher before
            // touching any controls.
            currentContext.ExecuteQueryAsync(new ClientRequestSucceededEventHandler(LoadSiteData), null);
        }

        /// <summary>
        /// Loads the library's root folder and its file collection in one round trip; subfolders
        /// are not included. LoadSiteData then builds rows from the files.
        /// </summary>
        private void LoadGridDataFromLibrary()
        {
            videoList.Clear();
            overAllVideoList.Clear();

            currentContext = ClientContext.Current;
            rootWeb = currentContext.Site.RootWeb;
            currentContext.Load(currentContext.Web);

            videoDocLibrary = rootWeb.Lists.GetByTitle(LIBRARY_NAME);

            currentContext.Load(videoDocLibrary);
            currentContext.Load(videoDocLibrary.RootFolder);
            currentContext.Load(videoDocLibrary.RootFolder.Files);

            currentContext.ExecuteQueryAsync(new ClientRequestSucceededEventHandler(LoadSiteData), null);
        }

        private void LoadSiteData(object sender, ClientRequestSucceededEventArgs args)
        {
            // Client object model callbacks must be marshalled back to the UI thread before
            // controls or bound lists are changed.
            this.Dispatcher.BeginInvoke(AddFilesNameToGrid);
        }

        private void AddFilesNameToGrid()
        {
            videoList.Clear();

            // Each file gets its own load and query. AddFile reads by fileCounter, not by which
            // callback fired, so files are taken in collection order.
            foreach (Microsoft.SharePoint.Client.File file in videoDocLibrary.RootFolder.Files)
            {
                currentContext.Load(file);
                currentContext.ExecuteQueryAsync(new ClientRequestSucceededEventHandler(AddFiletoUI), null);
            }

            // Queued after all per-file queries, this one rebinds the grid through LoadVideo.
            currentContext.ExecuteQueryAsync(new ClientRequestSucceededEventHandler(LoadVideo), null);
        }

        private void LoadVideo(object sender, ClientRequestSucceededEventArgs args)
        {
            this.Dispatcher.BeginInvoke(SetDataGridData);
        }

        private void AddFiletoUI(object sender, ClientRequestSucceededEventArgs args)
        {
            this.Dispatcher.BeginInvoke(AddFile);
        }

        private void AddFileFromCaml()
        {
            DorverenMediaElements videoDisplay = null;

            try
            {
                bool duplicateExists = false;

                // Reads the CAML result at fileCounter. A duplicate name leaves fileCounter
                // unchanged, so the next call looks at the same item again.
                if (videoListItems.Count > fileCounter)
                {
                    string fileName = videoListItems[fileCounter].File.Name;
                    string serverRelUrl = videoListItems[fileCounter].File.ServerRelativeUrl;
                    string docTitle = videoListItems[fileCounter].File.Title;

                    foreach (DorverenMediaElements videoSelected in videoList)
                    {
                        if (videoSelected.VideoName.Equals(fileName))
                        {
                            duplicateExists = true;
                            break;
                        }
                    }

                    if (!duplicateExists)
                    {
                        videoDisplay = new DorverenMediaElements();

                        videoDisplay.VideoName = fileName;
                        // SrNo is 1-based: the item at index 0 gets 1.
                        videoDisplay.SrNo = fileCounter + 1;
                        videoDisplay.Title = docTitle;
                        videoDisplay.Click2View = "View";
                        videoDisplay.VideoURL = new Uri(serverRelUrl, UriKind.RelativeOrAbsolute);

                        videoList.Add(videoDisplay);
                        overAllVideoList.Add(videoDisplay);

                        fileCounter++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other loaders, an error here is shown to the user in a message box.
                MessageBox.Show(ex.Message);
            }
        }

        private void AddFile()
        {
            DorverenMediaElements videoDisplay = null;

            try
            {
                try
                {
                    bool duplicateExists = false;

                    Microsoft.SharePoint.Client.File file = videoDocLibrary.RootFolder.Files[fileCounter];

                    // Checked-out files are skipped but still consume an index, so the next file's
                    // SrNo jumps by one for each skipped file.
                    if (file.CheckOutType == CheckOutType.None)
                    {
                        string serverRelUrl = file.ServerRelativeUrl;
                        string docTitle = file.Title;

                        string existingFileName = file.Name;
                        string rating = string.Empty;
                        string module = string.Empty;

                        // Names already in videoList are not added twice; comparison is exact and
                        // case-sensitive.
                        foreach (DorverenMediaElements videoSelected in videoList)
                        {
                            if (videoSelected.VideoName.Equals(existingFileName))
                            {
                                duplicateExists = true;
                                break;
                            }
                        }

                        if (!duplicateExists)
                        {
                            videoDisplay = new DorverenMediaElements();

                            videoDisplay.SrNo = fileCounter + 1;
                            videoDisplay.Module = module;
                            videoDisplay.Title = docTitle;
                            // rating is an empty string, and a numeric format has no effect on a
                            // string argument, so Rating is always empty here.
                            videoDisplay.Rating = string.Format("{0:0.0}", rating);
                            videoDisplay.VideoURL = new Uri(serverRelUrl, UriKind.RelativeOrAbsolute);
                            videoDisplay.VideoName = existingFileName;

                            videoList.Add(videoDisplay);
                            overAllVideoList.Add(videoDisplay);
                        }
                    }
                }
                catch
                {
                }
            }
            finally
            {
                // The finally block advances the index whether the file was added, skipped or
                // threw, keeping each queued callback on its own file.
                fileCounter++;
            }
        }

        private void SetNonSelectedImage()
        {
            LoadImages();
        }

        /// <summary>
        /// Rebinding also resets the vote control to 0 and disables it, and stops the player. Both
        /// pager and grid are unbound first so neither points at the old view while the new one is
        /// built.
        /// </summary>
        private void SetDataGridData()
        {
            NewRating.Value = 0;
            NewRating.IsEnabled = false;
            pagerMedia.Source = null;
            videoGrid.ItemsSource = null;

            // After a JSON load videoList holds only rows from the library loaders, so the grid
            // usually shows overAllVideoList.
            if (videoList.Count > 0)
            {
                pagingView = new PagedCollectionView(videoList);
            }
            else
            {
                pagingView = new PagedCollectionView(overAllVideoList);
            }

            // Rows are shown in SrNo order regardless of the order in which they were added.
            pagingView.SortDescriptions.Add(new System.ComponentModel.SortDescription("SrNo", System.ComponentModel.ListSortDirection.Ascending));

            pagerMedia.Source = pagingView;
            videoGrid.ItemsSource = pagingView;
            DorverenPlayer.Stop();
        }

        /// <summary>
        /// The selectedIndex argument plays no part; the method checks the play button, which runs
        /// BtnPlay_Checked, and reloads markers.
        /// </summary>
        private void ShowSelectedVideo(int selectedIndex)
        {
            try
            {
                this.btnPlay.IsChecked = true;
                LoadMarkers();
                btnPlayImage.Visibility = System.Windows.Visibility.Collapsed;
            }
            catch (System.Exception ex)
            {
                // Rethrowing with throw ex resets the stack trace to this method.
                throw ex;
            }
        }

        private void LoadMarkers()
        {
            if (timelineMarkers != this.DorverenPlayer.Markers)
            {
                timelineMarkers.Clear();
            }
            // This replaces the field with the player's own Markers collection. The Clear above
            // therefore empties only a previous, separate collection object.
            timelineMarkers = this.DorverenPlayer.Markers;
            totalMarkers = this.timelineMarkers.Count;
            currentMarker = 0;
        }

        /// <summary>
        /// Both the vote stars and the average stars get the white image here; the gray image
        /// source is created but not assigned.
        /// </summary>
        private void LoadImages()
        {
            Uri imageUnselectedUri = new Uri("../Images/icn_rating_unselected_gray.png", UriKind.Relative);
            Uri ImageUri = new Uri("../Images/icn_rating_white.png", UriKind.Relative);
            ImageSource imgSourceSelected = (ImageSource)new BitmapImage(ImageUri);
            ImageSource imgSource = (ImageSource)new BitmapImage(imageUnselectedUri);

            FavImg1.Source = imgSourceSelected;
            FavImg2.Source = imgSourceSelected;
            FavImg3.Source = imgSourceSelected;
            FavImg4.Source = imgSourceSelected;
            FavImg5.Source = imgSourceSelected;
            CurRateImg1.Source = imgSourceSelected;
            CurRateImg2.Source = imgSourceSelected;
            CurRateImg3.Source = imgSourceSelected;
            CurRateImg4.Source = imgSourceSelected;
            CurRateImg5.Source = imgSourceSelected;
        }

        #endregion svc call methods
        #endregion methods

        #region media events

        /// <summary>
        /// Checking the play button shows the pause image and starts playback through PlayVideo.
        /// </summary>
        private void BtnPlay_Checked(object sender, RoutedEventArgs e)
        {
            Uri nwImgUri = new Uri("Images/icn_black_videoPinned_pause_normalenabled.png", UriKind.Relative);
            playImage.Source = (ImageSource)new BitmapImage(nwImgUri);
            btnPlayImage.Visibility = System.Windows.Visibility.Collapsed;
            PlayVideo();
        }

        private void BtnPlay_Unchecked(object sender, RoutedEventArgs e)
        {
            Uri nwImgUri = new Uri("Images/icn_black_videoPinned_play_normalenabled.png", UriKind.Relative);
            playImage.Source = (ImageSource)new BitmapImage(nwImgUri);
            btnPlayImage.Visibility = System.Windows.Visibility.Visible;

            // Pausing first and then reading Position records the exact resume point used by
            // CurrentStateChanged.
            this.DorverenPlayer.Pause();
            positionAtPause = this.DorverenPlayer.Position;

            if (StartupParameters.GetParameter("isOverLayMode") != string.Empty)
            {
                // TimeSpan.ToString gives a form such as "00:01:30", which CurrentStateChanged
                // parses back with TryParse in overlay mode.
                StartupParameters.SetParameter("videoCurrentSeek", positionAtPause.ToString());
            }
        }

        private void SetVideoSource(Uri src)
        {
            OperatingSystem OS = Environment.OSVersion;

            if (OS.Platform.ToString().StartsWith("Mac"))
            {
                string siteURL = string.Format("{0}://{1}:{2}/{3}/{4}", Application.Current.Host.Source.Scheme, Application.Current.Host.Source.Host, Application.Current.Host.Source.Port, LIBRARY_NAME, System.IO.Path.GetFileName(src.OriginalString));
                DorverenPlayer.Source = new Uri(siteURL);
            }
            else
                DorverenPlayer.Source = src;
        }

        #region video binding events
        private void DorverenPlayer_MediaOpened(object sender, RoutedEventArgs e)
        {
            if (StartupParameters.GetParameter("isOverLayMode") != string.Empty)
            {
                Uri nwImgUri = new Uri("Images/icn_black_videoPinned_pause_normalenabled.png", UriKind.Relative);
                ImageSource imageSource = (ImageSource)new BitmapImage(nwImgUri);
                this.playImage.Source = imageSource;
                this.btnPlayImage.Visibility = System.Windows.Visibility.Collapsed;
            }

            // Markers are per video, so the marker list and counters are reloaded each time a new
            // source opens.
            LoadMarkers();
            timeLineSlider.Value = 0;
            // The slider works in milliseconds: a 2-minute video gives a Maximum of 120000 and an
            // end label of "02:00".
            timeLineSlider.Maximum = DorverenPlayer.NaturalDuration.TimeSpan.TotalMilliseconds;
            lblSeekEnd.Text = FormatTime(DorverenPlayer.NaturalDuration.TimeSpan);
        }

        private void DorverenPlayer_MediaEnded(object sender, RoutedEventArgs e)
        {
            // Shows the play overlay and opens a fresh vote: the rating control is enabled and
            // reset, and all star flags cleared.
            this.btnPlayImage.Visibility = System.Windows.Visibility.Visible;
            this.NewRating.IsEnabled = true;
            this.NewRating.Value = 0;
            ratingCount = 0;

            rating1Checked = false;
            rating2Checked = false;
            rating3Checked = false;
            rating4Checked = false;
            rating5Checked = false;
            // Only while this flag is true do the star images accept a vote. Each vote clears it,
            // so one vote is allowed per completed playback. Starting playback again also clears it.
            mediaEnded = true;

            this.DorverenPlayer.Stop();

            // The reload key comes from the file name: "Team%20Intro.wmv" becomes "Team Intro". It
            // only finds a row when an item's Title equals that name ignoring case; otherwise the
            // source stays null.
            defaultVideoName = System.IO.Path.GetFileNameWithoutExtension(this.DorverenPlayer.Source.OriginalString);
            defaultVideoName = defaultVideoName.Replace("%20", " ");

            // Clearing the source before SetInitialVideo lets the same video be set again and
            // reopened from the start.
            this.DorverenPlayer.Source = null;

            SetInitialVideo();

            // Unchecking runs BtnPlay_Unchecked, which pauses and records the reloaded player's
            // position as the resume point.
            this.btnPlay.IsChecked = false;
        }

        private void TimeLineSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider value is in milliseconds despite the variable name, e.g. 65000 gives
            // "01:05".
            int progressSec = (int)this.timeLineSlider.Value;
            TimeSpan tsProgress = new TimeSpan(0, 0, 0, 0, progressSec);
            lblSeekStart.Text = FormatTime(tsProgress);
        }

        /// <summary>
        /// Only the Minutes and Seconds components are used, so hours are dropped: 1 h 5 min 7 s
        /// shows as "05:07".
        /// </summary>
        private string FormatTime(TimeSpan ts)
        {
            string returnValue = String.Empty;
            string mins = ts.Minutes >= 10 ? ts.Minutes.ToString() : "0" + ts.Minutes.ToString();
            string ss = ts.Seconds >= 10 ? ts.Seconds.ToString() : "0" + ts.Seconds.ToString();
            returnValue = mins + ":" + ss;
            return returnValue;
        }

        private void VolumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                // ValueChanged can fire while InitializeComponent is still building the tree,
                // before the field is assigned; the check and the empty catch cover that case.
                if (volumeSlider != null)
                    DorverenPlayer.Volume = (double)volumeSlider.Value;
            }
            catch
            {
            }
        }

        private void BtnMaximize_Click(object sender, RoutedEventArgs e)
        {
            // Only a playing video is handed over: the position and source are passed to a page
            // script that opens the pop-up, after the local player is paused by unchecking the
            // button.
            if (DorverenPlayer.CurrentState == MediaElementState.Playing)
            {
                this.btnPlay.IsChecked = false;
                TimeSpan timeStamp = this.DorverenPlayer.Position;
                Uri uri = this.DorverenPlayer.Source;
                timer.Stop();
                HtmlPage.Window.Invoke("showVideoPopUpWindow", timeStamp.ToString(), uri.ToString(), WebPartTitle);
            }
        }

        private void DorverenPlayer_MarkerReached(object sender, TimelineMarkerRoutedEventArgs e)
        {
            // The count is the number of markers at or before the one reached, so it follows
            // seeks. LoadMarkers resets it for each opened video.
            currentMarker = timelineMarkers.Count(m => m.Time <= e.Marker.Time);
        }

        private void BtnRewindChapter_Click(object sender, RoutedEventArgs e)
        {
            if (totalMarkers > 0)
            {
                // Seeks to the marker before the last one passed, e.g. with 3 markers and
                // currentMarker 2 it seeks to markers[1]. At 0 or at totalMarkers nothing happens,
                // and currentMarker itself is not changed here.
                if (currentMarker < totalMarkers && currentMarker > 0)
                {
                    this.DorverenPlayer.Position = timelineMarkers[currentMarker - 1].Time;
                    this.timeLineSlider.Value = this.DorverenPlayer.Position.TotalMilliseconds;
                }
            }
            else
            {
                // With no markers the notice border is shown at full opacity and messageTimer
                // hides it after three seconds.
                messageTimer.Start();
                bdrMessage.Opacity = 1;
                bdrMessage.Background = new SolidColorBrush(Color.FromArgb(255, 195, 204, 227));
                lblMessage.Text = ResHelper.getResourceString("WebParts_Video_NoMarkers_Message", "No markers available for this video");
            }
        }

        private void BtnForwardChapter_Click(object sender, RoutedEventArgs e)
        {
            if (totalMarkers > 0)
            {
                // This seeks to the next marker not yet passed, e.g. currentMarker 1 seeks to
                // markers[1].
                if (currentMarker < totalMarkers)
                {
                    this.DorverenPlayer.Position = timelineMarkers[currentMarker].Time;
                    this.timeLineSlider.Value = this.DorverenPlayer.Position.TotalMilliseconds;
                    // Counting the seek as passing the marker lets repeated presses walk forward:
                    // 3 markers, currentMarker 0, gives seeks to markers 0, 1 and 2, then nothing.
                    currentMarker++;
                }
            }
            else
            {
                messageTimer.Start();
                bdrMessage.Opacity = 1;
                bdrMessage.Background = new SolidColorBrush(Color.FromArgb(255, 195, 204, 227));
                lblMessage.Text = ResHelper.getResourceString("WebParts_Video_NoMarkers_Message", "No markers available for this video");
            }
        }

        private void MessageTimer_Tick(object sender, EventArgs e)
        {
            bdrMessage.Opacity = 0;
            messageTimer.Stop();
        }

        private void BtnRatings_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Finds the library file whose Name equals the selected row's VideoName and updates three
        /// fields stored as integer strings. With a total of "7" from 2 votes and a new vote of 4,
        /// VideoTotalRating becomes "11", VideoTotalRatingReceived "3" and VideoRating "3" by
        /// integer division 11 / 3.
        /// </summary>
        private void SubmitRating()
        {
            try
            {
                // With no selected row nothing is written.
                if (this.videoGrid.SelectedItem != null)
                {
                    DorverenMediaElements selectedMedia = (DorverenMediaElements)this.videoGrid.SelectedItem;

                    string videoRating = string.Empty;

                    foreach (Microsoft.SharePoint.Client.File file in videoDocLibrary.RootFolder.Files)
                    {
                        if (file.Name.ToString().Equals(selectedMedia.VideoName))
                        {
                            // A missing field starts the running total at this vote.
                            if (file.ListItemAllFields["VideoTotalRating"] == null)
                            {
                                file.ListItemAllFields["VideoTotalRating"] = ratingCount.ToString();
                                videoRating = ratingCount.ToString();
                            }
                            else
                            {
                                // Stored values that are not integers make Convert.ToInt32 throw,
                                // and the catch rethrows to the caller.
                                file.ListItemAllFields["VideoTotalRating"] = (Convert.ToInt32(file.ListItemAllFields["VideoTotalRating"].ToString()) + ratingCount).ToString();
                                videoRating = (Convert.ToInt32(file.ListItemAllFields["VideoTotalRating"].ToString()) + ratingCount).ToString();
                            }

                            if (file.ListItemAllFields["VideoTotalRatingReceived"] == null)
                            {
                                file.ListItemAllFields["VideoTotalRatingReceived"] = "1";
                            }
                            else
                            {
                                file.ListItemAllFields["VideoTotalRatingReceived"] = (Convert.ToInt32(file.ListItemAllFields["VideoTotalRatingReceived"].ToString()) + 1).ToString();
                            }

                            if (file.ListItemAllFields["VideoRating"] == null)
                            {
                                file.ListItemAllFields["VideoRating"] = videoRating;
                            }
                            else
                            {
                                file.ListItemAllFields["VideoRating"] = (Convert.ToInt32(file.ListItemAllFields["VideoTotalRating"].ToString()) / Convert.ToInt32(file.ListItemAllFields["VideoTotalRatingReceived"].ToString())).ToString();
                            }

                            file.ListItemAllFields.Update();
                            videoDocLibrary.RootFolder.Update();
                            videoDocLibrary.Update();
                            // The commit runs asynchronously; on success LoadVideo rebinds the
                            // grid, which also disables the vote control again.
                            currentContext.ExecuteQueryAsync(new ClientRequestSucceededEventHandler(LoadVideo), null);
                            break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        private void DorverenPlayer_CurrentStateChanged(object sender, RoutedEventArgs e)
        {
            // In overlay mode every change into Playing seeks to the videoCurrentSeek parameter;
            // otherwise it seeks to positionAtPause. A value TryParse cannot read leaves
            // tempTimeSpan at zero, so playback starts from the beginning.
            switch (DorverenPlayer.CurrentState)
            {
                case MediaElementState.Playing:
                    TimeSpan tempTimeSpan = new TimeSpan();

                    if (StartupParameters.GetParameter("isOverLayMode") != string.Empty)
                    {
                        string videoCurrentSeek = StartupParameters.GetParameter("videoCurrentSeek");
                        TimeSpan.TryParse(videoCurrentSeek, out tempTimeSpan);
                        this.DorverenPlayer.Position = tempTimeSpan;
                    }
                    else
                    {
                        this.DorverenPlayer.Position = positionAtPause;
                    }

                    timer.Start();
                    // Any return to Playing closes voting again.
                    mediaEnded = false;

                    break;

                case MediaElementState.Paused:
                    timer.Stop();
                    break;
            }
        }

        private void TimeLineSlider_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // On release the player jumps to the slider's millisecond value.
            int progressSec = (int)this.timeLineSlider.Value;
            TimeSpan tsProgress = new TimeSpan(0, 0, 0, 0, progressSec);
            DorverenPlayer.Position = tsProgress;
        }

        private void BtnSearch_Click(object sender, RoutedEventArgs e)
        {
            // Whatever text is in the box is sent as the search term; an empty box fetches the
            // full list.
            string searchParam = this.txtSearch.Text;
            LoadDataUsingServerCode(searchParam);
        }

        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            //Check The Key:
            if (e.Key == Key.Enter)
            {
                // Enter runs the same search as the button; the handler does not use its
                // arguments, so passing nulls is harmless.
                BtnSearch_Click(null, null);
            }
        }

        private void Btclose_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            btnPlayImage.Visibility = System.Windows.Visibility.Visible;
        }

        private void BtnForward_Click(object sender, RoutedEventArgs e)
        {
            // Adds 5 seconds to the current position.
            DorverenPlayer.Position = DorverenPlayer.Position.Add(new TimeSpan(0, 0, 5));
        }

        private void BtnRewind_Click(object sender, RoutedEventArgs e)
        {
            DorverenPlayer.Position = DorverenPlayer.Position.Add(new TimeSpan(0, 0, -5));
            // Seconds is negative only when the whole TimeSpan is negative, e.g. a position of 3 s
            // minus 5 s gives -2 s and is reset to zero.
            if (DorverenPlayer.Position.Seconds < 0)
            {
                DorverenPlayer.Position = new TimeSpan(0, 0, 0);
            }
        }

        private void BtnLowVolumne_Click(object sender, RoutedEventArgs e)
        {
            // Steps of 0.1 on the slider; the slider keeps the value inside its own Minimum and
            // Maximum, and VolumeSlider_ValueChanged passes it to the player.
            this.volumeSlider.Value = this.volumeSlider.Value - 0.1;
        }

        private void BtnHighVolumne_Click(object sender, RoutedEventArgs e)
        {
            this.volumeSlider.Value = this.volumeSlider.Value + 0.1;
        }

        private void BtnPlayImage_Click(object sender, RoutedEventArgs e)
        {
            // Checking the button runs BtnPlay_Checked only if it was unchecked; an already
            // checked button raises no event.
            this.btnPlay.IsChecked = true;
        }
        #endregion video binding events

        #region paging and scrollbar events
        private void PagerMedia_PageIndexChanged(object sender, EventArgs e)
        {
            AdjustScrollBar();
        }

        /// <summary>
        /// Runs before and after every page change, so the first row of the current page ends up
        /// selected and scrolled into view.
        /// </summary>
        private void PagerMedia_PageIndexChanging(object sender, System.ComponentModel.CancelEventArgs e)
        {
            AdjustScrollBar();
        }

        private void AdjustScrollBar()
        {
            try
            {
                // Selecting row 0 also changes the grid's SelectedItem, which SubmitRating later
                // reads. Failures such as an empty page are ignored.
                this.videoGrid.SelectedIndex = 0;
                this.videoGrid.UpdateLayout();
                this.videoGrid.ScrollIntoView(this.videoGrid.SelectedItem, this.videoGrid.Columns[0]);
            }
            catch
            {
            }
        }
        #endregion paging and scrollbar events

        #endregion media events
    }
}
