#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using QuateTo.Controls;
using QuateTo.Tools;

#endregion

namespace QuateTo.Controls
{
  /// <summary>
  /// Zentrale Klasse für die Darstellung von Benachrichtigungen mittels <see cref="CommonBox"/>.
  /// </summary>
  public class Messages : IMessages
  {
    #region Variablen und Properties

    /// <summary>
    /// Message Stack zum Sammeln der allgeimeinen Meldungen, welche über die Instanz geschickt wurden.
    /// </summary>
    protected IMessageStack messageStack;

    #endregion Variablen und Properties

    #region Constructor

    /// <summary>
    /// Konstruktor mit Parametern.
    /// </summary>
    /// <param name="parent">
    /// Das Parentfenster welches als Besitzer der Dialogmeldung dienen soll.
    /// </param>
    /// <param name="title">
    /// Der Titel für benutzerdefinierte Prompts.
    /// </param>
    /// <param name="icon">
    /// Ein benutzerdefiniertes Icon für das Prompt.
    /// </param>
    public Messages( IWin32Window parent, string title, Icon icon )
    {
      // This instance gets its own stack. The other constructor shares the caller's stack instead.
      messageStack = new MessageStack( );

      // Both constructors start with display on. Setting ShowMessages to false lets messages
      // collect on the stack until they are shown later.
      ShowMessages = true;

      // Parent, title and icon go to CommonBox through a static call and are not kept in this
      // instance.
      CommonBox.ConfigureGlobalSettings( parent, title, icon );
    }

    /// <summary>
    /// Konstruktor mit Parametern.
    /// </summary>
    /// <param name="parent">
    /// Das Parentfenster welches als Besitzer der Dialogmeldung dienen soll.
    /// </param>
    /// <param name="title">
    /// Der Titel für benutzerdefinierte Prompts.
    /// </param>
    /// <param name="icon">
    /// Ein benutzerdefiniertes Icon für das Prompt.
    /// </param>
    public Messages( IMessageStack stack, IWin32Window parent, string title, Icon icon )
    {
      // stack must not be null, because every Add, Count and indexer access in this class
      // dereferences it.
      messageStack = stack;

      ShowMessages = true;

      CommonBox.ConfigureGlobalSettings( parent, title, icon );
    }

    #endregion Constructor

    #region IMessages

    /// <summary>
    /// Schalter, ob Meldungen ueberhaupt angezeigt werden sollen.
    /// </summary>
    public bool ShowMessages
    {
      get;
      set;
    }

    /// <summary>
    /// Message Stack zum Sammeln der letzten Meldungen.
    /// </summary>
    public IMessageStack Stack
    {
      get
      {
        return messageStack;
      }
    }

    /// <summary>
    /// Zeigt die auf dem Message Stack abgelegten Meldungen, falls ShowMessage
    /// nicht true ist, werden die Meldungen nicht angezeigt und verbleiben auf dem Stack.
    /// </summary>
    public void ShowStack( )
    {
      // Shows only what is already queued. Does nothing if the stack is empty or ShowMessages is
      // false.
      ShowMessageInternal( );
    }

    /// <summary>
    /// Zeigt eine Information an.
    /// </summary>
    /// <param name="message">
    /// Die auszugebende Nachricht.
    /// </param>
    public void Information( string message )
    {
      // Die Exception wird unmittelbar am MessageStack abgelegt, falls hierauf vorher
      // Meldungen geschrieben wurden, so sind diese auch auszugeben.
      messageStack.Add(  MessageLevel.Information, message );

      // Every Information, Warning and Error call adds an entry and then tries to show it. With
      // ShowMessages false the entry stays queued and later appears as a detail under the next
      // message that is shown.
      ShowMessageInternal( );
    }

    /// <summary>
    /// Zeigt eine Information an.
    /// </summary>
    /// <param name="format">
    /// Die auszugebende Nachricht als 'format', siehe <see cref="string.Format"/>.
    /// </param>
    /// <param name="values">
    /// Die Werte der Formatspezifikation, siehe <see cref="string.Format"/>.
    /// </param> 
    public void Information( string format, params object[] values )
    {
      // Die Exception wird unmittelbar am MessageStack abgelegt, falls hierauf vorher
      // Meldungen geschrieben wurden, so sind diese auch auszugeben.
      messageStack.Add(  MessageLevel.Information, format, values );

      // The format is passed on to the stack unformatted, together with its values.
      ShowMessageInternal( );
    }

