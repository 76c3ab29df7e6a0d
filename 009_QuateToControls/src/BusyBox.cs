#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace QuateTo.Controls
{
  /// <summary>
  /// Busy dialog shown modally on its own background thread. It is created and started only through
  /// the static Start* methods and closed through CloseBusyBox from any thread.
  /// </summary>
  public class BusyBox : Form
  {
    #region Variablen und Properties

    /// <summary>
    /// Benachrichtigung, dass Master sich bewegt oder seine Groesse veraendert hat.
    /// </summary>
    /// <param name="sender">
    /// Der Sender.
    /// </param>
    /// <param name="e">
    /// Die Argumente.
    /// </param>
    public delegate void RepaintParent(object sender, EventArgs e);

    /// <summary>
    /// Benachrichtigung, dass Master sich bewegt oder seine Groesse veraendert hat.
    /// </summary>
    public event RepaintParent OnRepaintParent;

    /// <summary>
    /// Needed for Designer.
    /// </summary>
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.RichTextBox rtxtMessage;
    private System.Windows.Forms.GroupBox gboxSplit;
    private System.Windows.Forms.Panel pnlBusyBar;

    /// <summary>
    /// Das Steuerelement für die Darstellung der Busy-Anzeige.
    /// <seealso cref="BusyBar"/>.
    /// </summary>
    private BusyBar m_refBusyBarControl;

    /// <summary>
    /// Eigener Thread für die Ausführung des Dialoges.
    /// </summary>
    private Thread m_refThread = null;

    /// <summary>
    /// Delegierter der aufgerufen werden soll wenn der nutzer die Operation unterbrechen will.
    /// </summary>
    private event BusyTerminatedHandler m_eventTerminated;

    /// <summary>
    /// Ist der Thread gestartet.
    /// </summary>
    private volatile bool m_Started = false;

    /// <summary>
    /// Ist die Anzeige in der Abwicklung.
    /// </summary>
    private volatile bool m_Closing = false;

    /// <summary>
    /// Wie oft wurde das Schliessen des Objektes bereits versucht.
    /// </summary>
    private volatile int m_ClosingTries = 0;

    /// <summary>
    /// Muster Bereinigung durchgefuehrt.
    /// </summary>
    private bool m_Disposed = false;

    /// <summary>
    /// Die dargestellte Nachricht.
    /// </summary>
    public String Message
    {
      get { return ( rtxtMessage != null ) ? rtxtMessage.Text : null; }
      set
      {
        if( rtxtMessage != null )
          rtxtMessage.Text = value;
      }
    }
    #endregion Variablen und Properties

    #region Constructor

    /// <summary>
    /// Standard Konstruktor.
    /// </summary>
    public BusyBox( )
    {
      // Required for Windows Form Designer support.
      InitializeComponent( );
    }

    /// <summary>
    /// Standard Konstruktor.
    /// </summary>
    public BusyBox( bool resizable ) 
    {
      // Required for Windows Form Designer support.
      InitializeComponent( );
      // A non-resizable box gets a fixed border and no size grip. A resizable one keeps the
      // designer settings.
      if( !resizable )
      {
        FormBorderStyle = FormBorderStyle.FixedSingle;
        SizeGripStyle = SizeGripStyle.Hide;
      }
    }

    #endregion Constructor

    #region Methods

    /// <summary>
    /// Initialisierung mit benutzerdefinierten Textanzeigen.
    /// </summary>
    /// <param name="title">
    /// Der Titel des Prompts.
    /// </param>
    /// <param name="message">
    /// Die Nachricht die dargestellt werden soll
    /// </param>
    public static BusyBox StartWithoutInterruption( string title, string message )
    {
      // Die Instanz.
      BusyBox box = new BusyBox( );

      // Initialisierung der Busybox
      box.InitializeWithoutInterruption( title, message );
      // Layout and initialization happen on the calling thread, before the dialog thread starts
      // and shows the form.
      box.ResizeNoCancel( );
      box.StartThread( );
      return box;
    }

    /// <summary>
    /// Initialisierung mit benutzerdefinierten Textanzeigen.
    /// </summary>
    /// <param name="title">
    /// Der Titel des Prompts.
    /// </param>
    /// <param name="message">
    /// Die Nachricht die dargestellt werden soll
    /// </param>
    /// <param name="progressTerminatedHandler">
    /// Die Eventbehandlung für das Abbrechen der Aktion.
    /// </param>
    public static BusyBox StartWithInterruption( string title, string message, BusyTerminatedHandler progressTerminatedHandler )
    {
      // Die Instanz.
      BusyBox box = new BusyBox( );

      // Initialisierung der Busybox
      box.InitializeWithInterruption( title, message, progressTerminatedHandler );
      // The Cancel layout has to be applied before the thread starts, like the layout in the other
      // Start methods.
      box.ResizeWithCancel( );
      box.StartThread( );
      return box;
    }

    /// <summary>
    /// Initialisierung mit benutzerdefinierten Textanzeigen.
    /// </summary>
    /// <param name="title">
    /// Der Titel des Prompts.
    /// </param>
    /// <param name="message">
    /// Die Nachricht die dargestellt werden soll
    /// </param>
    /// <param name="resizable">
    /// Entscheidung, ob die Progressbox verschiebbar ist.
    /// </param>
    public static BusyBox StartWithoutInterruption( string title, string message, bool resizable )
    {
      // Die Instanz.
      BusyBox box = new BusyBox( resizable );

      // Initialisierung der Busybox
      box.InitializeWithoutInterruption( title, message );
      // For a non-resizable box no layout call is made here. Layout then comes only from the
      // Resize handler, which also runs when Load nudges the size.
      if( resizable )
        box.ResizeNoCancel( );
      box.StartThread( );
      return box;
    }

    /// <summary>
    /// Initialisierung mit benutzerdefinierten Textanzeigen.
    /// </summary>
    /// <param name="title">
    /// Der Titel des Prompts.
    /// </param>
    /// <param name="message">
    /// Die Nachricht die dargestellt werden soll
    /// </param>
    /// <param name="progressTerminatedHandler">
    /// Die Eventbehandlung für das Abbrechen der Aktion.
    /// </param>
    /// <param name="resizable">
    /// Entscheidung, ob die Progressbox verschiebbar ist.
    /// </param>
    public static BusyBox StartWithInterruption( string title, string message, BusyTerminatedHandler progressTerminatedHandler, bool resizable )
    {
      // Die Instanz.
      BusyBox box = new BusyBox( resizable );

      // Initialisierung der Busybox
      box.InitializeWithInterruption( title, message, progressTerminatedHandler );
      if( resizable )
        box.ResizeWithCancel( );
      box.StartThread( );
      return box;
    }

    /// <summary>
    /// Thread-sichere Methode fuer das Schliessen der BusyBox
    /// </summary>
    public void CloseBusyBox( )
    {
      // Waits in 100 ms steps until the dialog's Load reports it has started, for at most 5 sleeps
      // (about 0.5 s). m_ClosingTries is never reset, so after those five waits later calls no
      // longer wait at all.
      try
      {
        // Sicherstellung, dass die Form bereits komplett geladen ist, da ansonsten
        // von einem vorzeitigen Abruch ausgegangen werden muss.
        while( m_Started == false )
        {
          // naechster Versuch.
          ++m_ClosingTries;

          // Sicherstellung, dass die Anzeigenform bereits gestartet ist. Da die jeweiligen Threads ja
          // entkoppelt sind kann der Fall eintreten, dass die Close-Operation vor dem Start der Form
          // aufgerufen wird. Da nur die Informationsausgabe beeindruckt ist, wird eine gewisse
          // Anzahl von Versuchen unternommen bevor die Operation endgueltig abgebrochen wird.
          if( m_ClosingTries > 5 )
            break;

          // wait untill loaded...
          Thread.Sleep( 100 );
        }

        // No busy bar means neither Initialize method ran, so there is nothing to close.
        if( m_refBusyBarControl == null )
          return;

        // Flag setzen, dass die Anzeige im Schliessprozess ist, da ansonsten
        // bei einem gleichzeitigen Update ein Crash auftreten kann.
        m_Closing = true;

        // Close must run on the thread that owns the window. From another thread it is only
        // queued, and this method returns without waiting for the close.
        if( InvokeRequired )
          BeginInvoke( (MethodInvoker)Close ); //von MSDN erlaubt. Wird dieser BusyBox aus einem anderen Thread gestartet, kommt es zu Fehlerdialogen (cross-threaded operation)!
        else
          Close( );
      }
      catch( Exception )
      {
      }
    }

    /// <summary>
    /// Initialisierung mit benutzerdefinierten Textanzeigen.
    /// </summary>
    /// <param name="title">
    /// Der Titel des Prompts.
    /// </param>
    /// <param name="message">
    /// Die Nachricht die dargestellt werden soll
    /// </param>
    protected void InitializeWithoutInterruption( string title, string message )
    {
      // An empty title is replaced by a single space. A null title is passed through unchanged.
      Text = ( title == string.Empty ) ? " " : title;
      rtxtMessage.Text = message;

      btnCancel.Visible = false;
      gboxSplit.Visible = false;

      // Height is an 8 px margin, the message, 8 px, the bar and 8 px. Example: a 40 px message
      // and a 20 px bar give a client height of 84.
      ClientSize = new Size( ClientSize.Width
                           , 8 + rtxtMessage.Height + 8 + pnlBusyBar.Height + 8 );

      InitializeBusyBarControl( );
    }

    /// <summary>
    /// Initialisierung mit benutzerdefinierten Textanzeigen.
    /// </summary>
    /// <param name="title">
    /// Der Titel des Prompts.
    /// </param>
    /// <param name="message">
    /// Die Nachricht die dargestellt werden soll
    /// </param>
    /// <param name="progressTerminatedHandler">
    /// Die Eventbehandlung für das Abbrechen der Aktion.
    /// </param>
    protected void InitializeWithInterruption( string title, string message, BusyTerminatedHandler progressTerminatedHandler )
    {
      Text = ( title == string.Empty ) ? " " : title;
      rtxtMessage.Text = message;

      btnCancel.Visible = true;
      gboxSplit.Visible = true;

      // Example: a 40 px message, a 20 px bar and a 23 px button give 40 + 20 + 32 + 23 + 9 = 124.
      ClientSize = new Size( ClientSize.Width
                           ,rtxtMessage.Height + pnlBusyBar.Height + 32 + btnCancel.Height + 9);

      btnCancel.Text = Strings.Stop;

      // Added with +=, so handlers from repeated calls accumulate. A null handler adds nothing,
      // and cancelling then only closes the dialog.
      m_eventTerminated += progressTerminatedHandler;

      InitializeBusyBarControl( );
    }

    /// <summary>
    /// Aufbau der Busybararea.
    /// </summary>
    private void InitializeBusyBarControl( )
    {
      // Steuerelement erzeugen
      m_refBusyBarControl = new BusyBar( );
      // Created on the calling thread and added to the panel before the dialog thread starts.
      // ThreadFunction and CloseBusyBox treat a null bar as not initialized.
      m_refBusyBarControl.Dock = DockStyle.Fill;
      m_refBusyBarControl.PercentageChange = false;
      m_refBusyBarControl.Change = 2;
      m_refBusyBarControl.BusyBarStyle = BusyBarStyle.Solid;
      m_refBusyBarControl.Tick = 30;

      // Steuerelement auf den Dialog stellen
      pnlBusyBar.Controls.Add( m_refBusyBarControl );
    }

    /// <summary>
    /// Abbruch durch den Anwender.
    /// </summary>
    private void BusyInterrupted( )
    {
      // Alle in die Liste eingetragenen Steuerelemente der Reihe nach benachrichtigen.
      if( m_eventTerminated != null )
      {
        // Raised from the Cancel button click, so handlers run on the dialog thread, not on the
        // thread that started the box.
        EventArgs e = new EventArgs( );
        m_eventTerminated( this, e );
      }
    }

    /// <summary>
    /// Methode für das starten des Threads.
    /// </summary>
    private void StartThread( )
    {
      // Erzeugung Thread für die Aufbereitung des Anzeigebereichs
      m_refThread = new System.Threading.Thread( ThreadFunction );
      // The name makes this thread easy to identify when debugging.
      m_refThread.Name = "BusyBox";
      // A background thread does not keep the process alive while the busy box is still open.
      m_refThread.IsBackground = true;

      // thread starten
      m_refThread.Start( );
    }

    /// <summary>
    /// Methode für die Ausführung des Threads.
    /// </summary>
    private void ThreadFunction( )
    {
      // If a close was requested before the thread got here, the dialog is never shown.
      if( m_refBusyBarControl == null || m_Closing == true )
        return;

      if( m_refBusyBarControl != null && m_refBusyBarControl.Disposing == false )
      {
        // Start der Anzeige
        m_refBusyBarControl.Start( );

        try
        {
          // Aufbereitung des Fensters in eigenem Thread, Methode blockiert solange dieses geoeffnet ist
          ShowDialog( );
        }
        catch( Exception )
        {
        }
        finally
        {
          // Aufräumen
          try
          {
          }
          finally
          {
            // Runs even if ShowDialog throws. The inner finally resets m_Started even if stopping
            // the bar throws.
            try
            {
              m_refBusyBarControl.Stop( );
            }
            finally
            {
              m_Started = false;
            }
          }
        }
      }
    }
    #endregion Methods

    #region Dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Guards against repeated Dispose calls, so the components and base.Dispose are released
      // only once.
      if( !m_Disposed )
      {
        if( disposing && components != null )
        {
          components.Dispose( );
        }
        base.Dispose( disposing );
        m_Disposed = true;
      }
    }

    #endregion Dispose

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent( )
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( BusyBox ) );
      this.gboxSplit = new System.Windows.Forms.GroupBox();
      this.btnCancel = new System.Windows.Forms.Button();
      this.rtxtMessage = new System.Windows.Forms.RichTextBox();
      this.pnlBusyBar = new System.Windows.Forms.Panel();
      this.SuspendLayout();
      // 
      // gboxSplit
      // 
      resources.ApplyResources(this.gboxSplit, "gboxSplit");
      this.gboxSplit.Name = "gboxSplit";
      this.gboxSplit.TabStop = false;
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // rtxtMessage
      // 
      this.rtxtMessage.AutoWordSelection = true;
      this.rtxtMessage.BackColor = System.Drawing.SystemColors.Control;
      this.rtxtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
      resources.ApplyResources(this.rtxtMessage, "rtxtMessage");
      this.rtxtMessage.Name = "rtxtMessage";
      this.rtxtMessage.ReadOnly = true;
      this.rtxtMessage.TabStop = false;
      // 
      // pnlBusyBar
      // 
      resources.ApplyResources(this.pnlBusyBar, "pnlBusyBar");
      this.pnlBusyBar.Name = "pnlBusyBar";
      // 
      // BusyBox
      // 
      this.AcceptButton = this.btnCancel;
      resources.ApplyResources(this, "$this");
      this.BackColor = System.Drawing.SystemColors.Control;
      this.CancelButton = this.btnCancel;
      this.ControlBox = false;
      this.Controls.Add(this.rtxtMessage);
      this.Controls.Add(this.pnlBusyBar);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.gboxSplit);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "BusyBox";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.Deactivate += new System.EventHandler(this.BusyBox_Deactivate);
      this.Load += new System.EventHandler(this.BusyBox_Load);
      this.Move += new System.EventHandler(this.BusyBox_Move);
      this.Resize += new System.EventHandler(this.BusyBox_Resize);
      this.ResumeLayout(false);
    }

    #endregion Windows Form Designer generated code

    #region Handling

    /// <summary>
    /// Performs the work of setting the size and layout of the controls within the container, when a resize occurred.
    /// </summary>
    void ResizeHandler( )
    {
      // The layout follows btnCancel.Visible, which the Initialize methods set.
      if( btnCancel.Visible )
      {
        ResizeWithCancel( );
        return;
      }
      ResizeNoCancel( );
    }

    /// <summary>
    /// Performs the work of setting the size and layout of the controls within the container, when a resize occurred.
    /// </summary>
    void ResizeNoCancel( )
    {
      // the surrounding panel
      pnlBusyBar.Left = 8;
      pnlBusyBar.Width = ClientSize.Width - 16;
      // 8 px side margins and a 9 px bottom margin, with the message filling the space above the
      // bar. Example: client 300 x 100 and a 20 px bar give bar top 71, width 284, and a message
      // height of 63.
      pnlBusyBar.Top = ClientSize.Height - 9 - pnlBusyBar.Height;

      // adjust the inner height and width
      rtxtMessage.Left = 8;
      rtxtMessage.Top = 8;
      rtxtMessage.Width = pnlBusyBar.Width;
      rtxtMessage.Height = pnlBusyBar.Top - 8;
    }

    /// <summary>
    /// Performs the work of setting the size and layout of the controls within the container, when a resize occurred.
    /// </summary>
    void ResizeWithCancel( )
    {
      // the cancel button
      btnCancel.Left = ClientSize.Width - 7 - btnCancel.Width;
      btnCancel.Top = ClientSize.Height - 9 - btnCancel.Height;

      // the surrounding group box
      gboxSplit.Left = -8;
      // Starting at -8 and spanning the full window width puts the group box's left and right
      // borders outside the client area.
      gboxSplit.Width = Width + 8;
      gboxSplit.Top = btnCancel.Top - 8;

      // the surrounding panel
      pnlBusyBar.Top = gboxSplit.Top - 8 - pnlBusyBar.Height;
      pnlBusyBar.Left = 8;
      pnlBusyBar.Width = ClientSize.Width - 16;

      // adjust the inner height and width
      rtxtMessage.Left = pnlBusyBar.Left;
      rtxtMessage.Top = 8;
      rtxtMessage.Width = pnlBusyBar.Width;
      rtxtMessage.Height = pnlBusyBar.Top - 8;
    }

    /// <summary>
    /// The button's DialogResult is Cancel, so after this handler the modal dialog also closes.
    /// </summary>
    private void btnCancel_Click( object sender, EventArgs e )
    {
      BusyInterrupted( );
    }

    void BusyBox_Load( object sender, EventArgs e )
    {
      // Groesse kurz veraendern, damit das Layout neu berechnet wird.
      Size = new Size( Width + 1, Height + 1 );
      // The net size is unchanged. The two changes raise Resize, which runs the layout for the
      // final size.
      Size = new Size( Width - 1, Height - 1 );

      // Lets CloseBusyBox stop waiting. It is set here, once the window handle exists, so that its
      // Close is queued to this thread and not lost on a form that has no window yet.
      m_Started = true;
    }

    /// <summary>
    /// Reaction when the size of the container is altered.
    /// </summary>
    /// <param name="sender">
    /// since the method is also used as an event handler,
    /// this identifies the sender of the event
    /// </param>
    /// <param name="e">
    /// event handler instance
    /// </param>
    private void BusyBox_Resize( object sender, EventArgs e )
    {
      // adjust the layout
      ResizeHandler( );

      // Information Master about change.
      FireRepaintParent( );
    }

    /// <summary>
    /// Reaction when the position of the container is altered.
    /// </summary>
    /// <param name="sender">
    /// since the method is also used as an event handler,
    /// this identifies the sender of the event
    /// </param>
    /// <param name="e">
    /// event handler instance
    /// </param>
    private void BusyBox_Move( object sender, EventArgs e )
    {
      // Information Master about change.
      FireRepaintParent( );
    }

    /// <summary>
    /// Reaction when the container is deactivated.
    /// </summary>
    /// <param name="sender">
    /// since the method is also used as an event handler,
    /// this identifies the sender of the event
    /// </param>
    /// <param name="e">
    /// event handler instance
    /// </param>
    private void BusyBox_Deactivate( object sender, EventArgs e )
    {
      // activate again
      Activate( );
    }

    /// <summary>
    /// Hilfsfunktion um die OnRepaintParent zu starten.
    /// </summary>
    private void FireRepaintParent( )
    {
      // Alle in die Liste eingetragenen Steuerelemente der Reihe nach benachrichtigen.
      if( OnRepaintParent != null )
        OnRepaintParent( this, new EventArgs( ) );
    }

    #endregion Handling
  }
}
