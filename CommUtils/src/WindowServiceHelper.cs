/*
 * Declares WindowServiceHelper, a public class with no members.
 */
namespace CommUtils
{
    public class WindowServiceHelper
    {

    }
}
