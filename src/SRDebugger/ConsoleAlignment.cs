/*
 * Adds to the SRDebugger namespace a top-or-bottom console alignment option.
 */
namespace SRDebugger
{
    public enum ConsoleAlignment
    {
        Top,
        Bottom
    }
}
