/*
 * Supported browser kinds, numbered from one with explicit values.
 */
namespace PrintAttachNet.Core.Enums
{
    public enum BrowserType
    {
        InternetExplorer = 1,
        Chrome = 2,
        Edge = 3
    }
}
