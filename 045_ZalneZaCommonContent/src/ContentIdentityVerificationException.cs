/*
 * Thrown by ContentIdentity.VerifyIdentity when a package's identity cannot be read or its
 * signature does not match; it logs under ContentIdentityVerification and prefixes a fixed text.
 */
using System;
using System.Runtime.Serialization;


namespace ZalneZa.Common.Content
{
    [Serializable]
    public sealed class ContentIdentityVerificationException : ContentIdentityException
    {
        public ContentIdentityVerificationException(Type type, string detail) :
            base(type, LogId.ContentIdentityVerification, "Content identity cannot be verified.\n{0}", detail)
        { }

        private ContentIdentityVerificationException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        { }
    }
}
