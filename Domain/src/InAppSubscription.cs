/*
 * A subscription that the store sells, and how many contacts it lets the user watch.
 */
namespace QuaveRel.Mobile.Domain
{
    public class InAppSubscription
    {
        public string Name { get; set; }
        public string ProductId { get; set; }
        public bool AutoRenewing { get; set; }
        public int MaxNumberOfContacts { get; set; }
    }
}
