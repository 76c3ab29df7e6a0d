/*
 * Reports a missing repository by name. The public constructors fix the error code, while the
 * protected one lets a subclass choose another code but keep the same message and repository
 * argument.
 */
using System;
using AlnoLix.Resource;

namespace AlnoLix.Tools
{
    [Serializable]
    public class DWCoreMissingRepositoryException : DWCoreException
    {
        public DWCoreMissingRepositoryException(string repository) :
            base((int)Errors.ERR_MISSING_REPOSITORY, Strings_Exceptions.Exp_MissingRepository , repository)
        {            
        }

        /// <summary>
        /// Same code and message as above, but also keeps the failure that revealed the missing
        /// repository.
        /// </summary>
        public DWCoreMissingRepositoryException(string repository, System.Exception inner) :
            base((int)Errors.ERR_MISSING_REPOSITORY,inner, Strings_Exceptions.Exp_MissingRepository, repository)
        {
        }

        protected DWCoreMissingRepositoryException(int errorNumber, string repository, System.Exception inner) :
            base(errorNumber, inner, Strings_Exceptions.Exp_MissingRepository, repository)
        {
        }
    }
}
