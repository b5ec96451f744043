/*
 * Collects a workspace folder name and its parent folder, checks both against the file system and
 * the workspace manager, and shows each check's message in the label of its group, black on
 * success and red on failure. The name and place Validated handlers, the Browse button and OnLoad
 * copy input into the two string fields and then call RefreshControlText. That method runs
 * ValidName and ValidPlace and, only when both pass, ValidWorkspace. OK sets DialogResult only
 * when that refresh passes; callers can then read the combined paths from WorkspaceFullName and
 * GridFileFullName.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.IO;
using System.Windows.Forms;

using HexSimDomain;

namespace HexSimGUI
{
	public partial class SaveWorkspaceDialog : Form
	{
		/// <summary>
		/// Used only in ValidWorkspace, to let a complete existing workspace through when it is the
		/// manager's current workspace.
		/// </summary>
		private WorkspaceManager _wsm;
		private string _workspacePlace = "";
		private string _workspaceName = "";


		public string FormTitle
		{
			get { return Text; }
			set { Text = value; }
		}

		public string InfoText
		{
			get { return _rbxInfo.Text; }
			set { _rbxInfo.Text = value; }
		}

		public Color InfoTextColor
		{
			get { return _rbxInfo.ForeColor; }
			set { _rbxInfo.ForeColor = value; }
		}


		//
		// presenter interface:
		//

		public string WorkspacePlace
		{
			get { return _workspacePlace; }
			set { _workspacePlace = value; }
		}

		public string WorkspaceName
		{
			get { return _workspaceName; }
			set { _workspaceName = value; }
		}

		public string GridFilename
		{
			get {
				return GetDerivedGridFilename(_workspaceName);
			}
		}


		public string WorkspaceFullName
		{
			get
			{
				// Joins place and name with the platform separator, so place "data" and name
				// "run1" give "data", separator, "run1"; an empty place yields a path starting
				// with the separator.
				StringBuilder fullDir = new StringBuilder(WorkspacePlace);
				fullDir.Append(Path.DirectorySeparatorChar);
				fullDir.Append(WorkspaceName);
				return fullDir.ToString();			
			}
		}
		public string GridFileFullName
		{
			get
			{
				// Appends the derived grid file name inside the workspace folder, so name "run1"
				// ends in "run1", separator, "run1.grid".
				StringBuilder fullDir = new StringBuilder(WorkspaceFullName);
				fullDir.Append(Path.DirectorySeparatorChar);
				fullDir.Append(GridFilename);
				return fullDir.ToString();		

			}
		}
		//
		// ctor & form code:
		//

		public SaveWorkspaceDialog(WorkspaceManager wsm) : base()
		{
			_wsm = wsm;
			InitializeComponent();
		}

		// for now, answer: is the string safe for their purpose?
		private bool AllValidChars(string s)
		{
			// True when none of the characters rejected for file names appear in s.
			return (s.IndexOfAny(Path.GetInvalidFileNameChars()) < 0);
		}

		private string GetDerivedGridFilename(string name)
		{
			// "run1" becomes "run1.grid" and "run1." becomes "run1.grid" without a second dot. A
			// name already ending in ".grid", or an empty name, is returned unchanged.
			if ((name == "") || (Path.GetExtension(name) == ".grid")) { return name; }
			StringBuilder dgfn = new StringBuilder(name);
			if (!name.EndsWith(".")) { dgfn.Append("."); }
			dgfn.Append("grid");
			return dgfn.ToString();
		}

		private MethodResult ValidName(string name)
		{
			// Checks run in order and the first failure returns with its message; MethodResult is
			// tested directly as a boolean.
			MethodResult mr = new MethodResult(name != "");
			if (!mr) { mr.Text = "Specify a workspace:"; return mr; }

			mr.Status = AllValidChars(_workspaceName);
			if (!mr) { mr.Text = "Error: unacceptable workspace name."; return mr; }

			mr.Text = "Workspace is:";
			return mr;
		}

		private MethodResult ValidPlace(string place)
		{
			// The place must be non-empty and an existing directory. It must not itself be a
			// workspace or have a "*.grid" match from ReversePathFind, and it must not be
			// ambiguous.
			MethodResult mr = new MethodResult(place != "");
			if (!mr) { mr.Text = "Specify a location:"; return mr; }

			mr.Status = Directory.Exists(place);
			if (!mr) { mr.Text = "Error: Specified directory doesn't exist."; return mr; }

			WorkspaceInfo wsi = new WorkspaceInfo(place);
			mr.Status = (! wsi.Exists);
			if (!mr) { mr.Text = "Error: Specified directory is a HexSim workspace."; return mr; }

			string wsPattern = "*.grid";
			// A null result becomes "", so any non-empty match fails the check.
			string gfName = IOutils.ReversePathFind(place, wsPattern) ?? "";
			mr.Status = (gfName == "" );
			if (!mr) { mr.Text = "Error: Specified directory is part of a HexSim workspace."; return mr; }

			mr.Status = (!wsi.IsAmbiguous);
			if (!mr) { mr.Text = "Error: Specified directory is an existing corrupted workspace."; return mr; }

			mr.Text = "Workspace's parent directory is:";
			return mr;
		}

		private MethodResult ValidWorkspace(string place, string name)
		{
			StringBuilder dirb = new StringBuilder(place);
			dirb.Append(Path.DirectorySeparatorChar);
			dirb.Append(name);
			WorkspaceInfo wsi = new WorkspaceInfo(dirb.ToString());

			// An ambiguous target always fails. A complete one fails unless its FullName equals
			// the current workspace's, which is compared only when the manager reports a valid
			// current workspace.
			MethodResult mr = new MethodResult(!wsi.IsAmbiguous);
			if (!mr) { mr.Text = "Error: Workspace already exists and is corrupted."; return mr; }

			if (wsi.IsComplete)
			{
				string currWSFullName = _wsm.CurrentWorkspaceIsValid ? _wsm.CurrentWorkspace.FullName : "";
				mr.Status = (wsi.FullName != currWSFullName);
				if (!mr) { mr.Text = "Error: Workspace already exists."; return mr; }
			}


			// Passing targets are labelled as existing or new depending on whether the combined
			// folder exists.
			mr.Text = Directory.Exists(dirb.ToString()) ? "Existing workspace is:" : "New workspace is:";
			return mr;
		}

		private bool RefreshControlText()
		{
			_tbxWorkspaceName.Text = _workspaceName;
			MethodResult mrName = ValidName(_workspaceName);
			_tbxWorkspacePlace.Text = _workspacePlace;
			MethodResult mrPlace = ValidPlace(_workspacePlace);

			if (mrName && mrPlace)
			{
				// Replaces the name result so that combined-check messages and colour appear on
				// the name label.
				mrName = ValidWorkspace(_workspacePlace, _workspaceName);
			}

			_lblWorkspaceName.Text = mrName.Text;
			_lblWorkspacePlace.Text = mrPlace.Text;
			_lblWorkspaceName.ForeColor = mrName ? Color.Black : Color.Red;
			_lblWorkspacePlace.ForeColor = mrPlace ? Color.Black : Color.Red;

			// When both fail, focus goes to the name box only.
			if (!mrName) { _tbxWorkspaceName.Focus(); }
			else if (!mrPlace) { _tbxWorkspacePlace.Focus(); }

			return (mrName.Status && mrPlace.Status);
		}



		// handlers
		private void _tbxWorkspaceName_Validated(object sender, EventArgs e)
		{
			_workspaceName = _tbxWorkspaceName.Text;

			RefreshControlText();
		}

		private void _tbxWorkspacePlace_Validated(object sender, EventArgs e)
		{
			_workspacePlace = _tbxWorkspacePlace.Text;

			RefreshControlText();
		}

		private void _btnBrowsePlace_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();

			dlg.Description = "Select the location for the workspace.";
			dlg.ShowNewFolderButton = true;
			dlg.SelectedPath = _workspacePlace;

			DialogResult result = dlg.ShowDialog();
			// Only Cancel is ignored; any other result replaces the place.
			if (result == DialogResult.Cancel) { return; }

			_workspacePlace = dlg.SelectedPath;

			RefreshControlText();
		}

		private void _btnOK_Click(object sender, EventArgs e)
		{
			bool ok = RefreshControlText();
			if (ok) { DialogResult = DialogResult.OK; }
		}

		private void _btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		// toolwindow form convenience code (overrides):
		protected override void OnLoad(EventArgs e)
		{
			if (InfoText == "")
			{
				_rbxInfo.Enabled = false;
				_rbxInfo.Visible = false;
				// Shrinks the form by the hidden box's height. MinimumSize is taken afterwards, so
				// the smaller size becomes the floor.
				int height = ClientSize.Height - _rbxInfo.Height;
				ClientSize = new Size(ClientSize.Width, height);
			}

			MinimumSize = Size;
			// Runs before base.OnLoad so the labels reflect any values set through the properties
			// before the form is shown.
			RefreshControlText();

			base.OnLoad(e);
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


	}

}
