/*
 * Lets an object raise a dependency-changed notification using the given event arguments.
 */
namespace HexSimDomain
{
  public interface ISignalChange
  {
    void CallDependencyChanged(DependencyChangedEventArgs e);
  }
}
