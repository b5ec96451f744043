/*
 * For each neighbor of a hexagon whose data value is zero, adds a barrier of the hexagon's
 * category on that neighbor at edge index Advance(i, 3).
 */
namespace HexSimDomain
{
    public class AreaEdgeBarrierGenerator : EdgeBarrierGenerator
    {
        public AreaEdgeBarrierGenerator( EdgeBarriers barriers, GridGeometry grid) : base( barriers, grid){}

        protected override void ProcessHexagon( int id, sbyte category)
        {
            uint[] n;
            n = _grid.GetNeighbors((uint)id);
            int nid; 
            for (int i = 0; i < GridGeometry.EDGES; ++i)
            {
                nid = (int)n[i];
                // A neighbor with id 0 is skipped even when its data value is zero.
                if (_data[nid] == 0.0 && nid > 0)
                    AddBarrier( nid, Advance(i, 3), category); 
            }
        }
    }
}
