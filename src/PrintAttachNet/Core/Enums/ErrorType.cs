/*
 * Result kinds with implicit values 0 to 2, so Success is the default value.
 */
namespace PrintAttachNet.Core.Enums
{
    public enum ErrorType
    {
        Success,
        Error,
        MultiplePopUpWindows
    }
}
