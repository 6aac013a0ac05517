/*
 * Numbered levels an attachment can be tied to, starting at one.
 */
namespace PrintAttachNet.Core.Enums
{
    public enum AttachmentLevel
    {
        Admission = 1,
        Patient = 2,
        Inquiry = 3,
        Transition = 4
    }
}
