/*
 * Defines two broker kind values, CasBroker and TicketReceptor, for choosing a broker.
 */
namespace Torvodex.Dorveren.SsoProvider
{
	public enum BrokerTypeEnum
	{
		CasBroker,
		TicketReceptor
	}
}
