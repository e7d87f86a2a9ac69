/*
 * Ticket states numbered 0 to 5 in declaration order, from INIT through DONE.
 */
namespace Dorbetor.SphingoDef
{
	public enum SPE_TICKET_STAT
	{
		SPE_TICKET_STAT_INIT = 0,
		SPE_TICKET_STAT_SENT = 1,
		SPE_TICKET_STAT_PEND = 2,
		SPE_TICKET_STAT_RCVD = 3,
		SPE_TICKET_STAT_READ = 4,
		SPE_TICKET_STAT_DONE = 5,
	}
}