    /// <summary>
    /// Zeigt eine Information an.
    /// </summary>
    /// <param name="e">
    /// Die auszugebende Exception.
    /// </param>
    public void Information( Exception e )
    {
      // Die Exception wird unmittelbar am MessageStack abgelegt, falls hierauf vorher
      // Meldungen geschrieben wurden, so sind diese auch auszugeben.
      messageStack.Add(  MessageLevel.Information, e.Message );

      // e must not be null, because e.Message is read before anything is queued.
      ShowMessageInternal( );
    }

    /// <summary>
    /// Zeigt eine Information mit der Meldung aus einer aufgetretenen
    /// Exception an.
    /// </summary>
    /// <param name="message">
    /// Die auszugebende Meldung.
    /// </param>
    /// <param name="e">
    /// Die auszugebende Exception.
    /// </param>
    public void Information( string message, Exception e )
    {
      // Die Exception wird unmittelbar am MessageStack abgelegt, falls hierauf vorher
      // Meldungen geschrieben wurden, so sind diese auch auszugeben.
      messageStack.Add(  MessageLevel.Information, e.StackTrace );
      // Order matters: the entry added last becomes the headline and earlier ones become details.
      // Here message is the headline, and the exception text and stack trace appear below it.
      messageStack.Add(  MessageLevel.Information, e.Message );
      messageStack.Add(  MessageLevel.Information, message );

      ShowMessageInternal( );
    }

    /// <summary>
    /// Zeigt eine Warnung an.
    /// </summary>
    /// <param name="message">
    /// Die auszugebende Nachricht.
    /// </param>
    public void Warning( string message )
    {
      // Die Exception wird unmittelbar am MessageStack abgelegt, falls hierauf vorher
      // Meldungen geschrieben wurden, so sind diese auch auszugeben.
      messageStack.Add(  MessageLevel.Warning, message );

      ShowMessageInternal( );
    }

    /// <summary>
    /// Zeigt eine Warnung an.
    /// </summary>
    /// <param name="format">
    /// Die auszugebende Nachricht als 'format', siehe <see cref="string.Format"/>.
    /// </param>
    /// <param name="values">
    /// Die Werte der Formatspezifikation, siehe <see cref="string.Format"/>.
    /// </param> 
    public void Warning( string format, params object[] values )
    {
      // Die Exception wird unmittelbar am MessageStack abgelegt, falls hierauf vorher
      // Meldungen geschrieben wurden, so sind diese auch auszugeben.
      messageStack.Add(  MessageLevel.Warning, format, values );

      ShowMessageInternal( );
    }

    /// <summary>
    /// Zeigt eine Warnung an.
    /// </summary>
    /// <param name="e">
    /// Die auszugebende Exception.
    /// </param>
    public void Warning( Exception e )
    {
      // Die Exception wird unmittelbar am MessageStack abgelegt, falls hierauf vorher
      // Meldungen geschrieben wurden, so sind diese auch auszugeben.
      messageStack.Add(  MessageLevel.Warning, e.Message );

      ShowMessageInternal( );
    }

    /// <summary>
    /// Zeigt eine Warnung mit der Meldung aus einer aufgetretenen
    /// Exception an.
    /// </summary>
    /// <param name="message">
    /// Die auszugebende Meldung.
    /// </param>
    /// <param name="e">
    /// Die auszugebende Exception.
    /// </param>
    public void Warning( string message, Exception e )
    {
      // Die Exception wird unmittelbar am MessageStack abgelegt, falls hierauf vorher
      // Meldungen geschrieben wurden, so sind diese auch auszugeben.
      messageStack.Add(  MessageLevel.Warning, e.Message );
      // message is added last, so it becomes the headline and e.Message becomes a detail.
      messageStack.Add(  MessageLevel.Warning, message );

      ShowMessageInternal( );
    }

    /// <summary>
    /// Zeigt einen Fehler an.
    /// </summary>
    /// <param name="message">
    /// Die auszugebende Nachricht.
    /// </param>
    public void Error( string message )
    {
      // Die Exception wird unmittelbar am MessageStack abgelegt, falls hierauf vorher
      // Meldungen geschrieben wurden, so sind diese auch auszugeben.
      messageStack.Add(  MessageLevel.Error, message );

      ShowMessageInternal( );
    }

