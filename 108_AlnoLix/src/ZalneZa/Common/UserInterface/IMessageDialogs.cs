namespace ZalneZa.Common.UserInterface {
    using System;

    using ZalneZa.Common.UserInterface.Forms;

    /// <summary>Represents the service for asking questions by showing dialogs.</summary>
    public interface IMessageDialogs {
        /// <summary>Whether the dialogs should be displayed to the user</summary>
        bool ShowDialogs { get; set; }

        /// <summary>Shows the specified exception and its inner exceptions</summary>
        void Error(Exception e);
        /// <summary>Shows the specified error message</summary>
        void Error(string message);
        /// <summary>Shows the specified error message and given exception</summary>
        void Error(string message, Exception e);
        /// <summary>Shows the formatted error message</summary>
        void Error(string format, params object[] values);

        /// <summary>Shows the specified warning message</summary>
        void Warning(string message);
        /// <summary>Shows the formatted warning message</summary>
        void Warning(string format, params object[] values);

        /// <summary>Shows the specified information message</summary>
        void Information(string message);
        /// <summary>Shows the formatted information message</summary>
        void Information(string format, params object[] values);

        /// <summary>Shows the specified information message with the opportunity to not repeat this message</summary>
        /// <param name="repeatMessage">Whether the message should be repeated or not (it becomes false if the message was not repeated)</param>
        /// <param name="message">The message</param>
        void Information(ref bool repeatMessage, string message);
        /// <summary>Shows the formatted information message with the opportunity to not repeat this message</summary>
        /// <param name="repeatMessage">Whether the message should be repeated or not (it becomes false if the message was not repeated)</param>
        /// <param name="format">The message text</param>
        /// <param name="values">The values of function parameters</param>
        void Information(ref bool repeatMessage, string format, params object[] values);

        /// <summary>Shows the specified question</summary>
        QuestionResult Question(string question);
        /// <summary>Shows the formatted question</summary>
        QuestionResult Question(string format, params object[] values);
        /// <summary>Shows the specified question with specified buttons to set</summary>
        QuestionResult Question(QuestionButtons buttons, string question);
        /// <summary>Shows the formatted question with specified buttons to set</summary>
        QuestionResult Question(QuestionButtons buttons, string format, params object[] values);
        /// <summary>Shows the specified question with the oppurtunity to not repeat it in further questions with specified buttons to set</summary>
        /// <param name="buttons">The buttons to set in the question</param>
        /// <param name="repeatMessage">Whether the question should be repeated or not (it becomes false if the question was different from previously answered)</param>
        /// <param name="question">The text of message to show</param>
        QuestionResult Question(QuestionButtons buttons, ref bool repeatMessage, string question);
        /// <summary>Shows the formatted question with the oppurtunity to not repeat it in further questions with specified buttons to set</summary>
        /// <param name="buttons">The buttons to set in the question</param>
        /// <param name="repeatMessage">Whether the question should be repeated or not (it becomes false if the question was different from previously answered)</param>
        /// <param name="format">The question text</param>
        /// <param name="values">The values of function parameters</param>
        QuestionResult Question(QuestionButtons buttons, ref bool repeatMessage, string format, params object[] values);

        /// <summary>Shows all stored messages</summary>
        void Show();
    }
}
