/*
 * Carries the outcome of an operation as a pass flag, a severity and message text. It converts
 * implicitly to bool, so callers can write if (!result). Status and Level are kept in step:
 * setting Status picks Ok or Error, while SetStatus derives the flag from a level.
 */
using System;

namespace HexSimDomain
{
    public class MethodResult : ICloneable
    {
        bool _status;
        String _text;
        FailLevel _level;

        #region Constructors -------------------------------

        public MethodResult(FailLevel level, String text)
        {
            SetStatus(level, text);
        }

        public MethodResult(bool status, String trueText, String falseText)
            : this(status, status ? trueText : falseText)
        {
        }

        public MethodResult(bool status, string text)
        {
            Status = status;
            Text = text;
        }

        public MethodResult(bool status)
            : this(status, "")
        {
        }

        #endregion ---------------------------------------

        #region Properties ---------------------------------------

        public bool Status
        {
            get { return _status; }
            // Overwrites any Information or Warning level with Ok or Error.
            set
            {
                _status = value;
                _level = (_status) ? FailLevel.Ok : FailLevel.Error;
            }
        }
        public String Text
        {
            get { return _text; }
            set { _text = value; }
        }
        public FailLevel Level
        {
            get
            {
                return _level;
            }
        }

        #endregion ---------------------------------------

        #region Cloning ---------------------------------------

        public object Clone()
        {
            // A shallow copy suffices, since the fields are a bool, an immutable string and an
            // enum.
            MethodResult clone = (MethodResult)this.MemberwiseClone();
            return clone;
        }

        #endregion ---------------------------------------

        #region Methods ---------------------------

        /// <summary>
        /// The flag becomes the conjunction of both flags. On failure the more severe level wins by
        /// enum order, so Warning combined with Error gives Error. Non-empty texts are joined with
        /// a newline.
        /// </summary>
        public void AND(MethodResult inst)
        {
            _status = _status && inst.Status;
            if (_status)
            {
                _level = FailLevel.Ok;
            }
            else
            {
                if ((int)_level < (int)inst.Level)
                    _level = inst.Level;
            }
            if (inst.Text != "")
            {
                Text = ((Text == "") ? (inst.Text) : (Text + "\n" + inst.Text));
            }
        }
        public void SetStatus( FailLevel level )
        {
            SetStatus(level, "");
        }
        public void SetStatus(FailLevel level, string failureText)
        {
            // Only Ok counts as success; Information and Warning leave the flag false.
            _status = (level == FailLevel.Ok);
            _level = level;
            _text = failureText;
        }

        #endregion

        public enum FailLevel
        {
            Ok,
            Information,
            Warning,
            Error
        }

        static public implicit operator bool(MethodResult inst)
        {
            return inst.Status;
        }
    };
}
