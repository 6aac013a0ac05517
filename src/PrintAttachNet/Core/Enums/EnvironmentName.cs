/*
 * Named environments; the values skip 3 to 5, so those casts have no name.
 */
namespace PrintAttachNet.Core.Enums
{
    public enum EnvironmentName
    {
        Dev = 1,
        Preview = 2,
        Training = 6,
        Production = 7
    }
}
