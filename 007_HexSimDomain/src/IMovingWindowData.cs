/*
 * Moving-window settings: an enable flag, sum preservation, a HexMap method, iterations, threshold
 * and radius, plus four checks that report through MethodResult.
 */
namespace HexSimDomain
{
  public interface IMovingWindowData
  {
    bool UseMovingWindow { get; set; }
    bool MovingWindowPreserveSum { get; set; }
    HexMap.MovingWindowMethod SelectedMovingWindowMode { get; set; }
    int MovingWindowIterations { get; set; }
    double MovingWindowThreshold { get; set; }
    int MovingWindowRadius { get; set; }

    MethodResult ValidMovingWindowIterations();
    MethodResult ValidMovingWindowThreshold();
    MethodResult ValidMovingWindowRadius();
    MethodResult ValidMovingWindowPreserveSum();
  }
}
