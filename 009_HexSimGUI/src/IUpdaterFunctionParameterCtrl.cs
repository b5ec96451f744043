/*
 * Contract for controls editing one UpdaterFunction parameter, chosen by index, with label width
 * negotiation and state and validation refreshes.
 */
using HexSimDomain;

namespace HexSimGUI
{
    public interface IUpdaterFunctionParameterCtrl
    {
        int GetLblRequiredWidth();
        void SetLblRequestedWidth(int width);
        void SetDataSource(HexSimDomain.UpdaterFunction curSrc, int parameterIndex);
        void UpdateState();
        void UpdateValidationState();
    }
}
