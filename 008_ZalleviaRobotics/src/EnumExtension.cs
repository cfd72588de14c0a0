using Zallevia.Robotics.Resources;
using System.Collections.Generic;
using System.Linq;

namespace Zallevia.Robotics
{
    internal static class EnumExtension
    {
        const string AXIS = "Axis";
        const string GREAT_CIRCLE = "GreatCircle";
        const string PTP = "PTP";
        const string LINEAR = "Linear";
        const string NONE = "None";

        #region ToOrientationModeType

        /// <summary>
        /// Converts a user-readable string into the corresponding OrientationModeType value
        /// </summary>
        /// <param name="value">Translated orientation string</param>
        /// <returns>The OrientationModeType value matching that string</returns>
        internal static Common.OrientationModeType ToOrientationModeType(this string value)
        {
            if (value == Resources.Resources.OrientationModeType_Axis)
            {
                return Common.OrientationModeType.Axis;
            }
            else if (value == Resources.Resources.OrientationModeType_GreatCircle)
            {
                return Common.OrientationModeType.GreatCircle;
            }
            else
                return Common.OrientationModeType.Axis;
        }

        #endregion ToOrientationModeType

        #region OrientationModeString

        /// <summary>
        /// Converts an OrientationModeType value into its translated, user-readable string representation
        /// </summary>
        /// <param name="value">OrientationModeType value to be converted</param>
        /// <returns>Its translated, user-readable string representation</returns>
        internal static string ToUserReadableOrientationModeString(this Common.OrientationModeType value)
        {
            switch (value)
            {
                case Common.OrientationModeType.GreatCircle:
                    return Resources.Resources.OrientationModeType_GreatCircle;

                case Common.OrientationModeType.Axis:
                default:
                    return Resources.Resources.OrientationModeType_Axis;
            }
        }

        /// <summary>
        /// Converts an OrientationModeType's string representation into its translated, user-readable string representation
        /// </summary>
        /// <param name="value">A string representation of an OrientationModeType</param>
        /// <returns>A translated, user-readable string representation of this OrientationModeType</returns>
        internal static string ToUserReadableOrientationModeString(this string value)
        {
            if (value == AXIS)
            {
                return Resources.Resources.OrientationModeType_Axis;
            }
            else if (value == GREAT_CIRCLE)
            {
                return Resources.Resources.OrientationModeType_GreatCircle;
            }
            else
                return Resources.Resources.OrientationModeType_Axis;
        }

        /// <summary>
        /// Converts a series of OrientationModeType's string representation into a series of a translated, user-readable string representation
        /// </summary>
        /// <param name="e">A series of an OrientationModeType's string representation</param>
        /// <returns>A series of a translated, user-readable string representation of these OrientationModeTypes</returns>
        internal static IEnumerable<string> ToUserReadableOrientationModeString(this IEnumerable<Common.OrientationModeType> e)
        {
            foreach (Common.OrientationModeType element in e.ToList())
            {
                yield return element.ToUserReadableOrientationModeString();
            }
        }

        #endregion OrientationModeString

        #region ToMovementType

        /// <summary>
        /// Converts a user-readable string into the corresponding MovementType value
        /// </summary>
        /// <param name="value">Translated MovementType string</param>
        /// <returns>The MovementType value matching that string</returns>
        internal static Common.RepositionModeType ToMovementType(this string value)
        {
            if (value == Resources.Resources.MovementType_Ptp)
            {
                return Common.RepositionModeType.PTP;
            }
            else if (value == Resources.Resources.MovementType_Linear)
            {
                return Common.RepositionModeType.Linear;
            }
            else if (value == Resources.Resources.MovementType_None)
            {
                return Common.RepositionModeType.None;
            }

            return Common.RepositionModeType.None;
        }

        #endregion ToMovementType

        #region MovementString

        /// <summary>
        /// Converts a RepositionModeType value into its translated, user-readable string representation
        /// </summary>
        /// <param name="value">RepositionModeType value to be converted</param>
        /// <returns>Its translated, user-readable string representation</returns>
        internal static string ToUserReadableString(this Common.RepositionModeType value)
        {
            switch (value)
            {
                case Common.RepositionModeType.PTP:
                    return Resources.Resources.MovementType_Ptp;

                case Common.RepositionModeType.Linear:
                    return Resources.Resources.MovementType_Linear;

                case Common.RepositionModeType.None:
                    return Resources.Resources.MovementType_None;

                default:
                    return "";
            }
        }

        /// <summary>
        /// Converts a RepositionModeType's string representation into its translated, user-readable string representation
        /// </summary>
        /// <param name="value">A string representation of a RepositionModeType</param>
        /// <returns>A translated, user-readable string representation of this RepositionModeType</returns>
        internal static string ToUserReadableString(this string value)
        {
            if (value == PTP)
            {
                return Resources.Resources.MovementType_Ptp;
            }
            else if (value == LINEAR)
            {
                return Resources.Resources.MovementType_Linear;
            }
            else if (value == NONE)
            {
                return Resources.Resources.MovementType_None;
            }
            else
                return "";
        }

        /// <summary>
        /// Converts a series of RepositionModeType's string representation into a series of a translated, user-readable string representation
        /// </summary>
        /// <param name="e">A series of a RepositionModeType's string representation</param>
        /// <returns>A series of a translated, user-readable string representation of these RepositionModeTypes</returns>
        internal static IEnumerable<string> ToUserReadableString(this IEnumerable<Common.RepositionModeType> e)
        {
            foreach (Common.RepositionModeType element in e.ToList())
            {
                if (element != Common.RepositionModeType.None)
                {
                    yield return element.ToUserReadableString();
                }
            }
        }

        #endregion MovementString
    }
}
