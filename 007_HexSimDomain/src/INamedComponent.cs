/*
 * Exposes a component's plain name and its qualified name.
 */
namespace HexSimDomain
{
  public interface INamedComponent
  {
    string Name { get; }
    string QualifiedName { get; }
  }
}
