/*
 * Carries a message-dialog request to OnMessageDialog handlers: the dialog type, whether the
 * default dialog is to be shown, a dialog result to use in its place, and whether cancel is
 * offered. Every value is set by the constructor and stays writable. A handler can therefore
 * change them on the args instance it receives.
 */
using System;
using System.Windows.Forms;

namespace AlnoLix.Controls {
  public class OnMessageDialogEventArgs : EventArgs {

    #region Variable
    private MessageDialogsTypes msgDialogType;
    private bool showDefaultDialog;
    /// <summary>
    /// Stored as given; nothing in this class links it to showDefaultDialog.
    /// </summary>
    private DialogResult customDialogResult;
    private bool isCancelPossibilityAvailable;

    #endregion

    #region Constructor
    public OnMessageDialogEventArgs(MessageDialogsTypes someMsgDialogType, bool someShowDefaultDialog, DialogResult someCustomDialogResult, bool someIsCancelPossibilityAvailable) {
      msgDialogType = someMsgDialogType;
      showDefaultDialog = someShowDefaultDialog;
      customDialogResult = someCustomDialogResult;
      isCancelPossibilityAvailable = someIsCancelPossibilityAvailable;
    }


    #endregion

    #region Properties
    public MessageDialogsTypes MessageDialogType { get { return msgDialogType; } set { msgDialogType = value; } }
    public bool ShowDefaultDialog { get { return showDefaultDialog; } set { showDefaultDialog = value; } }
    public DialogResult CustomDialogResult { get { return customDialogResult; } set { customDialogResult = value; } }
    public bool IsCancelPossibilityAvailable { get { return isCancelPossibilityAvailable; } set { isCancelPossibilityAvailable = value; } }
    #endregion
  }

  /// <summary>
  /// Event handler for message dialogs
  /// </summary>
  public delegate void OnMessageDialog(object sender, OnMessageDialogEventArgs e);

}
