/*
 * One entry of the user's watch list: the watched phone number and whether watching is active.
 */
namespace QuaveRel.Mobile.Domain
{
    public class WatchOverview
    {
        public string Number { get; set; }
        public bool IsActive { get; set; }
    }
}
