using System;
using System.Linq;
using System.IO;

namespace HexSimDomain
{
    /// <summary>
    /// Base for spatial data held per time step and backed by a data file. Subclasses decide how
    /// data is loaded, cleared and located on disk.
    /// </summary>
    public abstract class SpatialDataTimeStep : ICloneable
    {
        /// <summary>
        /// Time step of this data entity.
        /// </summary>
        protected uint _timeStep;

        /// <summary>
        /// Path (or filename) of the binary data file. 
        /// </summary>
        protected string _datafile;

        /// <summary>
        /// Flag to indicate this file has the deprecated file format from result readers.
        /// </summary>
        protected bool _deprecatedFormat = false;


        /// <summary>
        /// This method should free up the memory used by the spatial data in this instance.
        /// </summary>
        public abstract void ClearSpatialData();

        /// <summary>
        /// Read only property indicating if the spatial data has been loaded.
        /// </summary>
        public abstract bool DataLoaded { get; }


        /// <summary>
        /// Property to set/return the time step of this instance.
        /// </summary>
        public uint TimeStep
        {
            get { return _timeStep; }
            set { _timeStep = value; }
        }

        public bool DeprecatedFormat
        {
            get { return _deprecatedFormat; }
            set { _deprecatedFormat = value; }
        }

        /// <summary>
        /// Property to access the file path of the binary data file associated with
        /// this time step.
        /// </summary>
        public virtual string TimeStepPath
        {
            get { return _datafile; }
            set { _datafile = value; }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SpatialDataTimeStep()
        {
        }

        /// <summary>
        /// Constructor with the time step.
        /// </summary>
        /// <param name="timestep"></param>
        public SpatialDataTimeStep(uint timestep)
        {
            _timeStep = timestep;
            // The one-argument constructor starts the path as empty, while the default constructor
            // leaves it null. InSubFolder treats both as "no file".
            _datafile = "";
        }

        /// <summary>
        /// Create a copy of this instance.
        /// </summary>
        /// <returns>Copy of this instance as a generic object</returns>
        public object Clone()
        {
            // MemberwiseClone is shallow. Reference fields in subclasses, such as collections,
            // stay shared between the original and the clone.
            return this.MemberwiseClone();
        }


        /// <summary>
        /// Create a typed copy of this instance
        /// </summary>
        /// <returns>Copy of this instance as a SpatialDataTimeStep instance</returns>
        /// <remarks>The data path is cleared on the returned instance.</remarks>
        public virtual SpatialDataTimeStep Copy()
        {
            // The copy shares the source's time step and deprecated-format flag. Only the path is
            // reset, so the copy is not tied to the source's file.
            SpatialDataTimeStep item = (SpatialDataTimeStep)this.Clone();
            item.TimeStepPath = "";
            return item;
        }

        /// <summary>
        /// Assigned the data file to this instance based on a directory and file series name.
        /// The time step is appended to the series name to find the binary data file.
        /// </summary>
        /// <param name="series">Series name</param>
        /// <param name="step">Step to append to series name</param>
        public abstract void AssignTimeStepPath(string series, uint step);

        /// <summary>
        /// Determine if the binary data file associated with this instance is open and has usable data. At minimum you will want 
        /// to know if the file cannot be opened.
        /// </summary>
        /// <returns></returns>
        public virtual MethodResult ValidData()
        {
            MethodResult res = new MethodResult(true);

            FileStream fRdr = null;
            BinaryReader rdr = null;
            try
            {
                // FileMode.Open throws if the file is missing, and an empty or null path throws as
                // well. Every such case becomes a false result, not an exception.
                fRdr = new FileStream(_datafile, FileMode.Open, FileAccess.Read);
                rdr = new BinaryReader(fRdr);
                if (!fRdr.CanRead)
                {
                    // Turns an unreadable stream into the same failure path as an open error.
                    throw new Exception();
                }
            }
            catch (Exception e)
            {
                // The message starts with a newline so callers can append it to earlier messages.
                res.Text = "\nCannot open " + _datafile + " for reading";
                res.Status = false;
            }
            finally
            {
                // The reader is closed before the stream it wraps, and each only if it was
                // created.
                if (rdr != null)
                    rdr.Close();
                if (fRdr != null)
                    fRdr.Close();
            }

            return res;
        }

        /// <summary>
        /// Determine if the associated binary data file accociated with this instance is located under
        /// the hexagons folder.
        /// </summary>
        /// <param name="workspace"></param>
        /// <returns></returns>
        /// <remarks>As exporting this is not a MUST do, its easier to standalone it to keep the method name obvious.</remarks>
        protected bool InSubFolder(WorkspaceInfo workspace)
        {
            // Returns false rather than throwing for any missing input, so callers can treat it as
            // a plain yes/no test.
            if (workspace == null || !workspace.IsComplete)
                return false;
            if (_datafile == null || _datafile == "")
                return false;
            if (!File.Exists(_datafile))
                return false;
            // Takes only the name of the file's immediate parent folder. For example,
            // "a/hex/Elev/x.dat" gives "Elev".
            string subFolder = Path.GetFileName(Path.GetDirectoryName(_datafile));
            if (!workspace.HexagonsDir.Exists)
                return false;
            // Matches that folder name directly under the workspace hexagons folder. Exactly one
            // match is required.
            DirectoryInfo[] subs = workspace.HexagonsDir.GetDirectories(subFolder);
            return (subs.Length == 1);
        }

        /// <summary>
        /// Development creation to dump the current state of the contents.
        /// </summary>
        public virtual void DumpState()
        {
        }

    }

}
