/*
 * Wraps an async result together with two flags, AuthenticationCancelled and Error. Each static
 * factory builds a container with exactly one of Result or a flag set, leaving the others at their
 * defaults.
 */
namespace Wellatix.Klex.Client.ExhibitionDatabases
{
    /**
     * Contains either the result of an operation, or information whether cancelling occurs (requested by authentication).
     */
    public class ResultContainer<T>
    {
        /// <summary>
        /// Stays default(T) when the container was built by AuthenticationCancelled or Error.
        /// </summary>
        public T Result { get; set; }
        public bool AuthenticationCancelled { get; set; }
        public bool Error { get; set; }
    }

    public static class ResultContainer
    {
        public static ResultContainer<T> FromResult<T>(T result)
        {
            return new ResultContainer<T>() 
            { 
                Result = result 
            };
        }

        public static ResultContainer<T> AuthenticationCancelled<T>()
        {
            return new ResultContainer<T>()
            { 
                AuthenticationCancelled = true   
            };
        }

        public static ResultContainer<T> Error<T>()
        {
            return new ResultContainer<T>()
            {
                Error = true
            };
        }
    }
}
