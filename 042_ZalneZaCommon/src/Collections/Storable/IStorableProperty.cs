/*
 * Property contracts: a public value, typed or untyped, and an internal lifecycle of prepare,
 * commit, rollback and bracketed updates.
 */
namespace ZalneZa.Common.Collections.Storable
{
	public interface IStorableProperty
	{
		object Value { get; set; }
	}

	public interface IStorableProperty<T>: IStorableProperty
	{
		new T Value { get; set; }
	}

	internal interface IStorablePropertyInternal
	{
		bool IsModified { get; }
		bool IsUpdated { get; }

		void Prepare();
		void Commit();
		void Rollback();
		void BeginUpdate();
		void FinishUpdate();
	}
}
