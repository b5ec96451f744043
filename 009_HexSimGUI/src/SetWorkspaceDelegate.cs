/*
 * Callback that sets the workspace from its full name and reports the outcome as a MethodResult.
 */
using HexSimDomain;

namespace HexSimGUI
{
    public delegate MethodResult SetWorkspaceDelegate(string workspaceFullName);
}
