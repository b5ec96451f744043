/*
 * Maps per-hexagon scores to palette colors for drawing a hex map, using one palette shared by
 * every instance. The static constructor builds the candidate palettes, keeps only those that pass
 * their own validation, and selects the first kept one; the static Select and Reset methods then
 * change that shared choice for every instance at once. An instance holds one float score per
 * hexagon, loaded either from a series timestep or taken from a caller's array, plus a minimum and
 * maximum. GetColorIndex scales a score against that range into an index from 0 to 101, and
 * GetColor looks the index up in the current palette. Index 0 and 101 are reserved ends, and
 * validation requires palette tables to hold exactly those 102 entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;

namespace HexSimDomain
{
    public class SpatialDataAndColor
    {

        #region color providers

        /// <summary>
        /// Base of the palettes: turns an index into a color and reports through IsValidForUse
        /// whether the palette may be offered; subclasses add table checks to the name check here.
        /// </summary>
        private abstract class ColorProvider
        {
            private string _name;
            public ColorProvider(string name)
            {
                // A null or empty name is replaced by ToString(), which the class does not
                // override, so the name falls back to the runtime type name.
                _name = string.IsNullOrEmpty(name) ? this.ToString() : name;
            }
            public string Name { get { return _name; } }
            /// <summary>
            /// Callers pass indexes from GetColorIndex or loop counters from 0 to 101; each
            /// subclass decides how indexes outside its table are handled.
            /// </summary>
            public abstract Color GetColorEntry( int idx );
            /// <summary>
            /// Starts from a passing result and downgrades it to Error when the name is empty; the
            /// static constructor drops any provider whose result does not pass.
            /// </summary>
            public virtual MethodResult IsValidForUse()
            {
                MethodResult result = new MethodResult( true );
                if ( string.IsNullOrEmpty( _name ) )
                {
                    result.SetStatus( MethodResult.FailLevel.Error, "ColorProvider: No Name specified." );
                }
                return result;
            }
        }

        #endregion color providers

        #region members

        #region class attributes

        /// <summary>
        /// Inline XML palettes parsed once in the static constructor; each root holds argbColor
        /// elements that are read in document order.
        /// </summary>
        private static string blueRedColors;
        private static string redBlueColors;
        private static string yellowCyanColors;

        /// <summary>
        /// Palettes that survived validation, in insertion order, so index 0 is the first valid
        /// one, which ResetToDefaultColorProvider returns to.
        /// </summary>
        private static List<ColorProvider> _availableColorProviders;
        /// <summary>
        /// Static, so SelectColorProvider changes the colors returned by every instance and by
        /// GetCurrentColorMap at the same time.
        /// </summary>
        private static ColorProvider _currentColorProvider;

        #endregion class attributes

        private HexMapSeries _series;
        private uint _timestep;
        /// <summary>
        /// Score per hexagon, indexed directly by hexagon id; null means no data, which makes every
        /// hexagon take index 101.
        /// </summary>
        private float[] _data;
        /// <summary>
        /// Together with _maximum, this gives the range that GetColorIndex scales scores against;
        /// SetValue can widen the range but never narrows it.
        /// </summary>
        private float _minimum;
        private float _maximum;

        private GridGeometry _grid;

        #endregion members

        #region static methods

        /// <summary>
        /// Runs once before the first use of the class, so the provider list and the current
        /// selection exist before any static or instance call needs them.
        /// </summary>
        static SpatialDataAndColor()
        {
            // The alpha attribute is present but the XML constructor ignores it, and the root's
            // name attribute is not read either; the provider name comes from the argument to
            // CreateColorProviderFromXml. To be kept, a string must yield exactly 102 colors, with
            // black (0,0,0) first and (200,200,200) last.
            blueRedColors = @"<?xml version=""1.0"" encoding=""utf-16""?><colorProviderData name=""Blue-Red.xml""><argbColor alpha=""255"" red=""0"" green=""0"" blue=""0"" /><argbColor alpha=""255"" red=""50"" green=""100"" blue=""250"" /><argbColor alpha=""255"" red=""54"" green=""103"" blue=""245"" /><argbColor alpha=""255"" red=""58"" green=""106"" blue=""240"" /><argbColor alpha=""255"" red=""62"" green=""109"" blue=""235"" /><argbColor alpha=""255"" red=""66"" green=""112"" blue=""230"" /><argbColor alpha=""255"" red=""70"" green=""115"" blue=""225"" /><argbColor alpha=""255"" red=""74"" green=""118"" blue=""220"" /><argbColor alpha=""255"" red=""78"" green=""121"" blue=""215"" /><argbColor alpha=""255"" red=""82"" green=""124"" blue=""210"" /><argbColor alpha=""255"" red=""86"" green=""127"" blue=""205"" /><argbColor alpha=""255"" red=""90"" green=""130"" blue=""200"" /><argbColor alpha=""255"" red=""94"" green=""133"" blue=""195"" /><argbColor alpha=""255"" red=""98"" green=""136"" blue=""190"" /><argbColor alpha=""255"" red=""102"" green=""139"" blue=""185"" /><argbColor alpha=""255"" red=""106"" green=""142"" blue=""180"" /><argbColor alpha=""255"" red=""110"" green=""145"" blue=""175"" /><argbColor alpha=""255"" red=""114"" green=""148"" blue=""170"" /><argbColor alpha=""255"" red=""118"" green=""151"" blue=""165"" /><argbColor alpha=""255"" red=""122"" green=""154"" blue=""160"" /><argbColor alpha=""255"" red=""126"" green=""157"" blue=""155"" /><argbColor alpha=""255"" red=""130"" green=""160"" blue=""150"" /><argbColor alpha=""255"" red=""134"" green=""163"" blue=""145"" /><argbColor alpha=""255"" red=""138"" green=""166"" blue=""140"" /><argbColor alpha=""255"" red=""142"" green=""169"" blue=""135"" /><argbColor alpha=""255"" red=""146"" green=""172"" blue=""130"" /><argbColor alpha=""255"" red=""150"" green=""175"" blue=""125"" /><argbColor alpha=""255"" red=""154"" green=""178"" blue=""120"" /><argbColor alpha=""255"" red=""158"" green=""181"" blue=""115"" /><argbColor alpha=""255"" red=""162"" green=""184"" blue=""110"" /><argbColor alpha=""255"" red=""166"" green=""187"" blue=""105"" /><argbColor alpha=""255"" red=""170"" green=""190"" blue=""100"" /><argbColor alpha=""255"" red=""174"" green=""193"" blue=""95"" /><argbColor alpha=""255"" red=""178"" green=""196"" blue=""90"" /><argbColor alpha=""255"" red=""182"" green=""199"" blue=""85"" /><argbColor alpha=""255"" red=""186"" green=""202"" blue=""80"" /><argbColor alpha=""255"" red=""190"" green=""205"" blue=""75"" /><argbColor alpha=""255"" red=""194"" green=""208"" blue=""70"" /><argbColor alpha=""255"" red=""198"" green=""211"" blue=""65"" /><argbColor alpha=""255"" red=""202"" green=""214"" blue=""60"" /><argbColor alpha=""255"" red=""206"" green=""217"" blue=""55"" /><argbColor alpha=""255"" red=""210"" green=""220"" blue=""50"" /><argbColor alpha=""255"" red=""214"" green=""223"" blue=""45"" /><argbColor alpha=""255"" red=""218"" green=""226"" blue=""40"" /><argbColor alpha=""255"" red=""222"" green=""229"" blue=""35"" /><argbColor alpha=""255"" red=""226"" green=""232"" blue=""30"" /><argbColor alpha=""255"" red=""230"" green=""235"" blue=""25"" /><argbColor alpha=""255"" red=""234"" green=""238"" blue=""20"" /><argbColor alpha=""255"" red=""238"" green=""241"" blue=""15"" /><argbColor alpha=""255"" red=""242"" green=""244"" blue=""10"" /><argbColor alpha=""255"" red=""250"" green=""250"" blue=""5"" /><argbColor alpha=""255"" red=""248"" green=""246"" blue=""0"" /><argbColor alpha=""255"" red=""246"" green=""242"" blue=""0"" /><argbColor alpha=""255"" red=""244"" green=""238"" blue=""0"" /><argbColor alpha=""255"" red=""242"" green=""234"" blue=""0"" /><argbColor alpha=""255"" red=""240"" green=""230"" blue=""0"" /><argbColor alpha=""255"" red=""238"" green=""226"" blue=""0"" /><argbColor alpha=""255"" red=""236"" green=""222"" blue=""0"" /><argbColor alpha=""255"" red=""234"" green=""218"" blue=""0"" /><argbColor alpha=""255"" red=""232"" green=""214"" blue=""0"" /><argbColor alpha=""255"" red=""230"" green=""210"" blue=""0"" /><argbColor alpha=""255"" red=""228"" green=""206"" blue=""0"" /><argbColor alpha=""255"" red=""226"" green=""202"" blue=""0"" /><argbColor alpha=""255"" red=""224"" green=""198"" blue=""0"" /><argbColor alpha=""255"" red=""222"" green=""194"" blue=""0"" /><argbColor alpha=""255"" red=""220"" green=""190"" blue=""0"" /><argbColor alpha=""255"" red=""218"" green=""186"" blue=""0"" /><argbColor alpha=""255"" red=""216"" green=""182"" blue=""0"" /><argbColor alpha=""255"" red=""214"" green=""178"" blue=""0"" /><argbColor alpha=""255"" red=""212"" green=""174"" blue=""0"" /><argbColor alpha=""255"" red=""210"" green=""170"" blue=""0"" /><argbColor alpha=""255"" red=""208"" green=""166"" blue=""0"" /><argbColor alpha=""255"" red=""206"" green=""162"" blue=""0"" /><argbColor alpha=""255"" red=""204"" green=""158"" blue=""0"" /><argbColor alpha=""255"" red=""202"" green=""154"" blue=""0"" /><argbColor alpha=""255"" red=""200"" green=""150"" blue=""0"" /><argbColor alpha=""255"" red=""198"" green=""146"" blue=""0"" /><argbColor alpha=""255"" red=""196"" green=""142"" blue=""0"" /><argbColor alpha=""255"" red=""194"" green=""138"" blue=""0"" /><argbColor alpha=""255"" red=""192"" green=""134"" blue=""0"" /><argbColor alpha=""255"" red=""190"" green=""130"" blue=""0"" /><argbColor alpha=""255"" red=""188"" green=""126"" blue=""0"" /><argbColor alpha=""255"" red=""186"" green=""122"" blue=""0"" /><argbColor alpha=""255"" red=""184"" green=""118"" blue=""0"" /><argbColor alpha=""255"" red=""182"" green=""114"" blue=""0"" /><argbColor alpha=""255"" red=""180"" green=""110"" blue=""0"" /><argbColor alpha=""255"" red=""178"" green=""106"" blue=""0"" /><argbColor alpha=""255"" red=""176"" green=""102"" blue=""0"" /><argbColor alpha=""255"" red=""174"" green=""98"" blue=""0"" /><argbColor alpha=""255"" red=""172"" green=""94"" blue=""0"" /><argbColor alpha=""255"" red=""170"" green=""90"" blue=""0"" /><argbColor alpha=""255"" red=""168"" green=""86"" blue=""0"" /><argbColor alpha=""255"" red=""166"" green=""82"" blue=""0"" /><argbColor alpha=""255"" red=""164"" green=""78"" blue=""0"" /><argbColor alpha=""255"" red=""162"" green=""74"" blue=""0"" /><argbColor alpha=""255"" red=""160"" green=""70"" blue=""0"" /><argbColor alpha=""255"" red=""158"" green=""66"" blue=""0"" /><argbColor alpha=""255"" red=""156"" green=""62"" blue=""0"" /><argbColor alpha=""255"" red=""154"" green=""58"" blue=""0"" /><argbColor alpha=""255"" red=""152"" green=""54"" blue=""0"" /><argbColor alpha=""255"" red=""150"" green=""50"" blue=""0"" /><argbColor alpha=""255"" red=""200"" green=""200"" blue=""200"" /></colorProviderData>";
            redBlueColors = @"<?xml version=""1.0"" encoding=""utf-16""?><colorProviderData name=""Red-Blue.xml""><argbColor alpha=""255"" red=""0"" green=""0"" blue=""0"" /><argbColor alpha=""255"" red=""150"" green=""50"" blue=""0"" /><argbColor alpha=""255"" red=""152"" green=""54"" blue=""0"" /><argbColor alpha=""255"" red=""154"" green=""58"" blue=""0"" /><argbColor alpha=""255"" red=""156"" green=""62"" blue=""0"" /><argbColor alpha=""255"" red=""158"" green=""66"" blue=""0"" /><argbColor alpha=""255"" red=""160"" green=""70"" blue=""0"" /><argbColor alpha=""255"" red=""162"" green=""74"" blue=""0"" /><argbColor alpha=""255"" red=""164"" green=""78"" blue=""0"" /><argbColor alpha=""255"" red=""166"" green=""82"" blue=""0"" /><argbColor alpha=""255"" red=""168"" green=""86"" blue=""0"" /><argbColor alpha=""255"" red=""170"" green=""90"" blue=""0"" /><argbColor alpha=""255"" red=""172"" green=""94"" blue=""0"" /><argbColor alpha=""255"" red=""174"" green=""98"" blue=""0"" /><argbColor alpha=""255"" red=""176"" green=""102"" blue=""0"" /><argbColor alpha=""255"" red=""178"" green=""106"" blue=""0"" /><argbColor alpha=""255"" red=""180"" green=""110"" blue=""0"" /><argbColor alpha=""255"" red=""182"" green=""114"" blue=""0"" /><argbColor alpha=""255"" red=""184"" green=""118"" blue=""0"" /><argbColor alpha=""255"" red=""186"" green=""122"" blue=""0"" /><argbColor alpha=""255"" red=""188"" green=""126"" blue=""0"" /><argbColor alpha=""255"" red=""190"" green=""130"" blue=""0"" /><argbColor alpha=""255"" red=""192"" green=""134"" blue=""0"" /><argbColor alpha=""255"" red=""194"" green=""138"" blue=""0"" /><argbColor alpha=""255"" red=""196"" green=""142"" blue=""0"" /><argbColor alpha=""255"" red=""198"" green=""146"" blue=""0"" /><argbColor alpha=""255"" red=""200"" green=""150"" blue=""0"" /><argbColor alpha=""255"" red=""202"" green=""154"" blue=""0"" /><argbColor alpha=""255"" red=""204"" green=""158"" blue=""0"" /><argbColor alpha=""255"" red=""206"" green=""162"" blue=""0"" /><argbColor alpha=""255"" red=""208"" green=""166"" blue=""0"" /><argbColor alpha=""255"" red=""210"" green=""170"" blue=""0"" /><argbColor alpha=""255"" red=""212"" green=""174"" blue=""0"" /><argbColor alpha=""255"" red=""214"" green=""178"" blue=""0"" /><argbColor alpha=""255"" red=""216"" green=""182"" blue=""0"" /><argbColor alpha=""255"" red=""218"" green=""186"" blue=""0"" /><argbColor alpha=""255"" red=""220"" green=""190"" blue=""0"" /><argbColor alpha=""255"" red=""222"" green=""194"" blue=""0"" /><argbColor alpha=""255"" red=""224"" green=""198"" blue=""0"" /><argbColor alpha=""255"" red=""226"" green=""202"" blue=""0"" /><argbColor alpha=""255"" red=""228"" green=""206"" blue=""0"" /><argbColor alpha=""255"" red=""230"" green=""210"" blue=""0"" /><argbColor alpha=""255"" red=""232"" green=""214"" blue=""0"" /><argbColor alpha=""255"" red=""234"" green=""218"" blue=""0"" /><argbColor alpha=""255"" red=""236"" green=""222"" blue=""0"" /><argbColor alpha=""255"" red=""238"" green=""226"" blue=""0"" /><argbColor alpha=""255"" red=""240"" green=""230"" blue=""0"" /><argbColor alpha=""255"" red=""242"" green=""234"" blue=""0"" /><argbColor alpha=""255"" red=""244"" green=""238"" blue=""0"" /><argbColor alpha=""255"" red=""246"" green=""242"" blue=""0"" /><argbColor alpha=""255"" red=""248"" green=""246"" blue=""0"" /><argbColor alpha=""255"" red=""250"" green=""250"" blue=""5"" /><argbColor alpha=""255"" red=""242"" green=""244"" blue=""10"" /><argbColor alpha=""255"" red=""238"" green=""241"" blue=""15"" /><argbColor alpha=""255"" red=""234"" green=""238"" blue=""20"" /><argbColor alpha=""255"" red=""230"" green=""235"" blue=""25"" /><argbColor alpha=""255"" red=""226"" green=""232"" blue=""30"" /><argbColor alpha=""255"" red=""222"" green=""229"" blue=""35"" /><argbColor alpha=""255"" red=""218"" green=""226"" blue=""40"" /><argbColor alpha=""255"" red=""214"" green=""223"" blue=""45"" /><argbColor alpha=""255"" red=""210"" green=""220"" blue=""50"" /><argbColor alpha=""255"" red=""206"" green=""217"" blue=""55"" /><argbColor alpha=""255"" red=""202"" green=""214"" blue=""60"" /><argbColor alpha=""255"" red=""198"" green=""211"" blue=""65"" /><argbColor alpha=""255"" red=""194"" green=""208"" blue=""70"" /><argbColor alpha=""255"" red=""190"" green=""205"" blue=""75"" /><argbColor alpha=""255"" red=""186"" green=""202"" blue=""80"" /><argbColor alpha=""255"" red=""182"" green=""199"" blue=""85"" /><argbColor alpha=""255"" red=""178"" green=""196"" blue=""90"" /><argbColor alpha=""255"" red=""174"" green=""193"" blue=""95"" /><argbColor alpha=""255"" red=""170"" green=""190"" blue=""100"" /><argbColor alpha=""255"" red=""166"" green=""187"" blue=""105"" /><argbColor alpha=""255"" red=""162"" green=""184"" blue=""110"" /><argbColor alpha=""255"" red=""158"" green=""181"" blue=""115"" /><argbColor alpha=""255"" red=""154"" green=""178"" blue=""120"" /><argbColor alpha=""255"" red=""150"" green=""175"" blue=""125"" /><argbColor alpha=""255"" red=""146"" green=""172"" blue=""130"" /><argbColor alpha=""255"" red=""142"" green=""169"" blue=""135"" /><argbColor alpha=""255"" red=""138"" green=""166"" blue=""140"" /><argbColor alpha=""255"" red=""134"" green=""163"" blue=""145"" /><argbColor alpha=""255"" red=""130"" green=""160"" blue=""150"" /><argbColor alpha=""255"" red=""126"" green=""157"" blue=""155"" /><argbColor alpha=""255"" red=""122"" green=""154"" blue=""160"" /><argbColor alpha=""255"" red=""118"" green=""151"" blue=""165"" /><argbColor alpha=""255"" red=""114"" green=""148"" blue=""170"" /><argbColor alpha=""255"" red=""110"" green=""145"" blue=""175"" /><argbColor alpha=""255"" red=""106"" green=""142"" blue=""180"" /><argbColor alpha=""255"" red=""102"" green=""139"" blue=""185"" /><argbColor alpha=""255"" red=""98"" green=""136"" blue=""190"" /><argbColor alpha=""255"" red=""94"" green=""133"" blue=""195"" /><argbColor alpha=""255"" red=""90"" green=""130"" blue=""200"" /><argbColor alpha=""255"" red=""86"" green=""127"" blue=""205"" /><argbColor alpha=""255"" red=""82"" green=""124"" blue=""210"" /><argbColor alpha=""255"" red=""78"" green=""121"" blue=""215"" /><argbColor alpha=""255"" red=""74"" green=""118"" blue=""220"" /><argbColor alpha=""255"" red=""70"" green=""115"" blue=""225"" /><argbColor alpha=""255"" red=""66"" green=""112"" blue=""230"" /><argbColor alpha=""255"" red=""62"" green=""109"" blue=""235"" /><argbColor alpha=""255"" red=""58"" green=""106"" blue=""240"" /><argbColor alpha=""255"" red=""54"" green=""103"" blue=""245"" /><argbColor alpha=""255"" red=""50"" green=""100"" blue=""250"" /><argbColor alpha=""255"" red=""200"" green=""200"" blue=""200"" /></colorProviderData>";
            yellowCyanColors= @"<?xml version=""1.0"" encoding=""utf-16""?><colorProviderData name=""Yellow-Cyan.xml""><argbColor alpha=""255"" red=""0"" green=""0"" blue=""0"" /><argbColor alpha=""255"" red=""255"" green=""255"" blue=""0"" /><argbColor alpha=""255"" red=""252"" green=""250"" blue=""2"" /><argbColor alpha=""255"" red=""250"" green=""245"" blue=""5"" /><argbColor alpha=""255"" red=""247"" green=""240"" blue=""7"" /><argbColor alpha=""255"" red=""245"" green=""235"" blue=""10"" /><argbColor alpha=""255"" red=""242"" green=""230"" blue=""12"" /><argbColor alpha=""255"" red=""239"" green=""225"" blue=""15"" /><argbColor alpha=""255"" red=""237"" green=""220"" blue=""18"" /><argbColor alpha=""255"" red=""234"" green=""215"" blue=""20"" /><argbColor alpha=""255"" red=""232"" green=""210"" blue=""23"" /><argbColor alpha=""255"" red=""229"" green=""205"" blue=""25"" /><argbColor alpha=""255"" red=""227"" green=""200"" blue=""28"" /><argbColor alpha=""255"" red=""224"" green=""195"" blue=""30"" /><argbColor alpha=""255"" red=""221"" green=""190"" blue=""33"" /><argbColor alpha=""255"" red=""219"" green=""185"" blue=""36"" /><argbColor alpha=""255"" red=""216"" green=""180"" blue=""38"" /><argbColor alpha=""255"" red=""214"" green=""175"" blue=""41"" /><argbColor alpha=""255"" red=""211"" green=""170"" blue=""43"" /><argbColor alpha=""255"" red=""208"" green=""165"" blue=""46"" /><argbColor alpha=""255"" red=""206"" green=""160"" blue=""49"" /><argbColor alpha=""255"" red=""203"" green=""155"" blue=""51"" /><argbColor alpha=""255"" red=""201"" green=""150"" blue=""54"" /><argbColor alpha=""255"" red=""198"" green=""145"" blue=""56"" /><argbColor alpha=""255"" red=""196"" green=""140"" blue=""59"" /><argbColor alpha=""255"" red=""193"" green=""135"" blue=""61"" /><argbColor alpha=""255"" red=""190"" green=""130"" blue=""64"" /><argbColor alpha=""255"" red=""188"" green=""125"" blue=""67"" /><argbColor alpha=""255"" red=""185"" green=""120"" blue=""69"" /><argbColor alpha=""255"" red=""183"" green=""115"" blue=""72"" /><argbColor alpha=""255"" red=""180"" green=""110"" blue=""74"" /><argbColor alpha=""255"" red=""178"" green=""105"" blue=""77"" /><argbColor alpha=""255"" red=""175"" green=""100"" blue=""79"" /><argbColor alpha=""255"" red=""172"" green=""95"" blue=""82"" /><argbColor alpha=""255"" red=""170"" green=""90"" blue=""85"" /><argbColor alpha=""255"" red=""167"" green=""85"" blue=""87"" /><argbColor alpha=""255"" red=""165"" green=""80"" blue=""90"" /><argbColor alpha=""255"" red=""162"" green=""75"" blue=""92"" /><argbColor alpha=""255"" red=""159"" green=""70"" blue=""95"" /><argbColor alpha=""255"" red=""157"" green=""65"" blue=""98"" /><argbColor alpha=""255"" red=""154"" green=""60"" blue=""100"" /><argbColor alpha=""255"" red=""152"" green=""55"" blue=""103"" /><argbColor alpha=""255"" red=""149"" green=""50"" blue=""105"" /><argbColor alpha=""255"" red=""147"" green=""45"" blue=""108"" /><argbColor alpha=""255"" red=""144"" green=""40"" blue=""110"" /><argbColor alpha=""255"" red=""141"" green=""35"" blue=""113"" /><argbColor alpha=""255"" red=""139"" green=""30"" blue=""116"" /><argbColor alpha=""255"" red=""136"" green=""25"" blue=""118"" /><argbColor alpha=""255"" red=""134"" green=""20"" blue=""121"" /><argbColor alpha=""255"" red=""131"" green=""15"" blue=""123"" /><argbColor alpha=""255"" red=""129"" green=""10"" blue=""126"" /><argbColor alpha=""255"" red=""126"" green=""10"" blue=""129"" /><argbColor alpha=""255"" red=""123"" green=""15"" blue=""131"" /><argbColor alpha=""255"" red=""121"" green=""20"" blue=""134"" /><argbColor alpha=""255"" red=""118"" green=""25"" blue=""136"" /><argbColor alpha=""255"" red=""116"" green=""30"" blue=""139"" /><argbColor alpha=""255"" red=""113"" green=""35"" blue=""141"" /><argbColor alpha=""255"" red=""110"" green=""40"" blue=""144"" /><argbColor alpha=""255"" red=""108"" green=""45"" blue=""147"" /><argbColor alpha=""255"" red=""105"" green=""50"" blue=""149"" /><argbColor alpha=""255"" red=""103"" green=""55"" blue=""152"" /><argbColor alpha=""255"" red=""100"" green=""60"" blue=""154"" /><argbColor alpha=""255"" red=""98"" green=""65"" blue=""157"" /><argbColor alpha=""255"" red=""95"" green=""70"" blue=""159"" /><argbColor alpha=""255"" red=""92"" green=""75"" blue=""162"" /><argbColor alpha=""255"" red=""90"" green=""80"" blue=""165"" /><argbColor alpha=""255"" red=""87"" green=""85"" blue=""167"" /><argbColor alpha=""255"" red=""85"" green=""90"" blue=""170"" /><argbColor alpha=""255"" red=""82"" green=""95"" blue=""172"" /><argbColor alpha=""255"" red=""79"" green=""100"" blue=""175"" /><argbColor alpha=""255"" red=""77"" green=""105"" blue=""178"" /><argbColor alpha=""255"" red=""74"" green=""110"" blue=""180"" /><argbColor alpha=""255"" red=""72"" green=""115"" blue=""183"" /><argbColor alpha=""255"" red=""69"" green=""120"" blue=""185"" /><argbColor alpha=""255"" red=""67"" green=""125"" blue=""188"" /><argbColor alpha=""255"" red=""64"" green=""130"" blue=""190"" /><argbColor alpha=""255"" red=""61"" green=""135"" blue=""193"" /><argbColor alpha=""255"" red=""59"" green=""140"" blue=""196"" /><argbColor alpha=""255"" red=""56"" green=""145"" blue=""198"" /><argbColor alpha=""255"" red=""54"" green=""150"" blue=""201"" /><argbColor alpha=""255"" red=""51"" green=""155"" blue=""203"" /><argbColor alpha=""255"" red=""49"" green=""160"" blue=""206"" /><argbColor alpha=""255"" red=""46"" green=""165"" blue=""208"" /><argbColor alpha=""255"" red=""43"" green=""170"" blue=""211"" /><argbColor alpha=""255"" red=""41"" green=""175"" blue=""214"" /><argbColor alpha=""255"" red=""38"" green=""180"" blue=""216"" /><argbColor alpha=""255"" red=""36"" green=""185"" blue=""219"" /><argbColor alpha=""255"" red=""33"" green=""190"" blue=""221"" /><argbColor alpha=""255"" red=""30"" green=""195"" blue=""224"" /><argbColor alpha=""255"" red=""28"" green=""200"" blue=""227"" /><argbColor alpha=""255"" red=""25"" green=""205"" blue=""229"" /><argbColor alpha=""255"" red=""23"" green=""210"" blue=""232"" /><argbColor alpha=""255"" red=""20"" green=""215"" blue=""234"" /><argbColor alpha=""255"" red=""18"" green=""220"" blue=""237"" /><argbColor alpha=""255"" red=""15"" green=""225"" blue=""239"" /><argbColor alpha=""255"" red=""12"" green=""230"" blue=""242"" /><argbColor alpha=""255"" red=""10"" green=""235"" blue=""245"" /><argbColor alpha=""255"" red=""7"" green=""240"" blue=""247"" /><argbColor alpha=""255"" red=""5"" green=""245"" blue=""250"" /><argbColor alpha=""255"" red=""2"" green=""250"" blue=""252"" /><argbColor alpha=""255"" red=""0"" green=""255"" blue=""255"" /><argbColor alpha=""255"" red=""200"" green=""200"" blue=""200"" /></colorProviderData>";

            // fill list with the available colors
            List<ColorProvider> colorLst = new List<ColorProvider>();
            // Added first, so if it passes validation it becomes the initial and reset selection.
            colorLst.Add( new DefaultColorProvider("Default") );
            // The name-only constructor computes its table in code instead of reading XML.
            colorLst.Add( new GeneralColorProvider( "Purple-Green" ) );
            colorLst.Add( CreateColorProviderFromXml( "Blue-Red", blueRedColors ) );
            colorLst.Add( CreateColorProviderFromXml( "Red-Blue", redBlueColors ) );
            colorLst.Add( CreateColorProviderFromXml( "Yellow-Cyan", yellowCyanColors ) );

            // keep only the valid color providers
            _availableColorProviders = new List<ColorProvider>();
            // A null entry here means CreateColorProviderFromXml failed to parse its string; an
            // invalid entry is, for example, an XML palette whose entry count is not 102.
            foreach ( ColorProvider cProv in colorLst )
            {
                if ( cProv != null && cProv.IsValidForUse() )
                {
                    _availableColorProviders.Add( cProv );
                }
            }
            // Throws ArgumentOutOfRangeException if no provider was kept, which would make the
            // type unusable for the rest of the process.
            _currentColorProvider = _availableColorProviders[0]; // Ok - it has at least one entry.
        }

        /// <summary>
        /// Parses the XML text and builds a table-based provider from its root element; any
        /// exception during loading yields null, which the static constructor filters out.
        /// </summary>
        private static ColorProvider CreateColorProviderFromXml( string name, string xmlString )
        {
            GeneralColorProvider cProv = null;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load( new StringReader( xmlString ) );
                // The constructor reads argbColor elements directly under the root, so the palette
                // entries must be children of the document element.
                cProv = new GeneralColorProvider( name, doc.DocumentElement );
            }
            catch ( Exception )
            {
            }
            return cProv;
        }

        #endregion static methods

        #region object methods

        #region attributes

        /// <summary>
        /// Null data is the state after SetMinimumAndMaximumValues runs with no series, or after
        /// the second constructor receives null scores.
        /// </summary>
        public bool HasData { get { return _data != null; } }
        public float[] Data { get { return _data; } }
        /// <summary>
        /// Scores built from the HexMap constructor have no series, so they report an empty name.
        /// </summary>
        public string SeriesName { get { return _series != null ? _series.Name : ""; } }
        public float MaxScore { get { return _maximum; } }
        public float MinScore { get { return _minimum; } }
        public uint TimeStep { get { return _timestep; } }

        #endregion attributes

        #region ctor

        /// <summary>
        /// Loads the scores for one timestep of the series and then sets the color range. With a
        /// null series, SetMinimumAndMaximumValues leaves the data null and the range 0..0.
        /// </summary>
        public SpatialDataAndColor( HexMapSeries series, uint timestep, GridGeometry grid )
        {
            _grid = grid;
            _series = series;
            _timestep = timestep;
            // The null check guards LoadHexMapData, which dereferences _series;
            // SetMinimumAndMaximumValues still runs so the range is reset.
            if (series != null)
            {
                LoadHexMapData();
            }
            SetMinimumAndMaximumValues();
        }

        /// <summary>
        /// Wraps scores the caller already holds; the range comes from the map's own MinScore and
        /// MaxScore, not from the array contents.
        /// </summary>
        public SpatialDataAndColor( HexMap hexmap, float[] scores, GridGeometry grid )
        {
            _grid = grid;
            _series = null;
            _timestep = 1;
            // Stores the reference, not a copy, so SetValue writes into the caller's array and the
            // caller's later edits show up here.
            _data = scores;
            _maximum = hexmap.MaxScore;
            _minimum = hexmap.MinScore;
        }

        #endregion ctor

        #region interface methods

        /// <summary>
        /// Combines the bucket index with the shared current palette; both calls are cheap, so this
        /// can be called once per hexagon while drawing.
        /// </summary>
        public Color GetColor( uint hexagon )
        {
            int entryIndex = GetColorIndex( hexagon );
            Color entryColor = GetColorEntry( entryIndex );
            return entryColor;
        }

        /// <summary>
        /// Gives 101 for no data or a zero score and 100 when the range is flat; otherwise the
        /// result is a bucket in 1..100. A range that spans zero is split so that negatives use
        /// buckets 1..50 and positives use 51..100. Hexagon ids past the array's end throw
        /// IndexOutOfRangeException.
        /// </summary>
        public int GetColorIndex( uint hexagon )
        {
            if ( _data == null )
            {
                return 101; // special color = gray
            }
            float value = _data[hexagon];
            // An exact zero is kept out of the scale so that empty hexagons look the same whatever
            // the range.
            if ( value == 0 )
            {
                return 101; // special color = gray
            }
            // Also prevents a division by zero in the single-range formula below.
            if ( _minimum == _maximum )
            {
                return 100; // special color = white
            }
            int bucket;
            // Single range, for example min=2, max=10, value=6: percent=0.5, bucket=50+1=51;
            // value=10 gives 101, which is clamped to 100. A value below the minimum gives a
            // negative percent, and int truncation toward zero can still give bucket 1 or less.
            if ( _minimum >= 0 || _maximum <= 0 )
            {
                // all positive or all negative, one range
                float percent = (value - _minimum) / (_maximum - _minimum);
                bucket = ((int) (percent * 100)) + 1; // +1 to avoid the special color entry
            }
            else if ( value < 0 )
            {
                // Both values are negative, so percent is positive. For example, min=-4, value=-2:
                // 0.5 gives 51-25=26, and value=-4 gives 1. A value below the minimum gives a
                // bucket under 1, which the palettes map to entry 0.
                float percent = value / _minimum;
                bucket = 51 - ((int) (percent * 50.0));
                // A tiny negative truncates to 0 and would give 51, which is the first positive
                // bucket; the clamp keeps negatives at or below 50.
                if ( bucket > 50 ) bucket = 50;
            }
            else
            {
                // For example, max=8, value=4: 51+25=76; value=8 gives 101, which the clamp below
                // lowers to 100. A tiny positive value gives 51.
                float percent = value / _maximum;
                bucket = 51 + ((int) (percent * 50.0));
            }
            // Keeps the top of the scale out of index 101, which is reserved for zero and missing
            // scores.
            if ( bucket > 100 ) bucket = 100;
            return bucket;
        }

        /// <summary>
        /// Reads the shared static selection, so the answer changes when another caller selects a
        /// different provider.
        /// </summary>
        public Color GetColorEntry( int idx )
        {
            return _currentColorProvider.GetColorEntry( idx );
        }

        /// <summary>
        /// The returned array has 102 entries covering every index GetColorIndex can return, for
        /// example for a legend. The result matches GetCurrentColorMap.
        /// </summary>
        public Color[] GetColorMap()
        {
            Color[] colorMap = new Color[102];
            for ( int i = 0; i < colorMap.Length; i++ )
            {
                colorMap[i] = GetColorEntry( i );
            }
            return colorMap;
        }

        /// <summary>
        /// Returns 0 when there is no data, which is the same value that GetColorIndex treats as
        /// empty. An id past the array's end throws.
        /// </summary>
        public float GetValue( uint hexId )
        {
            return _data != null ? _data[hexId] : 0;
        }

        /// <summary>
        /// Ignores writes when there is no data or the id is out of range. An accepted value only
        /// widens the range: lowering the current maximum leaves _maximum unchanged, so later
        /// colors are still scaled against the old peak.
        /// </summary>
        public void SetValue( uint hexagon, float value )
        {
            if ( _data != null && hexagon < _data.Length )
            {
                _data[hexagon] = value;
                // Because of the else-if, one value can move only one bound; when both bounds are
                // 0, a value of 5 sets the maximum and a value of -5 sets the minimum.
                if ( value > _maximum )
                {
                    _maximum = value;
                }
                else if ( value < _minimum )
                {
                    _minimum = value;
                }
            }
        }

        #region static calls

        /// <summary>
        /// An index outside the list of kept providers is ignored, and the current selection stays.
        /// </summary>
        public static void SelectColorProvider( int index )
        {
            if ( index >= 0 && index < _availableColorProviders.Count )
            {
                _currentColorProvider = _availableColorProviders[index];
            }
        }

        /// <summary>
        /// Matches the provider name exactly and case-sensitively against the names in
        /// GetColorProviderNames. An unknown or null name leaves the selection unchanged.
        /// </summary>
        public static void SelectColorProvider( string providerName )
        {
            if ( providerName == null ) return;
            // find the provider
            ColorProvider cProv = null;
            try
            {
                // List.Find returns null when nothing matches, and the null check below handles
                // that.
                cProv = _availableColorProviders.Find( cPro => cPro.Name == providerName );
            }
            catch ( Exception )
            {
            }

            // select the provider
            if ( cProv != null )
            {
                _currentColorProvider = cProv;
            }
        }

        /// <summary>
        /// Returns to the first kept provider, which is the Default provider when it passed
        /// validation.
        /// </summary>
        public static void ResetToDefaultColorProvider()
        {
            _currentColorProvider = _availableColorProviders[0];
        }

        /// <summary>
        /// The names are in selection-index order, so position i here matches
        /// SelectColorProvider(i).
        /// </summary>
        public static List<string> GetColorProviderNames()
        {
            List<string> names = new List<string>();
            foreach ( ColorProvider cProv in _availableColorProviders )
            {
                if ( cProv != null ) names.Add( cProv.Name );
            }
            return names;
        }

        public static string GetSelectedColorProviderName()
        {
            return _currentColorProvider.Name;
        }

        /// <summary>
        /// Static counterpart of GetColorMap for callers that have no instance; it reads the same
        /// shared provider for indexes 0..101.
        /// </summary>
        public static Color[] GetCurrentColorMap()
        {
            Color[] colorMap = new Color[102];
            for ( int i = 0; i < colorMap.Length; i++ )
            {
                colorMap[i] = _currentColorProvider.GetColorEntry( i );
            }
            return colorMap;
        }

        #endregion static calls

        #endregion interface methods

        #region supporting methods

        /// <summary>
        /// Reads the map stored for the current timestep and converts it to one float per hexagon
        /// using the grid geometry; it requires a non-null series.
        /// </summary>
        private void LoadHexMapData()
        {
            HexMap map = _series.TimeSequence[_timestep];
            HexMapIO io = new HexMapIO( _grid );
            _data = io.LoadHexMap( map );
        }

        /// <summary>
        /// Public, so a caller can recompute the range after the series changes. With no series it
        /// also drops the data, so afterwards every hexagon maps to index 101.
        /// </summary>
        public void SetMinimumAndMaximumValues()
        {
            if ( _series == null )
            {
                _data = null;
                _maximum = 0;
                _minimum = 0;
                return;
            }

            // The series supplies both bounds through out parameters, overwriting any values set
            // earlier.
            _series.DetermineMinMaxRange( out _minimum, out _maximum );
            // When the series reports max below min, the bounds of the current timestep's own map
            // are used instead, if that map exists; otherwise the inverted range is kept.
            if ( _maximum < _minimum ) // not set < shouldn't happen but here for robustness
            {
                HexMap map = _series.TimeSequence[_timestep];
                if ( map != null )
                {
                    _minimum = map.MinScore;
                    _maximum = map.MaxScore;
                }
            }
        }

        #endregion supporting methods

        #endregion object methods

        #region color providers

        /// <summary>
        /// Computes colors arithmetically instead of reading a table, so any index is accepted
        /// without a table lookup.
        /// </summary>
        private class DefaultColorProvider : ColorProvider
        {
            public DefaultColorProvider( string name ) : base( name ) { }
            /// <summary>
            /// Index 0 and below give black and 101 and above give (200,200,200). Indexes 1..50
            /// keep red at 255 while green rises by 5 per step, so 1 gives (255,5,0) and 50 gives
            /// (255,250,0). Indexes 51..100 keep green at 255 while red falls, so 51 gives
            /// (250,255,0) and 100 gives (5,255,0).
            /// </summary>
            public override Color GetColorEntry( int idx )
            {
                Color c;
                if ( idx < 1 ) // handle zero hex value (but could be negative)
                {
                    c = Color.FromArgb( 0, 0, 0 );
                }
                else if ( idx < 51 ) // advance to red;
                {
                    c = Color.FromArgb( 255, (5 * idx), 0);
                }
                else if ( idx < 101 ) // now drop green
                {
                    c = Color.FromArgb( (5 * (101 - idx)), 255, 0);
                }
                else // this is the last color and can be used for a special value.
                {
                    c = Color.FromArgb( 200, 200, 200);
                }
                return c;
            }
        }

        /// <summary>
        /// Looks colors up in a fixed table, built either from XML or by the name-only constructor.
        /// Validation requires 102 entries, black first and (200,200,200) last.
        /// </summary>
        private class GeneralColorProvider : ColorProvider
        {
            private Color[] _colorTable;
            /// <summary>
            /// Reads red, green and blue from each argbColor child, so every color is fully opaque.
            /// </summary>
            public GeneralColorProvider( string name, XmlNode node ) : base(name) 
            {
                List<Color> cList = new List<Color>();
                // Any failure while reading, including Color.FromArgb rejecting a component
                // outside 0..255, replaces the table with two entries: black and gray. That table
                // fails the length check in IsValidForUse, so such a palette is never offered.
                try
                {
                    XmlNodeList hexColors = node.SelectNodes("argbColor");
                    foreach (XmlNode hexTypeNode in hexColors)
                    {
                        int red = XMLutil.GetAttributeAsInt32(hexTypeNode, "red");
                        int green = XMLutil.GetAttributeAsInt32(hexTypeNode, "green");
                        int blue = XMLutil.GetAttributeAsInt32(hexTypeNode, "blue");
                        cList.Add(Color.FromArgb(red, green, blue));
                    }
                }
                catch { cList.Clear(); cList.Add(Color.Black); cList.Add(Color.FromArgb(200, 200, 200)); }
                finally { _colorTable = cList.ToArray(); }
            }
            /// <summary>
            /// Builds the built-in table. Entries 1..49 step from (100,60,250) to (244,252,10), and
            /// entry 50 is (250,250,5). Entries 51..100 then fall from (250,250,0) to (54,152,0).
            /// </summary>
            public GeneralColorProvider(string name) : base(name)
            {
                _colorTable = new Color[102];
                _colorTable[0] = Color.FromArgb(0, 0, 0);
                int r = 97;
                int g = 56;
                int b = 255;
                // The loop stops before 50 because entry 50 is set separately just below.
                for ( int i = 1; i < 50; i++)
                {
                    r += 3;
                    g += 4;
                    b -= 5;
                    _colorTable[i] = Color.FromArgb(r, g, b);
                }
                _colorTable[50] = Color.FromArgb(250, 250, 5);
                r = 254;
                g = 252;

                // This loop also writes entry 101, which the next assignment replaces with the
                // reserved gray.
                for ( int i = 51; i < 102; i++)
                {
                    r -= 4;
                    g -= 2;
                    _colorTable[i] = Color.FromArgb(r, g, 0);
                }
                _colorTable[101] = Color.FromArgb(200, 200, 200);
            }
            /// <summary>
            /// Indexes below 1 return entry 0, and indexes past the table return the last entry.
            /// With a 102-entry table, index 500 therefore gives the same color as 101.
            /// </summary>
            public override Color GetColorEntry( int idx )
            {
                Color c;
                // An empty table can only reach here if validation was skipped; black is returned
                // rather than indexing an empty array.
                if ( _colorTable.Length < 1 ) // should not happen since the color provider is checked before use
                {
                    c = Color.Black;
                }
                else if ( idx < 1 ) // handle zero hex value (but could be negative)
                {
                    c = _colorTable[0];
                }
                else if ( idx < _colorTable.Length )
                {
                    c = _colorTable[idx];
                }
                else // this is the last color and can be used for a special value.
                {
                    c = _colorTable[_colorTable.Length - 1];
                }
                return c;
            }
            /// <summary>
            /// Adds table checks to the base name check. Only the first failing check is reported,
            /// so a table with wrong ends and a wrong length reports only the length.
            /// </summary>
            public override MethodResult IsValidForUse()
            {
                MethodResult result = base.IsValidForUse();
                // The zeroth and 101st checks go through GetColorEntry, so they compare table
                // entries 0 and 101 with the exact black and gray that GetColorIndex relies on.
                if ( _colorTable == null || _colorTable.Length < 1 )
                {
                    result.SetStatus( MethodResult.FailLevel.Error, "ColorProvider: no color data." );
                }
                else if ( _colorTable.Length != 102 )
                {
                    string msg = string.Format( "ColorProvider: Color table wrong length={0}", _colorTable.Length );
                    result.SetStatus( MethodResult.FailLevel.Error, msg );
                }
                else if ( GetColorEntry( 0 ) != Color.FromArgb( 0, 0, 0 ) )
                {
                    result.SetStatus( MethodResult.FailLevel.Error, "ColorProvider: wrong zeroth entry." );
                }
                else if ( GetColorEntry( 101 ) != Color.FromArgb( 200, 200, 200 ) )
                {
                    result.SetStatus( MethodResult.FailLevel.Error, "ColorProvider: wrong 101st entry." );
                }
                return result;
            }
        }

        #endregion color providers
    }
}
