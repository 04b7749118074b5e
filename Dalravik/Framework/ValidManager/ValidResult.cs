namespace Dalravik.Framework.ValidManager
{
    /// <summary>Outcome of a validation: Result true = valid, otherwise Error holds the message.</summary>
    public class ValidResult
    {
        public bool Result { get; set; }

        public string Error { get; set; }
    }
}
