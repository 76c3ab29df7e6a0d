/*
 * Contract for a view: read-only version, locale and description, its presentation parameters,
 * serialization to a string, and cloning. Parameters are read and written by name through typed
 * overloads for bool, int, string and object, the getters returning their value through an out
 * argument.
 */
using System;

namespace EltaNor.ViewExecutor.ViewObjectModel
{
	public interface IView
	{
		string Version { get; }
		string LocaleIdentifier { get; }
		string Description { get; }
		PresentationParameterArray PresentationParameters { get; }
	
		string Serialize();

        object Clone();

        bool GetPresentationParameter(string sName, out bool bValue);
        bool GetPresentationParameter(string sName, out int nValue);
        bool GetPresentationParameter(string sName, out string sValue);
        bool GetPresentationParameter(string sName, out object value);
        int  SetPresentationParameter(string sName, bool bValue);
        int  SetPresentationParameter(string sName, int nValue);
        int  SetPresentationParameter(string sName, string sValue);
        int  SetPresentationParameter(string sName, object value);
	}
}
