/*
 * Passes a CryptContext and handle to CryptKey and always reports KeyType.Signature; the internal
 * constructor limits creation to this assembly.
 */
using System;
using Microsoft.Win32;

namespace EvroLix.WebConfiguration.Security.Certificates
{
	public class SignatureKey:CryptKey
	{
        internal SignatureKey(CryptContext ctx, IntPtr handle) : base( ctx, handle )
        {
        }

        public override KeyType Type
        {
            get
            {
                return KeyType.Signature;
            }
        }
	}
}
