namespace ZalvaTo.Lib.Core.Enums
{
    /// <summary>
    /// Type of error
    /// </summary>
    public enum ActivationErrorType
    {
        /// <summary>
        /// No error.
        /// </summary>
        None,

        /// <summary>
        /// Device failed to activate.
        /// </summary>
        UnableToActivate,

        /// <summary>
        /// Failed to transfer a number for an existing device.
        /// </summary>
        UnableToTransfer
    }
}