    /// <summary>
    /// Zeigt einen Fehler an.
    /// </summary>
    /// <param name="format">
    /// Die auszugebende Nachricht als 'format', siehe <see cref="string.Format"/>.
    /// </param>
    /// <param name="values">
    /// Die Werte der Formatspezifikation, siehe <see cref="string.Format"/>.
    /// </param> 
    public void Error( string format, params object[] values )
    {
      // Die Exception wird unmittelbar am MessageStack abgelegt, falls hierauf vorher
      // Meldungen geschrieben wurden, so sind diese auch auszugeben.
      messageStack.Add(  MessageLevel.Error, format, values );

      ShowMessageInternal( );
    }

    /// <summary>
    /// Zeigt einen Fehler an.
    /// </summary>
    /// <param name="e">
    /// Die auszugebende Exception.
    /// </param>
    public void Error( Exception e )
    {
      // Die Exception wird unmittelbar am MessageStack abgelegt, falls hierauf vorher
      // Meldungen geschrieben wurden, so sind diese auch auszugeben.
      messageStack.Add(  MessageLevel.Error, e.Message );

      ShowMessageInternal( );
    }

    /// <summary>
    /// Zeigt einen Fehler mit der Meldung aus einer aufgetretenen
    /// Exception an.
    /// </summary>
    /// <param name="message">
    /// Die auszugebende Meldung.
    /// </param>
    /// <param name="e">
    /// Die auszugebende Exception.
    /// </param>
    public void Error( string message, Exception e )
    {
      // Die Exception wird unmittelbar am MessageStack abgelegt, falls hierauf vorher
      // Meldungen geschrieben wurden, so sind diese auch auszugeben.
      messageStack.Add(  MessageLevel.Error, e.Message );
      // message is added last, so it becomes the headline and e.Message becomes a detail.
      messageStack.Add(  MessageLevel.Error, message );

      ShowMessageInternal( );
    }

    /// <summary>
    /// Zeigt eine Frage an.
    /// </summary>
    /// <param name="question">
    /// Die Frage.
    /// </param>
    /// <returns>
    /// Das Ergebnis der Frage.
    /// </returns>
    public QuestionResult Question( string question )
    {
      // A throwaway value. With showRepeat false no repeat option is offered, so it stays false.
      bool repeatValue = false;
      return ShowQuestionInternal( QuestionButtons.YesNo, question, null, false, ref repeatValue );
    }

    /// <summary>
    /// Zeigt eine Frage an.
    /// </summary>
    /// <param name="format">
    /// Die auszugebende Nachricht als 'format', siehe <see cref="string.Format"/>.
    /// </param>
    /// <param name="values">
    /// Die Werte der Formatspezifikation, siehe <see cref="string.Format"/>.
    /// </param>
    /// <returns>
    /// Das Ergebnis der Frage.
    /// </returns>
    public QuestionResult Question( string format, params object[] values )
    {
      bool repeatValue = false;
      // string.Format runs before any check of ShowMessages. A malformed format or missing values
      // throws FormatException even when questions are suppressed.
      return ShowQuestionInternal( QuestionButtons.YesNo, string.Format( format, values ), null, false, ref repeatValue );
    }

    /// <summary>
    /// Zeigt eine Frage an.
    /// </summary>
    /// <param name="buttons">
    /// Die zu benutzenden Buttons.
    /// </param>
    /// <param name="question">
    /// Die Frage.
    /// </param>
    /// <returns>
    /// Das Ergebnis der Frage.
    /// </returns>
    public QuestionResult Question( QuestionButtons buttons, string question )
    {
      bool repeatValue = false;
      return ShowQuestionInternal( buttons, question, null, false, ref repeatValue );
    }

    /// <summary>
    /// Zeigt eine Frage an.
    /// </summary>
    /// <param name="buttons">
    /// Die zu benutzenden Buttons.
    /// </param>
    /// <param name="format">
    /// Die auszugebende Nachricht als 'format', siehe <see cref="string.Format"/>.
    /// </param>
    /// <param name="values">
    /// Die Werte der Formatspezifikation, siehe <see cref="string.Format"/>.
    /// </param>
    /// <returns>
    /// Das Ergebnis der Frage.
    /// </returns>
    public QuestionResult Question( QuestionButtons buttons, string format, params object[] values )
    {
      bool repeatValue = false;
      return ShowQuestionInternal( buttons, string.Format( format, values ), null, false, ref repeatValue );
    }

