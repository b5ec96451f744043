/*
 * Finds the world file that sits beside a raster image, reads its numeric lines and checks them,
 * then sets the raster's pixel size and UTM edges from them. ReadRaster runs each check in turn
 * and returns at the first one that fails, with a message, so later steps can rely on six values,
 * no rotation and square pixels.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Globalization;

namespace HexSimDomain
{
  public class EsriWorldFile
  {
    /// <summary>
    /// Three-character extensions become first letter, last letter and w, so .tif gives .tfw; other
    /// extensions just get a w appended, so .jpeg gives .jpegw. Null or empty input returns an
    /// empty string.
    /// </summary>
    public static string GetWorldFileFullName(string imageFileFullName)
    {
      StringBuilder wfFileFullName = new StringBuilder();
      if ((imageFileFullName ?? String.Empty) != String.Empty)
      {
        // Remove the filename extension
        wfFileFullName.Append(Path.ChangeExtension(imageFileFullName, null));

        string oldExt = Path.GetExtension(imageFileFullName);
        if (oldExt.Length == 4)
        {
          wfFileFullName.AppendFormat(".{0}{1}w", oldExt[1], oldExt[3]);
        }
        else
        {
          wfFileFullName.AppendFormat("{0}w", oldExt);
        }
      }

      return wfFileFullName.ToString();
    }

    public static MethodResult ReadRaster(RasterData raster)
    {
      MethodResult result = new MethodResult(raster != null);
      if (!result)
      {
        result.Text = "RasterData object is null.";
        return result;
      }

      string wfFileFullName = GetWorldFileFullName(raster.PathName);
      result.Status = wfFileFullName != String.Empty;
      if (!result)
      {
        result.Text = "Cannot determine world file name.";
        return result;
      }

      List<double> wfData;
      result = GetWorldFileData(wfFileFullName, out wfData);
      if (!result)
      {
        return result;
      }

      string extMessage = "Cannot derive raster data coordinates from world file: \n" +
        "\"" + wfFileFullName + "\".\n";
      // Entries 0 and 3 are the x and y pixel sizes, 1 and 2 the rotation terms, and 4 and 5 the
      // centre of the upper-left pixel.
      result.Status = wfData.Count >= 6;
      if (!result)
      {
        result.Text = extMessage + "The world file is incomplete.";
        return result;
      }

      result.Status = wfData[1] == 0.0 && wfData[2] == 0.0;
      if (!result)
      {
        result.Text = extMessage + "The world file contains non-zero rotation parameters.";
        return result;
      }

      // Pixels must be square; y size is compared by absolute value because it is normally
      // negative.
      result.Status = wfData[0] == Math.Abs(wfData[3]);
      if (!result)
      {
        result.Text = extMessage + "The world file has differing x and y dimensions.";
        return result;
      }

      result.Status = wfData[0] > 0.0;
      if (!result)
      {
        result.Text = extMessage + "The world file's x-dimension is zero or less.";
        return result;
      }

      raster.PixelSize = wfData[0];

      raster.UTM.West = GetUpLeftCorner(wfData[4], raster.PixelSize);
      // Spans need raster.ImageSize to be set already: 200 columns of 30 from West 500000 give
      // East 506000.
      double xSpan = raster.ImageSize.Width * raster.PixelSize;
      raster.UTM.East = raster.UTM.West + xSpan;

      // Passing the signed y size moves north by half a pixel: centre 1000.5 with y size -1 gives
      // 1001.
      raster.UTM.North = GetUpLeftCorner(wfData[5], wfData[3]);
      double ySpan = raster.ImageSize.Height * raster.PixelSize;
      raster.UTM.South = raster.UTM.North - ySpan;

      return result;
    }

    private static double GetUpLeftCorner(double centerVal, double pixelSize)
    {
      return centerVal - (pixelSize / 2.0);
    }

    /// <summary>
    /// Gets validated file data from an ESRI world file.
    /// </summary>
    /// <param name="wfFullName">The full path, name and extension of the world file.</param>
    /// <param name="wfData">List of doubles, one per line of the file, the first
    /// six of which are the 2x2 transform matrix and 2 translation components.</param>
    /// <returns>A MethodResult object with status and message indicating
    /// success or failure of the method.</returns>
    private static MethodResult GetWorldFileData(string wfFullName, out List<double> wfData)
    {
      wfData = new List<double>();
      MethodResult result = new MethodResult(File.Exists(wfFullName));
      if (!result)
      {
        result.Text = "Cannot find world file\n\"" + wfFullName + "\".";
        return result;
      }

      StreamReader wf = null;
      try
      {
        wf = new StreamReader(wfFullName);
        string line = null;
        // A line that fails to parse still adds 0.0, and its message is combined into the overall
        // result, so one bad line fails the read without stopping it.
        while ((line = wf.ReadLine()) != null)
        {
          double number = 0.0;
          MethodResult convert = new MethodResult(Double.TryParse(line,
            NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out number));
          if (!convert)
          {
            convert.Text += "Cannot convert \"" + line + "\" into a numeric value.";
          }
          wfData.Add(number);
          result.AND(convert);
        }
      }
      catch (Exception ex)
      {
        result.Status = false;
        result.Text = "While reading world file\n" +
          "\"" + wfFullName + "\"\n" +
          "An exception occurred:\n" + ex.ToString();
        // Cleared so callers never receive a partial list after an exception.
        wfData.Clear();
      }
      finally
      {
        if (wf != null)
        {
          wf.Close();
        }
      }
      return result;
    }
  }
}
