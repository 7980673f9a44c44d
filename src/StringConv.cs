/*
 * Declares an internal class that has only an empty constructor.
 */
namespace Sharplibsimplewebm
{
    internal class StringConv
    {
        public StringConv()
        {
        }
    }
}
