/*
 * Adapts the shared message dialogs to the application type. In a Scripting application no dialog
 * is shown: queued messages are thrown away and every question is answered No. Other application
 * types get the base behaviour unchanged.
 */
namespace EltaNor.Common
{
    using System;
    using System.Windows.Forms;

    using QuateTo.Controls;



    internal class ApplicationMessages : Messages, IApplicationMessages
    {
        public ApplicationMessages(ApplicationContext context)
            : base(context.MessageStack, context.MainWindow, context.ApplicationInfo.LongName, context.ApplicationResources.Icon)
        {
            this.info = context.ApplicationInfo;
        }

        protected override void ShowMessageInternal()
        {
            if (this.info.Type == ApplicationType.Scripting)
            {
                // Clearing the stack drops the pending messages without showing them, so they do
                // not build up across calls.
                this.Stack.Clear();
            }
            else
            {
                base.ShowMessageInternal();
            }
        }

        protected override QuestionResult ShowQuestionInternal(QuestionButtons buttons, string question, string[] details, bool showRepeat, ref bool repeatValue)
        {
            if(this.info.Type == ApplicationType.Scripting)
            {
                // Answering No returns the negative choice without waiting for a user, and leaves
                // repeatValue unchanged.
                return QuestionResult.No;
            }
            else
            {
                return base.ShowQuestionInternal(buttons, question, details, showRepeat, ref repeatValue);
            }
        }

        private IApplicationInfo info;
    }
}
