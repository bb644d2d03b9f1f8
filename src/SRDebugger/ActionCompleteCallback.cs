/*
 * Adds to the SRDebugger namespace a callback reporting whether an action succeeded.
 */
namespace SRDebugger
{
    public delegate void ActionCompleteCallback(bool success);
}
