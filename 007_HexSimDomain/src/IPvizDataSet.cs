/*
 * A source of PvizData that can be rewound or moved to a replicate and step.
 */
namespace HexSimDomain
{
  public interface IPvizDataSet
  {
    bool DataAvailable { get; }
    void Rewind();
    PvizData GetData();
    void SetReplicateAndStep(uint rep, uint step);
}

}
