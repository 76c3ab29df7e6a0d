/*
 * Creates Alea objects, Aleas collections, Alea history records and history collections. Each type
 * has a virtual method that a derived factory can override to return a subclass. Only the
 * collection and the history record receive a parent object.
 */
namespace ZalneZa.Repository.Metadata.Objects
{

    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;

    using ZalneZa.Repository.Metadata.Objects;

    /// <summary>
    /// Alea class factory
    /// </summary>
    public class ClassFactoryALEA
    {
        protected internal ClassFactoryALEA()
        {

        }

        #region Methods For Creating Classes
        protected internal virtual Alea CreateAlea()
        {
            return new Alea();
        }

        protected internal virtual Aleas CreateAleas(DataObjectBase parent)
        {
            return new Aleas(parent);
        }
        protected internal virtual AleaHistory CreateAleaHistory(DataObjectBase parent)
        {
            return new AleaHistory(parent);
        }

        protected internal virtual AleaHistories CreateAleaHistories()
        {
            return new AleaHistories();
        }
        #endregion

    }
}
