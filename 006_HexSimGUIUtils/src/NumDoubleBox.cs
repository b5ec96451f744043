namespace HexSimGUIUtils
{
	/// <summary>
	/// A TextBox that only accepts doubles.
	/// </summary>
	public class NumDoubleBox : System.Windows.Forms.TextBox
	{
		/// <summary>
		/// The private double value so that the cast only occurs once
		/// </summary>
		private double _dblVal;

		/// <summary>
		/// The private double decimals so that the cast only occurs once
		/// </summary>
		private int _decimals;

		/// <summary>
		/// A private variable to hold AutoFormat setting
		/// </summary>
		private bool _autoFormat;
		/// <summary>
		/// A flag that indicates if the entered number should be automatically formatted
		/// 
		/// If True, values below 1 are shown with at least 8 decimals, otherwise, Decimals is used.
		/// </summary>
		public bool AutoFormat
		{
			get{return _autoFormat;}
			set{_autoFormat = value;}
		}

		/// <summary>
		/// The number of decimals to display
		/// </summary>
		public int Decimals
		{
			get{return this._decimals;}
			// Negative values are clamped to 0, so the "F" format string below never receives a
			// negative precision.
			set{_decimals = (value < 0 ? 0 : value);}
		}

		/// <summary>
		/// Set double number and have the Text rpresentation updated.
		/// </summary>
		public double Number
		{
			get{return this._dblVal;}
			set{
				// Assigning Number rewrites Text at once, so any text the user typed and has not
				// yet left the box is replaced.
				this._dblVal = value;
				SetTextToNumber(_dblVal);
			}
		}

		/// <summary>
		/// Create a new NumDoubleBox and initialize private variables.
		/// </summary>
		public NumDoubleBox() : base()
		{
			_dblVal = 0.0;
			_decimals = 4;
			_autoFormat = false;
		}

		/// <summary>
		/// When this control loses the cursor, parse the entered data and make sure its numeric
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLeave(System.EventArgs e)
		{
			// On a failed parse the previous value is kept and redisplayed below, which undoes
			// invalid text instead of reporting it.
			try
			{
				// double.Parse uses the current culture, so the accepted decimal separator follows
				// the user's locale settings.
				double dbl = double.Parse(this.Text);

				_dblVal = dbl;
			}
			catch
			{
				//ignore any parsing errors.
			}

			//format the number in the text field
			SetTextToNumber(_dblVal);

			base.OnLeave(e);
		}

		/// <summary>
		/// Reset the Text presentation to the given number
		/// </summary>
		/// <param name="value"></param>
		private void SetTextToNumber(double value)
		{
			int dec = this.Decimals;
			// With AutoFormat on, 0.00012 at Decimals 4 shows as "0.00012000" rather than
			// "0.0001"; negative values also count as below 1.
			if(this.AutoFormat && value < 1 && this.Decimals < 8) { dec = 8; }//special format
			this.Text = value.ToString("F" + dec);//format string: Fixed-point notation
		}

	}
}
