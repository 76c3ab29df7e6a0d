using QuateTo.Tools;

namespace QuateTo.Controls
{
    /// <summary>
    /// Message enum.
    /// </summary>
    public enum QuestionResult
    {
        /// <summary>
        /// These members have no explicit values, so their order sets the numbers: Yes is 0, Ok 1,
        /// No 2 and Cancel 3. Inserting or reordering members changes any stored or compared
        /// numeric result.
        /// </summary>
        Yes,
        Ok,
        No,
        Cancel,
        // The names the client forms (186) use.
        Retry,
        // The names the client's panes (169) use.
        Abort = Cancel
    }

    /// <summary>
    /// Specifies the buttons with which you want to display the message box.
    /// </summary>
    public enum QuestionButtons
    {
        /// <summary>
        /// Values are explicit, so new button sets can be added without shifting the existing
        /// numbers. Each set decides which QuestionResult values a Question call can return.
        /// </summary>
        YesNo = 0,
        YesNoCancel = 1,
        OkCancel = 2,
        DeleteKeep = 3,
        DeleteKeepCancel = 4,
        Ok = 5,
        // The names the client forms (186) use.
        RetryCancel = 6,
        // The names the client's panes (169) use.
        YesNoAbort = YesNoCancel
    }

    /// <summary>
    /// Provides a message loggin interface that is typically used by Forms or Controls. 
    /// </summary>
    public interface IMessages
    {
        /// <summary>
        /// Gets or sets a value indicationg whether the Question message box should be
        /// shown on occurence or just an information message should be written to the stack.
        /// </summary>
        bool ShowMessages { get; set; }

        /// <summary>
        /// Gets a message stack where all informations are stored.
        /// </summary>
        IMessageStack Stack { get; }

        /// <summary>
        /// Calls the message dialog to display the message stack.
        /// </summary>
        void ShowStack();

        /// <summary>
        /// Attaches a information message to the stack.
        /// </summary>
        /// <param name="message">Information message.</param>
        void Information(string message);
        /// <summary>
        ///  Attaches a information message to the stack.
        /// </summary>
        /// <param name="format">Format message.</param>
        /// <param name="values">Values to be formatted.</param>
        void Information(string format, params object[] values);
        ///<overloads>Attaches a information message to the stack.</overloads>
        ///<summary>
        /// <para>If a exception is passed the Message and StackTrace properties are used to fill the infomation.</para>
        ///</summary>
        ///<param name="e">Exception with detailed informations.</param>
        void Information(System.Exception e);
        ///<summary>
        /// <para>If a exception is passed the StackTrace property is used to fill the infomation.</para>
        ///</summary>
        ///<param name="message">Information message.</param>
        ///<param name="e">Exception with detailed informations.</param>
        void Information(string message, System.Exception e);
        /// <summary>
        /// Attaches a warning message to the stack.
        /// </summary>
        /// <param name="message">Warning message.</param>
        void Warning(string message);
        /// <summary>
        /// Attaches a warning message to the stack.
        /// </summary>
        /// <param name="format">Format message.</param>
        /// <param name="values">Values to be formatted.</param>
        void Warning(string format, params object[] values);
        ///<overloads>Attaches a warning message to the stack.</overloads>
        ///<summary>
        /// <para>If a exception is passed the Message and StackTrace properties are used to fill the warning.</para>
        ///</summary>
        ///<param name="e">Exception with detailed informations.</param>
        void Warning(System.Exception e);
        ///<summary>
        /// <para>If a exception is passed the StackTrace property is used to fill the warning.</para>
        ///</summary>
        ///<param name="message">Error message.</param>
        ///<param name="e">Exception with detailed informations.</param>
        void Warning(string message, System.Exception e);
        /// <summary>
        /// Attaches an error message to the stack.
        /// </summary>
        /// <param name="message">Error message.</param>
        void Error(string message);
        /// <summary>
        /// Attaches an error message to the stack.
        /// </summary>
        /// <param name="format">Format message.</param>
        /// <param name="values">Values to be formatted.</param>
        void Error(string format, params object[] values);
        ///<overloads>Attaches an error to the stack.</overloads>
        ///<summary>
        /// <para>If a exception is passed the Message and StackTrace properties are used to fill the error.</para>
        ///</summary>
        ///<param name="e">Exception with detailed informations.</param>
        void Error(System.Exception e);
        ///<summary>
        /// <para>If a exception is passed the StackTrace property is used to fill the error.</para>
        ///</summary>
        ///<param name="message">Error message.</param>
        ///<param name="e">Exception with detailed informations.</param>
        void Error(string message, System.Exception e);

        /// <summary>
        /// Attaches an yes/no question to the stack (YesNo defaultbutton).
        /// </summary>
        /// <param name="question">Question message.</param>
        QuestionResult Question(string question);
        /// <summary>
        /// Attaches an yes/no question to the stack (YesNo defaultbutton).
        /// </summary>
        /// <param name="format">Format message.</param>
        /// <param name="values">Values to be formatted.</param>
        QuestionResult Question(string format, params object[] values);
        /// <summary>
        /// Attaches an question withh stated buttons to the stack.
        /// </summary>
        /// <param name="buttons">Buttons that will be displayed on the QuestionDialog window.</param>
        /// <param name="question">Question message.</param>
        QuestionResult Question(QuestionButtons buttons, string question);
        /// <summary>
        /// Attaches an question withh stated buttons to the stack.
        /// </summary>
        /// <param name="buttons">Buttons that will be displayed on the QuestionDialog window.</param>
        /// <param name="format">Format message.</param>
        /// <param name="values">Values to be formatted.</param>
        QuestionResult Question(QuestionButtons buttons, string format, params object[] values);
        /// <summary>
        /// Attaches an question withh stated buttons to the stack.
        /// </summary>
        /// <param name="buttons">Buttons that will be displayed on the QuestionDialog window.</param>
        /// <param name="question">Question message.</param>
        /// <param name="repeatMessage">True if the messages will be attached to followed calls of the QuestionMethod.</param>
        QuestionResult Question(QuestionButtons buttons, string question, ref bool repeatMessage);
        /// <summary>
        /// Attaches an question withh stated buttons to the stack.
        /// </summary>
        /// <param name="buttons">Buttons that will be displayed on the QuestionDialog window.</param>
        /// <param name="format">Format message.</param>
        /// <param name="repeatMessage">True if the messages will be attached to followed calls of the QuestionMethod.</param>
        /// <param name="values">Values to be formatted.</param>
        QuestionResult Question(QuestionButtons buttons, string format, ref bool repeatMessage, params object[] values);
        /// <summary>
        /// Returns enhanced information about the cause of the question.
        /// </summary>
        /// <param name="buttons">Buttons that will be displayed on the QuestionDialog window.</param>
        /// <param name="question">Question message.</param>
        /// <param name="details">Enhanced informations</param>
        QuestionResult Question(QuestionButtons buttons, string question, string[] details);
        /// <summary>
        /// Attaches an question withh stated buttons to the stack.
        /// </summary>
        /// <param name="buttons">Buttons that will be displayed on the QuestionDialog window.</param>
        /// <param name="question">Question message.</param>
        /// <param name="details">Enhanced informations</param>
        /// <param name="repeatMessage">True if the messages will be attached to followed calls of the QuestionMethod.</param>
        QuestionResult Question(QuestionButtons buttons, string question, string[] details, ref bool repeatMessage);
    }
}
