/*
 * Sends Debug output and failed asserts to the logger as warnings for as long as an instance is
 * alive. The constructor empties Debug.Listeners and installs a nested TraceListener. That
 * listener passes every Fail, Write and WriteLine through one helper, which builds a single line
 * and logs it as a warning. Dispose detaches the listener again.
 */
using System.Text;
using System.Diagnostics;

namespace SolviTix.Repository.AdminTools
{
   using ZalneZa.Common.Console.Log;

   /// <summary>
   /// Replaces the debug listeners so that failed asserts are logged as warnings instead of showing a dialog.
   /// </summary>
   internal class AssertDialogDisabler : System.IDisposable
   {
      
      internal AssertDialogDisabler()
       {
               _traceListener = new MyTraceListener(this);
               // Clearing first removes every listener registered earlier, so the new listener is
               // the only one that receives Debug output.
               Debug.Listeners.Clear();
               Debug.Listeners.Add(_traceListener);
       }

      public void Dispose()
      {
         // Only the listener added by the constructor is removed here.
         Debug.Listeners.Remove(_traceListener);
      }

      class MyTraceListener : TraceListener
      {

         internal MyTraceListener(AssertDialogDisabler owner)
         {
            _owner = owner;
         }

         public override void Fail(string message, string detailMessage)
         {
            this.DoWrite("ASSERT FAIL", message, detailMessage);
         }

         public override void Fail(string message)
         {
            this.DoWrite("ASSERT FAIL", message, null);
         }

         public override void Write(string message)
         {
            this.DoWrite("ASSERT WRITE", message);
         }

         public override void WriteLine(string message)
         {
            this.DoWrite("ASSERT WRITE LINE", message);
         }

         private void DoWrite(string name, string message, string detailMessage = null)
         {
            // Braces are doubled and the result is passed as format argument {1}, which
            // AppendFormat does not parse, so 'a{b}' reaches the logger as 'a{{b}}'. The detail
            // text is left as it is.
            string messageFixed = message.Replace("{", "{{").Replace("}", "}}");
            StringBuilder writer = new StringBuilder();
            // Example: name "ASSERT FAIL", message "x" and detail "y" give "ASSERT FAIL: x : y".
            // Write and WriteLine pass no detail, so their line ends after the message.
            writer.AppendFormat("{0}: {1}{2}",
               name,
               messageFixed,
               detailMessage != null ? string.Format(" : {0}", detailMessage) : string.Empty);
            var logger = Logger.GetLogger(typeof(AssertDialogDisabler));
            logger.Warn(writer.ToString());
         }

         private readonly AssertDialogDisabler _owner;
      }

      private readonly MyTraceListener _traceListener;
   }
}
