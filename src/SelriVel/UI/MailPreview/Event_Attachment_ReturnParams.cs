/*
 * Declares an internal class that has no members at all.
 */
namespace SelriVel.UI.MailPreview
{
    internal class Event_Attachment_ReturnParams
    {
    }
}
