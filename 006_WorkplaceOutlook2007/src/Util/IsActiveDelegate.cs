namespace Workplace.Outlook_2007.Util
{
    /// <summary>
    /// Checks whether an element is currently active.
    /// </summary>
    /// <returns>True if active</returns>
    public delegate bool IsActiveDelegate();
}
