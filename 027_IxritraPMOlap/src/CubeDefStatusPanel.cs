using System;

namespace Ixritra.PM.Olap
{
  /// <summary>
  /// Defines the method definition of an event handler for the StatusSteps event.
  /// </summary>
  public delegate void StatusStepsEventHandler(object sender, StatusStepsEventArgs e);
  /// <summary>
  /// Defines the method definition of an event handler for the Status event.
  /// </summary>
  public delegate void StatusEventHandler(object sender, StatusEventArgs e);

  /// <summary>
  /// Defines what type of status message is being passed
  /// </summary>
  public enum StatusStepState
  {
	/// <summary>
	/// Informational message (mostly for controlling progressbars) 
	/// about the major process being done generally in a client tool such as
	/// CubeBuilder for Analysis Services, Strategy Management, Planning, etc.
	/// </summary>
	Update,

	/// <summary>
	/// Informational about minor steps (success or failure) that may occur
	/// during the client tools process, which may need to be logged but
	/// are not considered breaking.
	/// </summary>
	Complete,

	/// <summary>
	/// Informational about progress that occurs during significant steps that
	/// occur during a major client process, but which do not control progress bar views.
	/// </summary>
	Progress,
	Succeeded,
	Unknown,
	Completed = Complete,
	InProgress = Progress
  }

  /// <summary>
  /// Describes the severity of Status messages
  /// </summary>
  public enum StatusStepSeverity
  {
	/// <summary>
	/// Progress message indicating a significant step that occurs during client tool processes,
	/// that should be treated as a major break during the client processing
	/// </summary>
	Info,

	/// <summary>
	/// Signifies that some bit of client process has occurred which the
	/// client tool may work around, but may indicate a problem.
	/// No need to batch system for this, but a log entry is required.
	/// </summary>
	Warning,

	/// <summary>
	/// Should always be followed by a status code of Warning.
	/// Signifies that the model or other file was incorrectly configured.
	/// Such a files should abort their processes at this point.
	/// </summary>
	Error,
	NotApplicable,
	Unknown,
	Information = Info
  }

  /// <summary>
  /// Event arguments for Status event.
  /// </summary>
  public class StatusEventArgs : System.EventArgs
  {
	private string _stepName;
	private string _message;
	private StatusStepSeverity _severity;
	/// <summary>
	/// Complete is only the field default; both constructors overwrite it with the state passed in.
	/// </summary>
	private StatusStepState _state = StatusStepState.Complete;
	private int _progressValue;
	private string _progressText;
	/// <summary>
	/// Cancel is not a constructor parameter, so it starts false and only a handler can set it.
	/// </summary>
	private bool _cancel;

	/// <summary>
	/// Create a new StatusEventArgs with null progress values
	/// </summary>
	/// <param name="stepName">the step being executed</param>
	/// <param name="message">the information or error message</param>
	/// <param name="severity">the severity of the message/event</param>
	/// <param name="state">the state of the step with regards to messages and progress</param>
	public StatusEventArgs(string stepName, string message)
	  : this(stepName, message, StatusStepSeverity.Unknown, StatusStepState.Unknown)
	{
	}

	public StatusEventArgs(string stepName,
	  string message,
	  StatusStepSeverity severity,
	  StatusStepState state)
	  : this(stepName, message, severity, state, 0, null)
	{
	}

	/// <summary>
	/// Create a new StatusEventArgs with all parameters set
	/// </summary>
	/// <param name="stepName">the step being executed</param>
	/// <param name="message">the information or error message</param>
	/// <param name="severity">the severity of the message/event</param>
	/// <param name="state">the state of the step with regards to messages and progress</param>
	/// <param name="progressValue">the progress of the step</param>
	/// <param name="progressText">progress bar text message</param>
	public StatusEventArgs(string stepName,
	  string message,
	  StatusStepSeverity severity,
	  StatusStepState state,
	  int progressValue,
	  string progressText)
	{
	  _stepName = stepName;
	  _message = message;
	  _severity = severity;
	  _state = state;
	  _progressValue = progressValue;
	  _progressText = progressText;
	}

	/// <summary>
	/// Used for passing the current step being executed by the called server,
	/// so that default methods of the client don't need to be used.
	/// </summary>
	/// <value>The name of the step.</value>
	public string StepName
	{
	  get
	  {
		return _stepName;
	  }
	}

	/// <summary>
	/// Information or error description derived from the server.
	/// </summary>
	/// <value>The message.</value>
	public string Message
	{
	  get
	  {
		return _message;
	  }
	}

	/// <summary>
	/// Severity level of the status event
	/// </summary>
	/// <value>The severity.</value>
	public StatusStepSeverity Severity
	{
	  get
	  {
		return _severity;
	  }
	}

	/// <summary>
	/// State determines what to do with this status event
	/// </summary>
	/// <value>The state.</value>
	public StatusStepState State
	{
	  get
	  {
		return _state;
	  }
	}

	/// <summary>
	/// Number of steps create so far of total steps.  Used for increment the client's progress bar
	/// </summary>
	/// <value>The progress value.</value>
	public int ProgressValue
	{
	  get
	  {
		return _progressValue;
	  }
	}

	/// <summary>
	/// Text for a progress bar; the shorter constructor leaves it null and sets ProgressValue to 0.
	/// </summary>
	public string ProgressText
	{
	  get
	  {
		return _progressText;
	  }
	}

	/// <summary>
	/// Indicates whether or not a progress operation should be cancelled.
	/// </summary>
	/// <value><c>true</c> if cancelled; otherwise, <c>false</c>.</value>
	public bool Cancel
	{
	  get
	  {
		return (_cancel);
	  }
	  set
	  {
		_cancel = value;
	  }
	}
  }
}
