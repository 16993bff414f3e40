/*
 * Extension that negates string.IsNullOrEmpty, so null and empty both give false.
 */
namespace CaldeDor.Extensions
{
    public static class StringExtensions
    {
        public static bool IsNotNullOrEmpty(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }
    }
}
