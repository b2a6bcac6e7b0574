namespace Kerbalua.Gui
{
    /// <summary>
    /// An element of the console UI that can hold the input focus.
    /// </summary>
    public interface IFocusable
    {
    }
}
