/*
 * Defines an object name, a Refresh event, an Attached flag and a Detach method.
 */
using System;
using EltaNor.ObjectModel;

namespace EltaNor.ObjectProperties
{
	public interface IObjectProperties
	{
		string ObjectName{ get; }

		event EventHandler Refresh;

		bool Attached{ get; }

		void Detach();
	}
}
