/*
 * Holds the message texts used when the library's collections, enumerators and argument checks
 * throw exceptions, as static readonly strings. Several fields carry no text of their own and take
 * the value of an earlier field, so one message serves several names. Static field initializers
 * run in textual order, so each such alias must stay below the field it copies, or it would read
 * null.
 */
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.Utilities
{
    /// <summary>
    /// Internal, so only code in this assembly can read these messages.
    /// </summary>
    internal static class ExceptionMessages
    {
        /// <summary>
        /// Base text for ArgumentOutOfRange_SmallCapacity and Arg_ArrayPlusOffTooSmall below;
        /// changing it changes all three messages.
        /// </summary>
        public static readonly string ArgumentOutOfRange_NeedNonNegNum = "Non-negative number required";
        /// <summary>
        /// Copies the value of the field above during type initialization; if this line moved above
        /// it, the field would hold null.
        /// </summary>
        public static readonly string ArgumentOutOfRange_SmallCapacity = ArgumentOutOfRange_NeedNonNegNum;

        public static readonly string ArgumentOutOfRange_Index = "Index was out of range. Must be non-negative and less than the size of the collection.";

        public static readonly string Arg_WrongType = "The value is not of the correct type and cannot be used in this generic collection.";

        public static readonly string ArgumentOutOfRange_Count = "Count must be positive and count must refer to a location within the string/array/collection.";

        public static readonly string Argument_InvalidOffLen = "Offset and length were out of bounds for the array or count is greater than the number of elements from index to the end of the source collection.";

        public static readonly string ArgumentOutOfRange_ListInsert = "Index must be within the bounds of the List.";
        public static readonly string ArgumentOutOfRange_BiggerThanCollection = "Larger than collection size.";
        public static readonly string Arg_RankMultiDimNotSupported = "Only single dimensional arrays are supported for the requested action.";
        public static readonly string Argument_InvalidArrayType = "Target array type is not compatible with the type of items in the collection.";
        /// <summary>
        /// Covers both enumerator states in one message, whereas InvalidOperation_EnumNotStarted
        /// and InvalidOperation_EnumEnded further down separate the before-start and after-end
        /// cases.
        /// </summary>
        public static readonly string InvalidOperation_EnumOpCantHappen = "Enumeration has either not started or has already finished.";
        public static readonly string InvalidOperation_EnumFailedVersion = "Collection was modified; enumeration operation may not execute.";

        public static readonly string Arg_BogusIComparer = "Arg_BogusIComparer";
        public static readonly string InvalidOperation_IComparerFailed = "InvalidOperation_IComparerFailed";

        public static readonly string Argument_AddingDuplicate = "An item with the same key has already been added.";
        public static readonly string Arg_NonZeroLowerBound = "The lower bound of target array must be zero.";
        /// <summary>
        /// Shares the non-negative-number text from ArgumentOutOfRange_NeedNonNegNum, so callers
        /// get that sentence rather than one about array size and offset.
        /// </summary>
        public static readonly string Arg_ArrayPlusOffTooSmall = ArgumentOutOfRange_NeedNonNegNum;
        public static readonly string NotSupported_KeyCollectionSet = "Mutating a key collection derived from a dictionary is not allowed.";
        public static readonly string NotSupported_ValueCollectionSet = "Mutating a value collection derived from a dictionary is not allowed.";

        public static readonly string InvalidOperation_EmptyQueue = "Queue empty.";
        public static readonly string InvalidOperation_EnumNotStarted = "Enumeration not started";
        public static readonly string InvalidOperation_EnumEnded = "Enumeration ended";

        public static readonly string InvalidOperation_EmptyStack = "Stack empty.";


        /// <summary>
        /// This message requires a value above zero, while ArgumentOutOfRange_MustBeNonNegNum below
        /// also accepts zero.
        /// </summary>
        public static readonly string ArgumentOutOfRange_MustBePositive =
              "Argument must be greater than zero.";
        public static readonly string ArgumentOutOfRange_MustBeNonNegNum =
              "Argument must be non-negative.";
        public static readonly string ArgumentOutOfRange_StartIndex =
              "StartIndex cannot be less than zero.";
        public static readonly string ArgumentOutOfRange_IndexLength =
              "Index and length must refer to a location within the string.";
        public static readonly string ArgumentOutOfRange_NegativeLength =
              "Length cannot be less than zero.";
        public static readonly string ArgumentOutOfRange_NegativeCount =
              "Count cannot be less than zero.";
        public static readonly string ArgumentOutOfRange_GenericPositive =
              "Value must be positive.";
        public static readonly string Arg_NegativeArgCount =
              "Argument count must not be negative.";
        public static readonly string ArgumentOutOfRange_OffsetOut =
              "Either offset did not refer to a position in the string, or there is an insufficient length of destination character array.";
        /// <summary>
        /// Reuses the index-range text of ArgumentOutOfRange_Index, which is declared earlier and
        /// so is already set when this initializer runs.
        /// </summary>
        public static readonly string Arg_LongerThanSrcString =
            ArgumentOutOfRange_Index;
        public static readonly string ArgumentOutOfRange_NeedPosCapacity =
              "Capacity must be positive.";
        /// <summary>
        /// Takes the text of ArgumentOutOfRange_IndexLength, which must keep its place above this
        /// field for the value to be non-null.
        /// </summary>
        public static readonly string ArgumentOutOfRange_StartIndexLargerThanLength =
              ArgumentOutOfRange_IndexLength;

    }
}
