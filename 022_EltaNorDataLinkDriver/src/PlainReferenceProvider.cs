/*
 * Reference provider that DatalinkConnection.GetService hands out in web apps. GetReference
 * returns null for every name, so no reference resolves.
 */
using System;
using Agora.CommonUI;
using EltaNor.Common;

namespace EltaNor.DataLinkDriver
{
    [CLSCompliant(false)]
    public class PlainReferenceProvider : CommonUIReferenceProvider
    {
        private IContextObject _contextObject;

        public PlainReferenceProvider()
		{
		}

        public IContextObject ContextObject
        {
            set
            {
                _contextObject = value;
            }
        }

        public override CommonUIReference GetReference(string name)
		{
            return null;
		}
    }
}
