using System.Diagnostics;

namespace HexSimGUIUtils
{
/// <summary>
/// A custom version of a process designed to run the sim in a sub process (to trap
/// runtime exceptions so as to not crash the gui), and captures the progress updates 
/// shown on the progress dialog.
/// </summary>
public class GenerateProcess : Process{

    private ProgressDialog _progressDialog;
    private string _generateFile;

    public string GetGenerateFile()
	{
		return _generateFile;
	}

    /// <summary>
    /// Show the progress dialog
    /// </summary>
    public void ShowProgress()
    {
      // The dialog exists from construction onward, so this call cannot hit a null reference.
      _progressDialog.Show();
    }

    /// <summary>
    /// Close the progress dialog
    /// </summary>
    public void CloseProgress()
    {
      _progressDialog.CloseDialog();
    }

    /// <summary>
    /// Set the updated values on the progress dialog.
    /// </summary>
    /// <param name="hexCount"></param>
    /// <param name="hexagon"></param>
    public void SetProgress(uint hexCount, uint hexagon )
    {
      // Values are forwarded unchanged to the dialog; this class does not check how hexagon
      // relates to hexCount.
      _progressDialog.SetValue(hexCount, hexagon);
    }

    /// <summary>
	/// Set up the simulation process
	/// </summary>
    /// <param name="generateFile">the name of the file to be generated</param>
    public GenerateProcess(string generateFile)
	{
		_generateFile = generateFile;
		// The dialog is created here but not shown; ShowProgress must be called first. The two
		// zero arguments are passed as given to ProgressDialog.
		_progressDialog = new ProgressDialog("Generating HexMap", 0, 0);
	}

}//end class

}//end namespace HexSim
