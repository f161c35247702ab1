/*
 * Constant keys that name localised validation error messages, so that code refers to each message
 * by its key and not by its text.
 */
namespace SydeNo.Localisation
{
    public static class ErrorMessageKeys
    {
        public const string IsNeeded = "IsNeededErrorMessage";
        public const string GreaterOrEqualToZero = "GreaterOrEqualToZeroErrorMessage";
        public const string GreaterToZero = "GreaterToZeroErrorMessage";
        public const string IsGreaterThanZero = "IsGreaterThanZeroErrorMessage";
        public const string MUlsMSlsShouldHaveSameSign = "MUlsMSlsShouldHaveSameSignErrorMessage";
        public const string ShouldBeAbove = "ShouldBeAboveErrorMessage";
        public const string ShouldBeBelow = "ShouldBeBelowErrorMessage";
        public const string ShouldBeLesser = "ShouldBeLesserErrorMessage";
        public const string ShouldBeLessOrEquals = "ShouldBeLessOrEqualsErrorMessage";
        public const string ShouldBeMore = "ShouldBeMoreErrorMessage";
        /// <summary>
        /// This key has no ErrorMessage suffix, unlike the other keys here, so a resource entry
        /// that matches it needs exactly this name.
        /// </summary>
        public const string ShouldBeGreaterThan = "ShouldBeGreaterThan";
    }
}
