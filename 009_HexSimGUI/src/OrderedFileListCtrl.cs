/*
 * Keeps an ordered list of file paths in a ListBox, with buttons to add, delete and move entries.
 * The owner's list is passed to SetDataSource and edited directly by the buttons. After each
 * change, UpdateList rebuilds the ListBox from that list, so a ListBox index is always the same as
 * a list index. UpdateList then restores a selection and calls UpdateButtons, which enables
 * Delete, Up and Down to match it. ValidToRun checks the list before a run. ItemAdded and
 * ItemDeleted are raised after adds and deletes, not after moves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// A titled list of file names whose order matters (the first file is the first time step).
    /// Add browses for files, Delete removes the selected one, Up and Down move it. The list
    /// given to SetDataSource is edited in place, so the owner reads its own list.
    /// </summary>
    public class OrderedFileListCtrl : UserControl
    {
        private GroupBox _gbxTitle;
        private ListBox _lbxFiles;
        private FlowLayoutPanel _flpButtons;
        private Button _btnAdd;
        private Button _btnDelete;
        private Button _btnUp;
        private Button _btnDown;

        /// <summary>
        /// Starts as an empty list, so ValidToRun and the buttons work before SetDataSource is
        /// called.
        /// </summary>
        private List<string> _fullNames;
        private bool _allowEmpty;
        private bool _allowMultiSelect;
        private string _browserTitle;
        private string _browserFilter;
        private string _browserDefaultExtension;
        /// <summary>
        /// The browser settings default to empty strings. The initial directory is used only when
        /// it is non-empty and exists.
        /// </summary>
        private string _browserInitialDirectory;

        public delegate void ItemAddedHandler(object sender, EventArgs e);
        public delegate void ItemDeletedHandler(object sender, EventArgs e);

        /// <summary>Raised after files are added to the list.</summary>
        public event ItemAddedHandler ItemAdded;
        /// <summary>Raised after a file is removed from the list.</summary>
        public event ItemDeletedHandler ItemDeleted;

        public OrderedFileListCtrl()
        {
            _fullNames = new List<string>();
            _browserTitle = "";
            _browserFilter = "";
            _browserDefaultExtension = "";
            _browserInitialDirectory = "";
            InitializeComponent();
            // Nothing is selected yet, so this disables Delete, Up and Down.
            UpdateButtons();
        }

        private void InitializeComponent()
        {
            this._gbxTitle = new GroupBox();
            this._lbxFiles = new ListBox();
            this._flpButtons = new FlowLayoutPanel();
            this._btnAdd = new Button();
            this._btnDelete = new Button();
            this._btnUp = new Button();
            this._btnDown = new Button();
            this._gbxTitle.SuspendLayout();
            this._flpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _gbxTitle
            // 
            this._gbxTitle.Controls.Add(this._lbxFiles);
            this._gbxTitle.Controls.Add(this._flpButtons);
            this._gbxTitle.Dock = DockStyle.Fill;
            this._gbxTitle.Name = "_gbxTitle";
            this._gbxTitle.TabIndex = 0;
            this._gbxTitle.TabStop = false;
            // 
            // _lbxFiles
            // 
            this._lbxFiles.Dock = DockStyle.Fill;
            this._lbxFiles.HorizontalScrollbar = true;
            this._lbxFiles.IntegralHeight = false;
            this._lbxFiles.Name = "_lbxFiles";
            this._lbxFiles.TabIndex = 0;
            this._lbxFiles.SelectedIndexChanged += new EventHandler(this._lbxFiles_SelectedIndexChanged);
            // 
            // _flpButtons
            // 
            // Two buttons to a row: Add and Delete above Up and Down.
            this._flpButtons.Controls.Add(this._btnAdd);
            this._flpButtons.Controls.Add(this._btnDelete);
            this._flpButtons.Controls.Add(this._btnUp);
            this._flpButtons.Controls.Add(this._btnDown);
            this._flpButtons.Dock = DockStyle.Right;
            this._flpButtons.Name = "_flpButtons";
            this._flpButtons.Size = new Size(112, 52);
            this._flpButtons.TabIndex = 1;
            // 
            // _btnAdd
            // 
            this._btnAdd.Margin = new Padding(1);
            this._btnAdd.Name = "_btnAdd";
            this._btnAdd.Size = new Size(54, 23);
            this._btnAdd.Text = "Add";
            this._btnAdd.Click += new EventHandler(this._btnAdd_Click);
            // 
            // _btnDelete
            // 
            this._btnDelete.Margin = new Padding(1);
            this._btnDelete.Name = "_btnDelete";
            this._btnDelete.Size = new Size(54, 23);
            this._btnDelete.Text = "Delete";
            this._btnDelete.Click += new EventHandler(this._btnDelete_Click);
            // 
            // _btnUp
            // 
            this._btnUp.Margin = new Padding(1);
            this._btnUp.Name = "_btnUp";
            this._btnUp.Size = new Size(54, 23);
            this._btnUp.Text = "Up";
            this._btnUp.Click += new EventHandler(this._btnUp_Click);
            // 
            // _btnDown
            // 
            this._btnDown.Margin = new Padding(1);
            this._btnDown.Name = "_btnDown";
            this._btnDown.Size = new Size(54, 23);
            this._btnDown.Text = "Down";
            this._btnDown.Click += new EventHandler(this._btnDown_Click);
            // 
            // OrderedFileListCtrl
            // 
            this.Controls.Add(this._gbxTitle);
            this.Name = "OrderedFileListCtrl";
            this.Size = new Size(392, 97);
            this._flpButtons.ResumeLayout(false);
            this._gbxTitle.ResumeLayout(false);
            this._gbxTitle.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// When false, ValidToRun fails on an empty list.
        /// </summary>
        public bool AllowEmpty
        {
            get { return _allowEmpty; }
            set { _allowEmpty = value; }
        }

        public bool AllowFileBrowserMultiSelect
        {
            get { return _allowMultiSelect; }
            set { _allowMultiSelect = value; }
        }

        public void SetTitleText(string text)
        {
            _gbxTitle.Text = text;
        }

        public void SetFileBrowserTitleText(string text)
        {
            _browserTitle = text;
        }

        public void SetFileBrowseFilterText(string text)
        {
            _browserFilter = text;
        }

        public void SetFileBrowserDefaultExtension(string extension)
        {
            _browserDefaultExtension = extension;
        }

        public void SetFileBrowserInitialDirectory(string directory)
        {
            _browserInitialDirectory = directory;
        }

        /// <summary>
        /// The control shows and edits this list itself; it is not copied.
        /// </summary>
        public void SetDataSource(List<string> fullNames)
        {
            _fullNames = fullNames;
            // An index of -1 leaves nothing selected, so Delete, Up and Down start disabled.
            UpdateList(-1);
        }

        /// <summary>
        /// Fails on an empty list unless AllowEmpty, and on any listed file that does not exist.
        /// </summary>
        public MethodResult ValidToRun()
        {
            // The empty-list check and the per-file checks both run, and each missing file makes
            // its own SetStatus call. An empty list skips the loop entirely.
            MethodResult mr = new MethodResult(true);

            if (_fullNames.Count == 0 && !_allowEmpty)
            {
                mr.SetStatus(MethodResult.FailLevel.Error, "At least one file must be specified.");
            }
            foreach (string fullName in _fullNames)
            {
                if (!File.Exists(fullName))
                {
                    mr.SetStatus(MethodResult.FailLevel.Error, string.Format("\"{0}\" does not exist.", fullName));
                }
            }

            return mr;
        }

        private void UpdateList(int selectedIndex)
        {
            _lbxFiles.BeginUpdate();
            _lbxFiles.Items.Clear();
            foreach (string fullName in _fullNames)
            {
                _lbxFiles.Items.Add(fullName);
            }
            _lbxFiles.EndUpdate();
            // An index out of range, such as -1, leaves the ListBox with no selection.
            if (selectedIndex >= 0 && selectedIndex < _lbxFiles.Items.Count)
            {
                _lbxFiles.SelectedIndex = selectedIndex;
            }
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            // For example, with 3 items and index 2 selected, Delete and Up are enabled and Down
            // is not, because 2 < 2 is false. With index -1, all three are disabled.
            int index = _lbxFiles.SelectedIndex;
            _btnDelete.Enabled = index >= 0;
            _btnUp.Enabled = index > 0;
            _btnDown.Enabled = index >= 0 && index < _lbxFiles.Items.Count - 1;
        }

        // Moves the selected file by offset places (-1 up, 1 down).
        private void MoveSelected(int offset)
        {
            int index = _lbxFiles.SelectedIndex;
            int target = index + offset;
            // For example, index 0 with offset -1 gives a target of -1 and returns. This repeats
            // the limits that UpdateButtons applies to the buttons.
            if (index < 0 || target < 0 || target >= _fullNames.Count)
                return;

            // With [a,b,c], index 1 and offset 1, removing b leaves [a,c] and inserting at 2 gives
            // [a,c,b]. The selection then follows the moved file to its target.
            string fullName = _fullNames[index];
            _fullNames.RemoveAt(index);
            _fullNames.Insert(target, fullName);
            UpdateList(target);
        }

        private void _btnAdd_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = _browserTitle;
            ofd.Filter = _browserFilter;
            ofd.DefaultExt = _browserDefaultExtension;
            ofd.Multiselect = _allowMultiSelect;
            // A directory that does not exist is ignored, and the dialog opens where it would by
            // default.
            if (!string.IsNullOrEmpty(_browserInitialDirectory) && Directory.Exists(_browserInitialDirectory))
                ofd.InitialDirectory = _browserInitialDirectory;

            if (ofd.ShowDialog() != DialogResult.OK)
                return;

            // Several selected files are added in the order the dialog gives them.
            _fullNames.AddRange(ofd.FileNames);
            // Selects the last file added.
            UpdateList(_fullNames.Count - 1);

            if (ItemAdded != null)
                ItemAdded(this, EventArgs.Empty);
        }

        private void _btnDelete_Click(object sender, EventArgs e)
        {
            int index = _lbxFiles.SelectedIndex;
            if (index < 0)
                return;

            _fullNames.RemoveAt(index);
            // For example, deleting index 2 of 3 leaves 2 files, and min(2,1) = 1 selects the new
            // last file. Deleting the only file gives -1, so nothing is selected.
            UpdateList(Math.Min(index, _fullNames.Count - 1));

            if (ItemDeleted != null)
                ItemDeleted(this, EventArgs.Empty);
        }

        private void _btnUp_Click(object sender, EventArgs e)
        {
            MoveSelected(-1);
        }

        private void _btnDown_Click(object sender, EventArgs e)
        {
            MoveSelected(1);
        }

        private void _lbxFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the button states in step with selections the user makes in the ListBox.
            UpdateButtons();
        }
    }
}
