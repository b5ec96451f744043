using System;
using System.Drawing;
using System.IO;
using System.Text;

namespace HexSimDomain
{
    //---------- class PixelCategories ----------
    /// <summary>
    /// The 256 pixel categories of an 8-bit raster, one per palette index.
    /// </summary>
    public class PixelCategories
    {
        private const int CATEGORY_COUNT = 256;

        private PixelCategory[] _categories = new PixelCategory[CATEGORY_COUNT];

        //___________
        public PixelCategories()
        {
            for (int i = 0; i < CATEGORY_COUNT; i++)
                _categories[i] = new PixelCategory();
        }

        #region Properties
        //___________
        /// <summary>
        /// Number of active categories.
        /// </summary>
        public int Active
        {
            get
            {
                int count = 0;
                foreach (PixelCategory pc in _categories)
                    if (pc.Active) count++;
                return count;
            }
        }
        //___________
        /// <summary>
        /// Highest weight of the active categories, 0 when none is active.
        /// </summary>
        public int MaxWeight
        {
            get
            {
                int max = 0;
                foreach (PixelCategory pc in _categories)
                    if (pc.Active && pc.Weight > max) max = pc.Weight;
                return max;
            }
        }
        //___________
        /// <summary>
        /// Length of the longest text of the active categories.
        /// </summary>
        public int MaxLabelLength
        {
            get
            {
                int max = 0;
                foreach (PixelCategory pc in _categories)
                    if (pc.Active && pc.Text.Length > max) max = pc.Text.Length;
                return max;
            }
        }
        #endregion

        #region Methods
        //___________
        public PixelCategory GetCategory(int index)
        {
            return _categories[index];
        }
        //___________
        public void SetCategory(int index, PixelCategory category)
        {
            _categories[index] = category;
        }
        //___________
        public void Clear()
        {
            foreach (PixelCategory pc in _categories)
                pc.Clear();
        }
        //___________
        /// <summary>
        /// Activates a category for each palette index the raster's pixels use, in its palette color.
        /// </summary>
        public void SetCategoriesByPixel(RasterData raster)
        {
            int[] usage = raster.GetColorUsage();
            Color[] colors = raster.ImageColors;
            for (int i = 0; i < CATEGORY_COUNT && i < usage.Length && i < colors.Length; i++)
            {
                if (usage[i] > 0)
                    _categories[i].Color = colors[i];
            }
        }
        //___________
        public void ZeroActiveWeights()
        {
            foreach (PixelCategory pc in _categories)
                if (pc.Active) pc.Weight = 0;
        }
        //___________
        /// <summary>
        /// Each active category gets its own index as weight.
        /// </summary>
        public void RampWeightsByIndex()
        {
            for (int i = 0; i < CATEGORY_COUNT; i++)
                if (_categories[i].Active) _categories[i].Weight = i;
        }
        //___________
        /// <summary>
        /// The listed categories get initial, initial + increment, ... in list order. Inactive
        /// categories and negative weights are skipped, which gives a warning.
        /// </summary>
        public MethodResult RampSpecifiedWeights(int[] indices, int initial, int increment)
        {
            MethodResult result = new MethodResult(true);
            StringBuilder skipped = new StringBuilder();
            int weight = initial;
            foreach (int i in indices)
            {
                PixelCategory pc = _categories[i];
                if (pc.Active && weight >= 0)
                    pc.Weight = weight;
                else
                    skipped.AppendFormat(" {0}", i);
                weight += increment;
            }
            if (skipped.Length > 0)
                result.SetStatus(MethodResult.FailLevel.Warning,
                    "No weight was set for category" + skipped.ToString()
                    + " (inactive category or negative weight).");
            return result;
        }
        //___________
        /// <summary>
        /// Copies the weights of the source's active categories onto the same indices here.
        /// </summary>
        public MethodResult SetWeightsByIndex(PixelCategories source)
        {
            return CopyByIndex(source, true);
        }
        //___________
        /// <summary>
        /// Copies the texts of the source's active categories onto the same indices here.
        /// </summary>
        public MethodResult SetTextByIndex(PixelCategories source)
        {
            return CopyByIndex(source, false);
        }
        //___________
        /// <summary>
        /// Writes the active categories: count, then index, color (ARGB), weight and text for each.
        /// </summary>
        public bool SaveToFile(BinaryWriter output)
        {
            output.Write(Active);
            for (int i = 0; i < CATEGORY_COUNT; i++)
            {
                PixelCategory pc = _categories[i];
                if (!pc.Active) continue;
                output.Write(i);
                output.Write(pc.Color.ToArgb());
                output.Write(pc.Weight);
                // Text is written like the history names: length, characters, then '\0'.
                output.Write(pc.Text.Length);
                output.Write(pc.Text.ToCharArray());
                output.Write('\0');
            }
            return true;
        }
        //___________
        /// <summary>
        /// Reads categories written by SaveToFile, replacing the current ones.
        /// </summary>
        public bool ReadFile(BinaryReader input)
        {
            Clear();
            int count = input.ReadInt32();
            if (count < 0 || count > CATEGORY_COUNT)
                return false;
            for (int c = 0; c < count; c++)
            {
                int index = input.ReadInt32();
                if (index < 0 || index >= CATEGORY_COUNT)
                    return false;
                PixelCategory pc = _categories[index];
                pc.Color = Color.FromArgb(input.ReadInt32());
                pc.Weight = input.ReadInt32();
                int textLength = input.ReadInt32();
                char[] text = input.ReadChars(textLength + 1);
                pc.Text = new string(text, 0, textLength);
            }
            return true;
        }
        //___________
        public string AsString()
        {
            string nl = Environment.NewLine;
            StringBuilder sb = new StringBuilder("PixelCategories:");
            sb.Append(nl);
            for (int i = 0; i < CATEGORY_COUNT; i++)
            {
                if (_categories[i].Active)
                    sb.AppendFormat(" [{0}] {1}{2}", i, _categories[i], nl);
            }
            return sb.ToString();
        }
        #endregion

        private MethodResult CopyByIndex(PixelCategories source, bool weights)
        {
            MethodResult result = new MethodResult(true);
            if (source == null)
            {
                result.SetStatus(MethodResult.FailLevel.Error, "No source categories.");
                return result;
            }
            StringBuilder unmatched = new StringBuilder();
            for (int i = 0; i < CATEGORY_COUNT; i++)
            {
                PixelCategory src = source.GetCategory(i);
                if (!src.Active) continue;
                if (!_categories[i].Active)
                {
                    unmatched.AppendFormat(" {0}", i);
                    continue;
                }
                if (weights)
                    _categories[i].Weight = src.Weight;
                else
                    _categories[i].Text = src.Text;
            }
            if (unmatched.Length > 0)
                result.SetStatus(MethodResult.FailLevel.Warning,
                    "The source has categories that are not active here:" + unmatched.ToString());
            return result;
        }
    }
}
