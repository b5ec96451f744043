/*
 * Exposes how many matrices an implementing type holds.
 */
namespace HexSimDomain
{
  public interface IHaveMatrices
  {
    int MatrixCount { get; }

  }
}
