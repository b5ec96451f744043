/*
 * Holds one varied parameter: the scenario element it writes into, its CLR value type, its display
 * and container names, and the range and increment count chosen by the user. Validation depends on
 * the mode. In uniform mode MinValue and MaxValue must form a proper range with a usable step. In
 * normal mode only their finiteness is checked, through the mean and deviation validators.
 * ValidForGeneration combines the checks for the active mode and is what AppInfoData calls before
 * generating.
 */
using System;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Schema;

using HexSimDomain;

namespace SensitivityAnalysis
{
    public class AppInfoRecord
    {
        /// <summary>
        /// The live element in the loaded document. Generate writes each assigned value into its
        /// InnerText.
        /// </summary>
        private XmlElement _element;
        private Type _valueType;
        private string _name;
        private ContainerType _containerType;
        private string _containerName;
        /// <summary>
        /// The value parsed from the document at load time. Generation does not read it.
        /// </summary>
        private Double _currentValue;

        private Double _minValue;
        private Double _maxValue;

        private uint _increments;
        private bool _isActive;

        private bool _useNormal;

        public XmlElement Element
        {
            get { return _element; }
        }
        public Type ValueType
        {
            get { return _valueType; }
        }
        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }
        public ContainerType Container
        {
            get { return _containerType; }
        }
        public string ContainerName
        {
            get { return _containerName; }
        }
        public string ParameterName
        {
            get { return _name; }
        }
        public Double MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }
        public Double CurrentValue
        {
            get { return _currentValue; }
            set { _currentValue = value; }
        }
        public Double MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }
        public uint Increments
        {
            get { return _increments; }
            set { _increments = value; }
        }

        /// <summary>
        /// New records start inactive with zero bounds and zero increments. They pass validation
        /// while inactive and fail it as soon as they are activated, until the caller sets their
        /// values.
        /// </summary>
        public AppInfoRecord(XmlElement element, Type type, string name,
            ContainerType containerType, string containerName,
            Double currentValue, bool useNormal)
        {
            _element = element;
            _valueType = type;
            _name = name;
            _containerType = containerType;
            _containerName = containerName;
            _currentValue = currentValue;
            _minValue = 0;
            _maxValue = 0;
            _increments = 0;
            _isActive = false;
            _useNormal = useNormal;
        }

        /// <summary>
        /// Checks apply only while the record is active. Equality is tested first, so equal bounds
        /// report equality even if both are NaN-free and in range otherwise.
        /// </summary>
        public MethodResult ValidMinValue()
        {
            MethodResult result = new MethodResult(true);
            if (_isActive)
            {
                if (_minValue == _maxValue)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Minimum value equals Maximum value.");
                }
                else if (_minValue > _maxValue)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Minimum value is greater than Maximum value.");
                }
                else if (Double.IsInfinity(_minValue) || Double.IsNaN(_minValue))
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Mimimum value is not valid.");
                }
            }

            return result;
        }
        /// <summary>
        /// Mirrors ValidMinValue in the same order, but reports the problem from the side of the
        /// maximum.
        /// </summary>
        public MethodResult ValidMaxValue()
        {
            MethodResult result = new MethodResult(true);
            if (_isActive)
            {
                if (_maxValue == _minValue)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Maximum value equals Minimum value.");
                }
                else if (_maxValue < _minValue)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Maximum value is less than Minimum value.");
                }
                else if (Double.IsInfinity(_maxValue) || Double.IsNaN(_maxValue))
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Maximum value is not valid.");
                }
            }

            return result;
        }

        /// <summary>
        /// Checks MaxValue without regard to IsActive. In normal mode MaxValue is the scale applied
        /// to each deviate in AppInfoData.Generate.
        /// </summary>
        public MethodResult ValidMeanValue()
        {
            MethodResult result = new MethodResult(true);
            if (Double.IsInfinity(_maxValue) || Double.IsNaN(_maxValue))
            {
                result.SetStatus(MethodResult.FailLevel.Error, "Mean value is not valid.");
            }

            return result;
        }
        /// <summary>
        /// Checks MinValue, again without regard to IsActive. Generate adds MinValue to each scaled
        /// deviate.
        /// </summary>
        public MethodResult ValidDeviationValue()
        {
            MethodResult result = new MethodResult(true);
            if (Double.IsInfinity(_minValue) || Double.IsNaN(_minValue))
            {
                result.SetStatus(MethodResult.FailLevel.Error, "Deviation value is not valid.");
            }

            return result;
        }

        /// <summary>
        /// At least two increments are required in both modes. In uniform mode an integer type
        /// truncates the step, so min 0, max 3 and 5 increments give a step of 0.75, which becomes
        /// 0 and fails.
        /// </summary>
        public MethodResult ValidIncrements()
        {
            MethodResult result = new MethodResult(true);
            if (_isActive)
            {
                if (_increments < 2)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Not enough increments.");
                }
                else if (!_useNormal)
                {
                    Double increment = (_maxValue - _minValue) / (_increments - 1);
                    if (Type.GetTypeCode(_valueType)>TypeCode.Char && Type.GetTypeCode(_valueType)<TypeCode.Single) { increment = (int)increment; }
                    if (increment == 0) { result.SetStatus(MethodResult.FailLevel.Error, "Increment interval size is too small."); }
                }
            }

            return result;
        }

        public MethodResult ValidForGeneration()
        {
            MethodResult result = new MethodResult(true);
            if (_isActive)
            {
                // The first validator picked by mode becomes the result, and the others are folded
                // into it with AND. An inactive record returns the initial success.
                result = (_useNormal ? ValidDeviationValue() : ValidMinValue());
                result.AND(_useNormal ? ValidMeanValue() : ValidMaxValue());
                result.AND(ValidIncrements());
            }
            return result;
        }
    }
}
