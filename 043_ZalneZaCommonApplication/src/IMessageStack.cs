/*
 * A collection of leveled messages that can be enumerated, indexed and cleared; the Add overloads
 * take a level or fix it by name, with format-and-values variants beside plain strings.
 */
using System;
using System.Collections.Generic;
namespace ZalneZa.Common.Application {
	public interface IMessageStack
		: IEnumerable<IMessage> {
		Int32 Count { get; }
		Boolean LogMessages { get; set; }
		void Add(MessageLevel level, String message);
		void Add(MessageLevel level, String format, params Object[] values);

		void Clear();

		void AddError(Exception exception);

		void AddError(String message);
		void AddError(String format, params Object[] values);

		void AddWarning(String message);
		void AddWarning(String format, params Object[] values);

		void AddInformation(String message);
		void AddInformation(String format, params Object[] values);

		IMessage this[Int32 index] { get; }
	}
}
