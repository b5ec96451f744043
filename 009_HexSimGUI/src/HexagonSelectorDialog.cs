/*
 * Lets the user pick one of the six hexagons around a center hex and reports the picked hex id.
 * SetDataSource takes the center id, a score array indexed by hex id and the grid, then looks up
 * and checks the neighbors. UpdateButtonState redraws every button from that shared state after
 * each data change or click. Each neighbor button's position in _hexagonButtons doubles as the
 * index into the grid's neighbor array. NeighorHexId reads the choice after OK closes the dialog.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using HexSimDomain;

#endregion

namespace HexSimGUI
{
    public partial class HexagonSelectorDialog : Form
    {
        #region Instance Fields

        private GridGeometry _grid;
        /// <summary>
        /// Indexed directly by hex id, so slot 0 is never a real hex and the array must hold the
        /// grid's hex count plus one.
        /// </summary>
        private float[] _hmScores;
        private UInt32 _centerHex;    // center of the selector's grid (ie, the "current" hex)
        /// <summary>
        /// Null when there is no data source or validation failed, which hides all six neighbor
        /// buttons.
        /// </summary>
        private UInt32[] _neighbors;

        List<Button> _hexagonButtons;
        Button _clickedButton;
        /// <summary>
        /// Captured before any highlight is applied so every redraw can clear the previous
        /// selection's colour.
        /// </summary>
        Color _defaultButtonBackColor;

        #endregion

        #region Properties

        /// <summary>
        /// Maps the clicked button's list position to the same position in _neighbors; returns 0
        /// when nothing is selected or no neighbors are loaded.
        /// </summary>
        public UInt32 NeighorHexId
        {
            get
            {
                UInt32 newHexId = 0;

                if (_clickedButton != null && _neighbors != null)
                {
                    int index = _hexagonButtons.IndexOf(_clickedButton);
                    if (index >= 0)
                    {
                        newHexId = _neighbors[index];
                    }
                }

                return newHexId;
            }
        }

        #endregion

        #region Constructor

        public HexagonSelectorDialog()
        {
            InitializeComponent();

            _defaultButtonBackColor = _btnUpLeft.BackColor;

            _hexagonButtons = new List<Button>();

            // THIS ORDER MATCHES THE INDEXING OF THE HEXAGON'S NEIGHBORS REPORTED BY THE GRID

            _hexagonButtons.Add(_btnUpRight);
            _hexagonButtons.Add(_btnRight);
            _hexagonButtons.Add(_btnDownRight);
            _hexagonButtons.Add(_btnDownLeft);
            _hexagonButtons.Add(_btnLeft);
            _hexagonButtons.Add(_btnUpLeft);

            for (int i = 0; i < _hexagonButtons.Count; i++)
            {
                _hexagonButtons[i].Click += new EventHandler(this.HexagonButton_Click);
            }

            // Starts with no data, so every neighbor button is hidden and OK is disabled until
            // SetDataSource runs.
            _clickedButton = null;
            UpdateButtonState();
        }

        #endregion

        #region Instance Methods

        public void SetDataSource(UInt32 hexId, float[] hmScores, GridGeometry grid)
        {
            _centerHex = hexId;
            _hmScores = hmScores;
            _grid = grid;
            _neighbors = null;

            // For example, a grid of 100 hexes needs 101 scores and a center id from 1 to 100;
            // anything else leaves _neighbors null.
            if (_grid != null && _hmScores != null && _hmScores.Length == _grid.HexCount + 1 &&
                _centerHex > 0 && _centerHex < _hmScores.Length)
            {
                _neighbors = _grid.GetNeighbors(_centerHex);

                //  confirm all of the neighbors will always be subscripted on the array...

                foreach (UInt32 h in _neighbors)
                {
                    // One out-of-range neighbor discards the whole set rather than just its
                    // button.
                    if ((long)h >= _hmScores.Length)
                    {
                        _neighbors = null;
                        break;
                    }
                }
            }

            UpdateButtonState();
        }

        private void UpdateButtonState()
        {
            //  there are 6 buttons for the neighboring hexagons

            for (int i = 0; i < _hexagonButtons.Count; i++)
            {
                bool haveNeighbor = _neighbors != null && i < _neighbors.Length;

                UInt32 hId = haveNeighbor ? _neighbors[i] : 0;

                // An id of 0 hides the button; a nonzero id shows its number but is clickable only
                // when its score is above 0.
                bool isUsableNeighbor = (hId != 0);

                string text = (isUsableNeighbor ? hId.ToString() : string.Empty);

                float hmScore = (isUsableNeighbor ? _hmScores[hId] : 0);

                bool isEnabled = (hmScore > 0);

                _hexagonButtons[i].Text = text;
                _hexagonButtons[i].Enabled = isEnabled;
                _hexagonButtons[i].BackColor = _defaultButtonBackColor;
                _hexagonButtons[i].Visible = isUsableNeighbor;
            }

            // Restores the highlight the loop just cleared; a selection whose button is now
            // disabled is dropped, which also disables OK.
            if (_clickedButton != null && _clickedButton.Enabled)
            {
                _clickedButton.BackColor = System.Drawing.Color.Aquamarine;
            }
            else
            {
                _clickedButton = null;
            }

            //  and there's one button for the current hex...

            _btnCenter.Text = _centerHex.ToString();
            _btnCenter.Enabled = false;

            _btnCancel.Enabled = true;
            _bntOK.Enabled = (_clickedButton != null);
        }

        private void HexagonButton_Click(object sender, EventArgs e)
        {
            _clickedButton = sender as Button;
            UpdateButtonState();
        }

        private void _bntOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a dialog shown with ShowDialog and hands this result to
            // the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion
    }
}
