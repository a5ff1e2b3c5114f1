namespace BravaRex.Common
{
    /// <summary>
    /// The kind of a control validation failure; the validators that report failures assign the
    /// values.
    /// </summary>
    public enum ValidationErrorType
    {
    }

    /// <summary>
    /// One result that ControlValidationManager collects.
    /// </summary>
    public class ControlValidationResult
    {
        public uint Id { get; set; }

        public ValidationErrorType Error { get; set; }

        public string Description { get; set; }
    }
}
