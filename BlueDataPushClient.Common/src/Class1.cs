/*
 * Declares an empty public class with no members or behavior.
 */
namespace BlueDataPushClient.Common
{
    public class Class1
    {
    }
}
