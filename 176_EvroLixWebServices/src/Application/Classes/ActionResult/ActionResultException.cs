/*
 * Exception that carries only a message string, handed straight to the base Exception.
 */
using System;

namespace EvroLix.WebServices.Application.Classes.ActionResult
{
    public class ActionResultException : Exception
    {
        public ActionResultException(string message)
            : base(message)
        {
        }
    }
}
