/*
 * An e-mail address of a contact, with a free-text comment.
 */
namespace ContactPoint.Common.Contacts
{
    public interface IContactEmail
    {
        string Email { get; set; }
        string Comment { get; set; }
    }
}
