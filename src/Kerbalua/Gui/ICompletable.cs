using System.Collections.Generic;

namespace Kerbalua.Gui
{
    /// <summary>
    /// There are two kinds of completable elements in the console UI:
    /// history items and editors.
    /// </summary>
    public interface ICompletable : IFocusable
    {
        /// <summary>
        /// User has approved the completion suggestion at the given index.
        /// Replace relevant part of their input.
        /// </summary>
        void Complete(int index);

        /// <summary>
        /// Get the list of possible completions.
        /// If nonempty, `replaceStart` and `replaceEnd` designate the range of
        /// string that should be replaced upon completion, using C#
        /// substring notation.
        /// </summary>
        IList<string> GetCompletionContent(out int replaceStart, out int replaceEnd);

        /// <summary>
        /// Returns true if user has typed in the console since focus began.
        /// For CodeEditor, this is true if the text differs from the
        /// original.
        /// For ConsoleEditor, this is true if anything has been typed in the
        /// editor.
        /// </summary>
        bool ReceivedInput { get; }
    }
}
