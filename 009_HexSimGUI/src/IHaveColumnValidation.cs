/*
 * Contract for controls that recompute the validation state of their columns on request.
 */
namespace HexSimGUI
{
    public interface IHaveColumnValidation
    {
        void UpdateColumnValidation();
    }
}