    /// <summary>
    /// Zeigt eine Frage an.
    /// </summary>
    /// <param name="buttons">
    /// Die zu benutzenden Buttons.
    /// </param>
    /// <param name="question">
    /// Die Frage.
    /// </param>
    /// <param name="repeatMessage">
    /// Gibt an, ob der Anwender auf diese Frage nie wiederholen möchte.
    /// </param>
    /// <returns>
    /// Das Ergebnis der Frage.
    /// </returns>
    public QuestionResult Question( QuestionButtons buttons, string question, ref bool repeatMessage )
    {
      // repeatMessage is both input and output. It is handed by ref to CommonBox, which may change
      // it.
      return ShowQuestionInternal( buttons, question, null, true, ref repeatMessage );
    }

    /// <summary>
    /// Zeigt eine Frage an.
    /// </summary>
    /// <param name="buttons">
    /// Die zu benutzenden Buttons.
    /// </param>
    /// <param name="format">
    /// Die auszugebende Nachricht als 'format', siehe <see cref="string.Format"/>.
    /// </param>
    /// <param name="repeatMessage">
    /// Gibt an, ob der Anwender auf diese Frage nie wiederholen möchte.
    /// </param>
    /// <param name="values">
    /// Die Werte der Formatspezifikation, siehe <see cref="string.Format"/>.
    /// </param>
    /// <returns>
    /// Das Ergebnis der Frage.
    /// </returns>
    public QuestionResult Question( QuestionButtons buttons, string format, ref bool repeatMessage, params object[] values )
    {
      // The ref parameter has to come before params, so the values follow it in the call.
      return ShowQuestionInternal( buttons, string.Format( format, values ), null, true, ref repeatMessage );
    }

    /// <summary>
    /// Zeigt eine Frage an.
    /// </summary>
    /// <param name="buttons">
    /// Die zu benutzenden Buttons.
    /// </param>
    /// <param name="question">
    /// Die Frage.
    /// </param>
    /// <param name="details">
    /// Die Details, welche unter der Frage angezeigt werden.
    /// </param>
    /// <returns>
    /// Das Ergebnis der Frage.
    /// </returns>
    public QuestionResult Question( QuestionButtons buttons, string question, string[] details )
    {
      bool repeatValue = false;
      return ShowQuestionInternal( buttons, question, details, false, ref repeatValue );
    }

    /// <summary>
    /// Zeigt eine Frage an.
    /// </summary>
    /// <param name="buttons">
    /// Die zu benutzenden Buttons.
    /// </param>
    /// <param name="question">
    /// Die Frage.
    /// </param>
    /// <param name="details">
    /// Die Details, welche unter der Frage angezeigt werden.
    /// </param>
    /// <param name="repeatMessage">
    /// Gibt an, ob der Anwender auf diese Frage nie wiederholen möchte.
    /// </param>
    /// <returns>
    /// Das Ergebnis der Frage.
    /// </returns>
    public QuestionResult Question( QuestionButtons buttons, string question, string[] details, ref bool repeatMessage )
    {
      return ShowQuestionInternal( buttons, question, details, true, ref repeatMessage );
    }

    #endregion IMessages

    #region Protected methods

