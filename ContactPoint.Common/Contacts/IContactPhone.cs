/*
 * A phone number of a contact, with a free-text comment.
 */
namespace ContactPoint.Common.Contacts
{
    public interface IContactPhone
    {
        string Number { get; set; }
        string Comment { get; set; }
    }
}
