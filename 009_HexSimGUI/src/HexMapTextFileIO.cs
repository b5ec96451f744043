/*
 * Exports hexmap values to comma-separated text, one row per hex ID. One overload writes a single
 * step loaded through the hexmaps manager. The other writes every step of a series as columns,
 * reading floats from a binary file, which it then deletes. Failures come back as a false Status
 * with the exception message.
 */
using System;
using System.IO;

using HexSimDomain;

namespace HexSimGUI
{
	public class HexMapTextFileIO
	{
		private WorkspaceManager _wsm;
		private HexmapsManager _hmMgr;
		public HexMapTextFileIO(WorkspaceManager wsm)
		{
			_wsm = wsm;
			_hmMgr = wsm.HMMgr;
		}

		public MethodResult Write(string fullName, string seriesName, uint stepNum)
		{
			float[] data;
			// When loading fails, the loader's own report is returned unchanged and no file is
			// created.
			MethodResult report = _hmMgr.LoadTimeSeriesData(seriesName, stepNum, out data, false);
			if (!report) return report;


			StreamWriter writer = null;
			try
			{
				writer = new StreamWriter(fullName);
				writer.WriteLine("Hex_ID,Step_{0}", stepNum);
				
				// Starts at 1, so data[0] is never written; a 5-element array gives rows for hexes
				// 1 to 4.
				for (int i = 1; i < data.Length; i++)
					writer.WriteLine("{0}, {1}", i, XMLutil.MakeString("F6", data[i]));
			}
			catch (Exception ex)
			{
				report.Status = false;
				report.Text = "Exception During Write:\n" + ex.Message;
				return report;
			}
			finally
			{
				if (writer != null)
					writer.Close();
			}

			return report;
		}

		public MethodResult Write(string fullName, string seriesName, string randomfile)
		{
			MethodResult retval = new MethodResult(true);
			
			StreamWriter writer = null;
			BinaryReader rdr = null;

			try
			{
				writer = new StreamWriter(fullName);
				rdr = new BinaryReader(File.OpenRead(randomfile));

				// Header columns follow the enumeration order of TimeSequence keys, and values
				// below fill columns in that order.
				writer.Write("Hex_ID");

				//output col header
				foreach (uint stepNum in _hmMgr[seriesName].TimeSequence.Keys)
				{
					writer.Write(",Step_{0}", stepNum);
				}
				writer.WriteLine();

                
                int numsteps = _hmMgr[seriesName].TimeSequence.Count;
                for (int i = 1; i <= _wsm.Grid.HexCount; ++i)
                {
						//write hexid in first col
						writer.Write("{0}", i);
						
						// The binary file is read hex-major: all steps of hex 1, then hex 2, and
						// so on, so it must hold HexCount times numsteps singles.
						for (int j = 0; j < numsteps; ++j)
						{
							float val = rdr.ReadSingle();
							writer.Write(", {0}", XMLutil.MakeString("F6", val));
						}
						writer.WriteLine();
					
				}
                
			}
			catch (Exception ex)
			{
				retval.Status = false;
				retval.Text = "Exception During Write:\n" + ex.Message;
				return retval;
			}
			finally
			{
				if (writer != null) writer.Close();
				if (rdr != null) rdr.Close();
				// Runs on success and failure alike, so the binary file is removed either way.
				File.Delete(randomfile);
			}

			return retval;
		}
	}
}
