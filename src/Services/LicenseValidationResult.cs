/*
 * Pairs a validity flag with a message key, and the key defaults to empty rather than null.
 */
namespace DashBoardEvent.Services
{
    public sealed class LicenseValidationResult
    {
        public bool IsValid { get; set; }
        public string MessageKey { get; set; } = string.Empty;
    }
}
