using Seagull.BtSystem.Support;
using Seagull.Repository;

namespace PrintStation.Support
{
    /// <summary>
    /// Describes the zoom slider range and levels
    /// </summary>
    public class ZoomSliderData
    {

        #region Properties
        /// <summary>
        /// The minimum zoom value
        /// Should be > 0
        /// </summary>
        public double Minimum { get; set; }

        /// <summary>
        /// The maximum zoom value
        /// </summary>
        public double Maximum { get; set; }

        /// <summary>
        /// The amount to multiply the min to get a "Small" zoom position
        /// Should be between 1 and 2
        /// </summary>
        public double SmallMultiplier { get; set; }

        /// <summary>
        /// The amount to multiply the min to get a "Medium" zoom position
        /// Should be between 1.5 and 3
        /// </summary>
        public double MediumMultiplier { get; set; }

        /// <summary>
        /// The amount to multiply the min to get a "Large" zoom position
        /// Should be > 2
        /// </summary>
        public double LargeMultiplier { get; set; }

        /// <summary>
        /// The amount to multiply the min to get a "Extra Large" zoom position
        /// Should be > 2
        /// </summary>
        public double ExtraLargeMultiplier { get; set; }

        /// <summary>
        /// Calculates the small zoom value based on the min and small multiplier
        /// </summary>
        public double Small
        {
            // Every level is a multiple of Minimum, not of the previous level. For example,
            // Minimum 0.25 with SmallMultiplier 2 gives Small 0.5.
            get
            {
                // Minimum must be above zero, or every level comes out as zero.
                return Minimum * SmallMultiplier;
            }
        }

        /// <summary>
        /// Calculates the medium zoom value based on the min and medium multiplier
        /// </summary>
        public double Medium
        {
            get
            {
                return Minimum * MediumMultiplier;
            }
        }

        /// <summary>
        /// Calculates the large zoom value based on the min and large multiplier
        /// </summary>
        public double Large
        {
            get
            {
                return Minimum * LargeMultiplier;
            }
        }

        /// <summary>
        /// Calculates the extra large zoom value based on the min and extra large multiplier
        /// </summary>
        public double ExtraLarge
        {
            get
            {
                // Maximum is not used by any level, so nothing here keeps ExtraLarge at or below
                // Maximum.
                return Minimum * ExtraLargeMultiplier;
            }
        }
        #endregion

    }
}
