/*
 * Workers perform saves and apply updates delivered by an updater object.
 */
namespace ZalneZa.Common.Collections.Storable
{
	public interface IStorableWorker
	{
		void DoSave();
		bool DoUpdate(IStorableUpdater updater);
	}

	public interface IStorableUpdater
	{
		void Update();
	}
}