    /// <summary>
    /// Anzeige einer Meldung.
    /// </summary>
    protected virtual void ShowMessageInternal( )
    {
      // Da die Message offensichtlich nicht angeziegt werden sollen, brauchen
      // wir uns auch nicht weiter mit ihnen zu beschäftigen und können unmittelbar
      // abbrechen.
      if( messageStack.Count == 0 || !ShowMessages )
        return;

      // Das Level, der darzustellenden Message feststellen.
      MessageLevel level = messageStack[ messageStack.Count - 1 ].Level;

      // Falls vorhanden, die Message entfernen und darstellen.
      string message = messageStack[ messageStack.Count - 1 ].Text;
      // The level and headline come from the newest entry, read at index Count - 1. All older
      // entries become details. Example: entries A, B, C give message C and details [A, B]. Any
      // level other than Information or Warning is shown as critical.
      string[] details = new string[ messageStack.Count - 1 ];
      int index = 0;
      foreach( IMessage msg in messageStack )
      {
        // The loop stops before the last enumerated entry. This keeps the details array, sized
        // Count - 1, in bounds, and assumes enumeration yields the newest entry last.
        if( index == messageStack.Count - 1 )
          break;
        details[ index++ ] = msg.Text;
      }

      // Stack leeren.
      messageStack.Clear( );

      // Anzeige der Message.
      if( level == MessageLevel.Information )
        CommonBox.ShowInfo( message, details, CommonBoxButtons.OK );
      else if( level == MessageLevel.Warning )
        CommonBox.ShowWarning( message, details, CommonBoxButtons.OK );
      else
        CommonBox.ShowCritical( message, details, CommonBoxButtons.OK );
    }

    /// <summary>
    /// Anzeige einer Question.
    /// </summary>
    /// <param name="question">
    /// Die anzuzeigende Frage.
    /// </param>
    /// <param name="buttons">
    /// Die anzuzeigenden Buttons.
    /// </param>
    /// <param name="details">
    /// Die Details, welche unter der Frage angezeigt werden.
    /// </param>
    /// <param name="showRepeat">
    /// Gibt an, ob der Anwender auf diese Frage nie wiederholen möchte angezeigt werden soll.
    /// </param>
    /// <param name="repeatValue">
    /// Gibt an, ob der Anwender auf diese Frage nie wiederholen möchte.
    /// </param>
    /// <returns>
    /// Eine QuestionResult welche das Ergebnis der Abfrage anzeigt.
    /// </returns>
    protected virtual QuestionResult ShowQuestionInternal( QuestionButtons buttons, string question, string[] details, bool showRepeat, ref bool repeatValue )
    {
      // Suppressed questions answer Cancel without asking. Callers must handle Cancel even when
      // they asked for YesNo or Ok.
      if( !ShowMessages )
        return QuestionResult.Cancel;

      // Any QuestionButtons value not listed below falls back to YesNo.
      CommonBoxButtons commonButtons = CommonBoxButtons.YesNo;
      switch( buttons )
      {
        case QuestionButtons.YesNo:
          commonButtons = CommonBoxButtons.YesNo;
          break;

        case QuestionButtons.YesNoCancel:
          commonButtons = CommonBoxButtons.YesNoCancel;
          break;

        case QuestionButtons.OkCancel:
          commonButtons = CommonBoxButtons.OKCancel;
          break;

        case QuestionButtons.DeleteKeep:
          commonButtons = CommonBoxButtons.DeleteKeep;
          break;

        case QuestionButtons.DeleteKeepCancel:
          commonButtons = CommonBoxButtons.DeleteKeepCancel;
          break;

        case QuestionButtons.Ok:
          commonButtons = CommonBoxButtons.OK;
          break;

        case QuestionButtons.RetryCancel:
          commonButtons = CommonBoxButtons.RetryCancel;
          break;
      }

      CommonBoxResult result;
      // Only null selects the variant without details. An empty array still takes the details
      // path.
      if( details != null )
      {
        // Questions are always shown with ShowInfo, whatever buttons are used.
        if( showRepeat )
          result = CommonBox.ShowInfo( question, details, commonButtons, ref repeatValue );
        else
          result = CommonBox.ShowInfo( question, details, commonButtons );
      }
      else
      {
        if( showRepeat )
          result = CommonBox.ShowInfo( question, commonButtons, ref repeatValue );
        else
          result = CommonBox.ShowInfo( question, commonButtons );
      }

      // Delete maps to Yes and Keep maps to No. Cancel, Abort, Ignore, None and any unlisted
      // result all end as QuestionResult.Cancel.
      switch( result )
      {
        case CommonBoxResult.OK:
          return QuestionResult.Ok;

        case CommonBoxResult.Yes:
        case CommonBoxResult.Delete:
          return QuestionResult.Yes;

        case CommonBoxResult.No:
        case CommonBoxResult.Keep:
          return QuestionResult.No;

        case CommonBoxResult.Retry:
          return QuestionResult.Retry;
      }
      return QuestionResult.Cancel;
    }
    #endregion Protected methods
  }
}
