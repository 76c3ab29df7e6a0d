/*
 * Names two broker kinds, CasBroker and TicketReceptor, fixed at 0 and 1.
 */
namespace AlnoLix.ServerAPI.Database {

    public enum BrokerTypeEnum {
        CasBroker = 0,
        TicketReceptor = 1
    }
}
