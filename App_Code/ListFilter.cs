/// <summary>
/// Filter values for a file list.
/// </summary>
public enum ListFilter : int
{
    /// <summary>
    /// Values are explicit, so stored numbers keep their meaning if members are reordered.
    /// </summary>
    All = 0,
    Folders = 1,
    Files = 2,
}
