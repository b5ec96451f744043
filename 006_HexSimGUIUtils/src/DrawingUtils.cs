using System.Drawing;

namespace HexSimGUIUtils
{

   /// <summary>
   /// A variety of methods for drawing within controls
   /// </summary>
   public class DrawingUtils
   {
      /// <summary>
      /// Is this color too dark to draw on top of it?
      /// </summary>
      /// <param name="color"></param>
      /// <returns></returns>
      static public bool BackColorTooDark(Color color)
      {
         // Example: pure red (255,0,0) gives 76.5, which counts as too dark. Mid grey 128 gives
         // 128, also too dark; grey 130 is not.
         double intensity = color.R * 0.3 + color.G * 0.59 + color.B * 0.11; // 0.3 + 0.59 + 0.11 = 1.0
         return intensity < 130.0; // too subjective but oh well
      }
   }

}
