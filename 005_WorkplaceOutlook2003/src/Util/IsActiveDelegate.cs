/*
 * Delegate type for a parameterless callback that returns a bool.
 */
namespace Workplace.Outlook_2003.Util
{
    public delegate bool IsActiveDelegate();
}
