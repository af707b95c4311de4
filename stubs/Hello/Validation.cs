// Stand-in for the studio framework's Hello.Validation: a validation outcome and its handler.
// Not the framework's code.
namespace Hello.Validation
{
    public delegate void ValidationResultHandler(ValidationResult pResult);

    public class ValidationResult
    {
        public readonly bool isValid;
        public readonly string message;
        public readonly UnityEngine.Object context;

        public ValidationResult(bool pIsValid, string pMessage, UnityEngine.Object pContext)
        {
            isValid = pIsValid;
            message = pMessage;
            context = pContext;
        }

        public override string ToString()
        {
            return (context == null ? string.Empty : context.name + ": ") + message;
        }
    }
}
