/*
 * Reads the last Win32 error after a native call and, if it is nonzero, throws the .NET exception
 * that matches its HRESULT.
 */
using System;
using System.Runtime.InteropServices;

namespace EvroLix.WebConfiguration.Security.Certificates
{
	internal static class Win32ErrorHelper
	{
		internal static void ThrowExceptionIfGetLastErrorIsNotZero()
		{
			Int32 win32ErrorCode = Marshal.GetLastWin32Error();
			if ( win32ErrorCode != 0 )
			{
				Marshal.ThrowExceptionForHR( HResultFromWin32( win32ErrorCode ) );
			}
		}

		private static Int32 HResultFromWin32( Int32 win32ErrorCode )
		{
			if ( win32ErrorCode > 0 )
			{
				// Keeps the low 16 bits and adds the failure bit and Win32 facility, so error 5
				// becomes 0x80070005; zero or negative codes pass through unchanged.
				return ( win32ErrorCode & 0x0000FFFF ) | unchecked( ( Int32 ) 0x80070000 );
			}

			return win32ErrorCode;
		}
	}
}
