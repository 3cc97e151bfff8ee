// Stand-in for Stan's Assets' SA.Foundation.Templates.SA_Result (the package can't be had here).
namespace SA.Foundation.Templates
{
    /// <summary>The answer of a service call.</summary>
    public class SA_Result
    {
        public bool IsSucceeded { get; private set; }

        public SA_Result(bool isSucceeded)
        {
            IsSucceeded = isSucceeded;
        }
    }
}
